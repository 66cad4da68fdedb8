/*
 * Spawns a copy of Bone every two seconds, placed up to 1 unit left or right of and 0.5 above this
 * object, with a random uniform scale between 1 and 1.5.
 */
using UnityEngine;
using System.Collections;

public class deathBone : MonoBehaviour 
{

	public GameObject Bone;

	bool once;

	IEnumerator Delay( float delaytime )
	{
		yield return new WaitForSeconds( delaytime );

		once = false;
	}

	void Update () 
	{
		if( !once )
		{
			once = true;

			GameObject Get_Bone = (GameObject)GameObject.Instantiate( Bone, new Vector2(Random.Range(transform.position.x - 1, transform.position.x + 1), transform.position.y + 0.5f), Quaternion.identity );
			
			float Scale = Random.Range( 1.0f, 1.5f );
			Get_Bone.transform.localScale = new Vector3( Scale,Scale,Scale );

			// Delay clears once after the wait, which lets Update spawn again.
			StartCoroutine( "Delay", 2f );
		}

	}
}
