/*
 * While playing, width is 26 minus 3.25 times GLDraw.LineDistance (4 gives 13); otherwise it
 * collapses to zero scale.
 */
using UnityEngine;

public class EndlessGameLineDistance : MonoBehaviour
{

	void Update()
	{
		if( EndlessGameControl.gameState == GameState.playing ){
			gameObject.transform.localScale = new Vector3( 26.0f - GLDraw.LineDistance * 3.25f , 0.8f, 1f );
			
		}else{
			gameObject.transform.localScale = new Vector3( 0f , 0f, 0f );
		}
		
	}
}
