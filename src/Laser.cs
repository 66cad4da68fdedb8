/*
 * While a "ball"-tagged body is inside this trigger its gravity scale is -0.05; leaving restores
 * it to 1, and ResetGravity does the same for the last ball that entered.
 */
using UnityEngine;

public class Laser : MonoBehaviour {
	GameObject Myball;
	bool entered;
	// Use this for initialization
	void Start () {
		entered=false;
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag=="ball"){				
			entered=true;
			Myball=other.gameObject;
			other.rigidbody2D.gravityScale=-0.05f;
	
		}
	}
	void OnTriggerExit2D(Collider2D other){
		if(other.gameObject.tag=="ball"){
			entered=false;
			other.rigidbody2D.gravityScale=1;
		}
	}
	public void ResetGravity(){
		if(entered){
			Myball.rigidbody2D.gravityScale=1;
		}
	}
}
