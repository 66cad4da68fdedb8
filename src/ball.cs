/*
 * Controls a spawned ball. It returns to its spawn point when it leaves the play bounds or hits an
 * object named Ding_Collider, counts coins into Menu.scores with a matching sound, and on its
 * first contact with the goal tells the Camera object through GameStateMessage that the level is
 * finished, then hides itself.
 */
using UnityEngine;

public class ball : MonoBehaviour {

	public GameObject particle;

	public Texture2D particleTexture;


	private GameObject SoundGenerater;

	private SoundManager soundScript;

	private void Awake()
	{
		// Captured in Awake, so the position passed to Instantiate by Menu.SetLevels becomes the
		// reset point.
		startposition = gameObject.transform.position;
		
		SoundGenerater = GameObject.Find ("Sound");
		soundScript = SoundGenerater.GetComponent <SoundManager>();

	}
	
	public void Disappear()
	{
		gameObject.SetActive(false);
	}





	private Vector3 startposition;
	
	private bool onlyonce = false;



	/// <summary>
	/// Also undoes the state a bubble puts on the ball, a trigger collider and a kinematic body,
	/// and sets gravity scale back to 1.
	/// </summary>
	public void Restart()
	{
		gameObject.rigidbody2D.velocity = Vector2.zero;
		gameObject.rigidbody2D.angularVelocity = 0f;
		gameObject.transform.position = startposition;
		
		gameObject.collider2D.isTrigger = false;
		
		gameObject.rigidbody2D.isKinematic = false;
		
		gameObject.rigidbody2D.gravityScale = 1;
	}
	
	
	void Update()
	{
		// Leaving the box of x from -11 to 11 and y from -8 to 8 sends the ball back to its start.
		if( transform.position.x > 11 || transform.position.x < -11 || transform.position.y > 8 || transform.position.y < -8)
		{			
			Restart();
		}
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		// onlyonce is never cleared, so each ball instance can finish a level only once; SetLevels
		// spawns a new ball for every load.
		if( other.gameObject.tag == "goal" && onlyonce == false )
		{
			gameObject.rigidbody2D.angularVelocity = 0f;
			
			gameObject.animation.Play("goal");
			
			onlyonce = true;
			
			GameObject.Find("Camera").SendMessage("GameStateMessage", "finished");
			
			Disappear();

			soundScript.PlaySound(2, false, 0.5f);
		}


		if( other.gameObject.name == "coin" )
		{
			other.gameObject.SetActive( false );
			
			Menu.scores++;

			// Coin sounds cycle through 7, 8 and 9: scores 1 to 3 play 7 to 9, and scores 5 gives
			// (5-3)+6 = 8. Past 9 coins no sound plays.
			if( Menu.scores <= 3 )
				soundScript.PlaySound (Menu.scores+6, false, 1.0f);
			
			if( Menu.scores > 3 && Menu.scores <= 6 )
			{
				int SoundNum = (Menu.scores-3)+6;
				soundScript.PlaySound (SoundNum, false, 1.0f);
			}
			
			if( Menu.scores > 6 && Menu.scores <= 9 )
			{
				int SoundNum = (Menu.scores-6)+6;
				soundScript.PlaySound (SoundNum, false, 1.0f);
			}
		}
	}


	void OnCollisionEnter2D(Collision2D other)
	{
		if( other.gameObject.name == "Ding_Collider" )
		{
			GameObject.Find("Camera").animation.Play("CameraShake");

			GameObject SpritPartical = (GameObject)GameObject.Instantiate( particle );

			SpritPartical.transform.position = gameObject.transform.position;

			SpritPartical.renderer.material.mainTexture = particleTexture;

			soundScript.PlaySound (0, false, 1.0f);


			// Unlike Restart, this keeps the collider and body settings and only zeroes motion and
			// moves the ball back.
			gameObject.rigidbody2D.velocity = Vector2.zero;
			gameObject.rigidbody2D.angularVelocity = 0f;
			gameObject.transform.position = startposition;
		}
	}
}
