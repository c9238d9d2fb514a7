/*
 * Invisible trigger zone that ends the level in a loss when listed animals reach it before the
 * elephant is pre-awakened. Animals in the animals list cause the loss at once. Animals in
 * timerAnimals start a countdown of time seconds. The queue animals start that countdown only once
 * as many distinct queue animals have entered as the list holds. When the countdown ends, it sets
 * the loss only if the elephant is still not pre-awakened.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DeadLine : MonoBehaviour {
	
	public int time;
	private Elephant elephant;
	public List<GameObject> animals = new List<GameObject>();
	public List<GameObject> timerAnimals = new List<GameObject>();
	public List<GameObject> queAnimals = new List<GameObject>();
	List<GameObject> _queAnimals = new List<GameObject>();
	
	void Awake () {
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		elephant =  (FindObjectOfType<Elephant>()).GetComponent<Elephant>();
	}
	
	
	IEnumerator CountTimer () {
		
		print("Timer Started");
		
		yield return new WaitForSeconds(time);
		
		print("Timer Finished");
		
		if(!elephant.preAwakened){
			
			print("Restart");
			
			Universe.instance.isLose = true;
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		if(animals.Count > 0){
			for(int i = 0 ; i < animals.Count; i++){
				if(coll.gameObject == animals[i] && !elephant.preAwakened){
					Universe.instance.isLose = true;
				}
			}
		}
		
		if(timerAnimals.Count > 0){
			for(int i = 0 ; i < timerAnimals.Count; i++){
				if(coll.gameObject == timerAnimals[i] && !elephant.preAwakened){
					StartCoroutine(CountTimer());
				}
			}
		}
		
		if(queAnimals.Count > 0){

			
			for(int i = 0 ; i < queAnimals.Count; i++){
				if(coll.gameObject == queAnimals[i] && !elephant.preAwakened){
					// Records each queue animal only once, so a repeated entry does not raise the
					// count compared on the next check.
					int count = 0;

					foreach(GameObject animal in _queAnimals){
						if(animal == queAnimals[i])
							count++;
					}

					if(count == 0)
						_queAnimals.Add(queAnimals[i]);
				}
			}


			if(queAnimals.Count == _queAnimals.Count && !elephant.preAwakened){
				StartCoroutine(CountTimer());
			}

		}
		
	}
}
