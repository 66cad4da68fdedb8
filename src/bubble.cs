/*
 * Lets a bubble catch the ball and carry it. On trigger contact with a ball-tagged object, the
 * bubble turns solid and gets slight upward gravity, and the ball becomes a kinematic trigger.
 * Each frame, Update moves the caught ball to the bubble's position and scale. Leaving the trigger
 * undoes this, and hitting Ding_Collider or leaving the bounds sends the bubble back to its start.
 */
using UnityEngine;

public class bubble : MonoBehaviour 
{
	/// <summary>
	/// Static, so a single value is shared by every bubble; any bubble's Restart or trigger exit
	/// changes it for all of them.
	/// </summary>
	public static string CurrentState;
	
	public GameObject particle;

	public Texture2D particleTexture;

	private Vector2 initPosition;

	private GameObject myball;


	// Use this for initialization
	void Start () 
	{
		CurrentState = "out";

		//save the position of the bubble to be able to replace him
		initPosition = gameObject.transform.position;
	}




	public void Restart()
	{
		CurrentState = "out";
	
		gameObject.collider2D.isTrigger = true;
		
		gameObject.transform.position = initPosition;

		gameObject.SetActive( true );

		gameObject.rigidbody2D.gravityScale = 0;

		gameObject.rigidbody2D.velocity = Vector2.zero;
		
		gameObject.rigidbody2D.angularVelocity = 0f;
	}

	
	// Update is called once per frame
	void Update () 
	{
		//if the state is "in", it means it the ball is in; only the bubble that caught it has myball
		if(CurrentState == "in" && myball != null)
		{
			myball.gameObject.transform.position = transform.position;
			
			myball.gameObject.transform.localScale = transform.localScale;
		}
		
		if( ( CurrentState == "in" && transform.position.x > 11 || transform.position.x < -11 || transform.position.y > 7.5 || transform.position.y < -8 ) )
		{
			Restart();
		}
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		if( other.gameObject.tag == "ball" )
		{
			// A negative gravity scale of -0.05 makes the bubble drift slowly upward.
			gameObject.rigidbody2D.gravityScale = -0.05f;
			
			myball = other.gameObject;
			
			other.gameObject.collider2D.isTrigger = true;
			
			other.gameObject.rigidbody2D.isKinematic = true;
			
			gameObject.collider2D.isTrigger = false;

			CurrentState = "in";
		}
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		if( other.gameObject.tag == "ball" )
		{
			other.gameObject.collider2D.isTrigger = false;
			
			other.gameObject.rigidbody2D.isKinematic = false;
			
			gameObject.rigidbody2D.isKinematic = false;
			
			// Resets the scale that Update copied onto the ball while it was carried.
			gameObject.transform.localScale = new Vector3 (1,1,1);
			
			CurrentState = "out";
		}
	}


	void OnCollisionEnter2D(Collision2D coll) 
	{
		if( coll.gameObject.name == "Ding_Collider" )
		{
			Restart();

			GameObject.Find("Camera").animation.Play("CameraShake");
			
			GameObject SpritPartical = (GameObject)GameObject.Instantiate( particle );
			
			SpritPartical.transform.position = gameObject.transform.position;
			
			SpritPartical.renderer.material.mainTexture = particleTexture;

			// The caught ball is sent back to its own start along with the bubble.
			myball.GetComponent<ball>().Restart();
		}
	}
}
