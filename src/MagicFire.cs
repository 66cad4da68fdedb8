/*
 * Moves a "ball"-tagged object from this fire to OtherFire. The ball is hidden and moved at once,
 * with a spark and sound 15 here. After 0.5 seconds Delay shows it again with a spark and the same
 * sound at OtherFire.
 */
using UnityEngine;
using System.Collections;

public class MagicFire : MonoBehaviour {
	public GameObject OtherFire;
	public GameObject spark;
	GameObject SoundGenerater;
	SoundManager soundScript;
	GameObject Myball;
	// Use this for initialization
	void Start () {
		// Needs an object named "Sound" that has a SoundManager.
		SoundGenerater=GameObject.Find("Sound").gameObject;
		soundScript=SoundGenerater.GetComponent<SoundManager>();
	}
	IEnumerator Delay(float delaytime){
		yield return new WaitForSeconds(delaytime);
		Instantiate(spark,OtherFire.transform.position,Quaternion.identity);
		Myball.SetActive(true);
		soundScript.PlaySound(15,false,1);
	}
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag=="ball"){
			Myball=other.gameObject;
			Myball.SetActive(false);
			other.gameObject.transform.position=OtherFire.transform.position;
			Instantiate(spark,this.gameObject.transform.position,Quaternion.identity);
			soundScript.PlaySound(15,false,1);
			// The coroutine runs on this component, so hiding the ball does not stop it.
			StartCoroutine(Delay(0.5f));
		}
	}
}
