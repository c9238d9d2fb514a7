/*
 * Toggles the cow between two animator states on tap: state 3 with the crazy sound, or state 0
 * with the normal sound. Each tap stops the other sound first, and isSquare picks the starting
 * state.
 */
using UnityEngine;

public class Cow : MonoBehaviour {
	
	public Animator ani;
	
	public bool isSquare;
	
	void Awake(){
		ani = gameObject.GetComponent<Animator>();
		
		if(isSquare){
			ani.SetInteger("state",3);
		}else{
			ani.SetInteger("state",0);
		}
	}
	
	void Start () {
	
	}
	
	void OnMouseDown(){
		// Taps do nothing while the shared Universe canTap flag is false.
		if(Universe.instance.canTap){
			if(isSquare)
			{
				ani.SetInteger("state",0);
				
				SoundManager.StopSfx("sound_cow_crazy");
				SoundManager.PlaySfx("sound_cow_normal",1f,"cow_normal",false,1);
			}
			else
			{
				ani.SetInteger("state",3);
				
				SoundManager.StopSfx("sound_cow_normal");
				SoundManager.PlaySfx("sound_cow_crazy",1f,"cow_crazy",false,1);
			}
			
			isSquare = !isSquare;
		}
	}
	
	void Update () {
	
	}
}
