/*
 * Pushes this body upward when it enters a trigger object named wind: under mass 1 it gets a
 * random 50 to 70 force, otherwise 600 to 800 times its mass.
 */
using UnityEngine;

public class fan : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
	}
	void OnTriggerEnter2D(Collider2D other) {
    if(other.gameObject.name == "wind" && rigidbody2D.mass <1 )
    {
		rigidbody2D.AddForceAtPosition(new Vector2(0, Random.Range( 50f,70f)), transform.position);
    }
	
    if(other.gameObject.name == "wind" && rigidbody2D.mass >=1 )
    {
		rigidbody2D.AddForceAtPosition(new Vector2(0,  Random.Range( 600f * rigidbody2D.mass , 800f * rigidbody2D.mass)), transform.position);
    }


	}
}
