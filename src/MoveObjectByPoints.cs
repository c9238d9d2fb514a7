/*
 * Moves a Rigidbody2D through the waypoint objects in list order, returns to its start position,
 * then loops, pausing at each stop. Awake hides the waypoints and drops null entries. FixedUpdate
 * gets a velocity from UpdateVelocity and applies it with MovePosition. Moving advances the
 * target, and ChangeInPoint holds the velocity at zero for delayInPoint seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveObjectByPoints : MonoBehaviour {
	public List<GameObject> points = new List<GameObject>();
	public float speed = 5.0f;
	public float delayInPoint = 0;
	private Vector3 startPosition;
	private Vector3 heading;
	private float distance;
	private Vector3 directions;
	private Vector3 velocity;
	private Rigidbody2D rb;
	private Vector3 nextPoint;
	private int currPoint = 0;
	private bool inPoint = false;

	void Awake(){
		startPosition = gameObject.transform.position;
		rb = gameObject.GetComponent<Rigidbody2D>();
		if (points.Count > 0) {
			for(int i = 0; i < points.Count; i++){
				if(points[i] != null){
					points[i].gameObject.SetActive(false);
				}else{
					// Removing shifts later entries down, so i is decremented to recheck the
					// element that moved into this slot.
					points.Remove(points[i]);
					i--;
				}
			}
		}
	}

	void UpdateVelocity () {
		if (inPoint) {
			velocity = Vector3.zero;
		} else {
			Moving ();

		}
	}

	void Moving () {
		if(currPoint >= 0){
			nextPoint = points[currPoint].transform.position;
		}

		heading = nextPoint - transform.position;
		distance = heading.magnitude;
		directions = heading / distance;
		velocity = directions * speed;
		if (distance <= 0.1f){
			currPoint++;
			if (currPoint == points.Count){
				nextPoint = startPosition;
				// -1 marks the return leg: Moving skips the lookup and keeps targeting
				// startPosition. The next arrival increments it to 0, the first waypoint.
				currPoint = -1;
			}
			StartCoroutine(ChangeInPoint());
		}
	}

	IEnumerator ChangeInPoint () {
		inPoint = true;
		yield return new WaitForSeconds(delayInPoint);
		inPoint = false;
	}

    private void Start()
    {
        
    }

   

    void FixedUpdate () {
		if(points.Count > 0){
			UpdateVelocity();
			rb.MovePosition (transform.position + velocity * Time.fixedDeltaTime);
		}
	}

	void Update () {
	}
}
