/*
 * Switches LaserOn and LaserLight on and off, each phase lasting a random 3 to 6 seconds.
 * FixedUpdate clears both flags when starting a coroutine, and each coroutine sets the other flag
 * only after its wait, so only one phase runs at a time.
 */
using UnityEngine;
using System.Collections;

public class LaserControl : MonoBehaviour {
	public GameObject LaserOn;
	public GameObject LaserLight;
	Laser MyLaser;
	bool onceA;bool onceB;
	// Use this for initialization
	void Start () {
		onceA=true;
		onceB=false;
		MyLaser=LaserLight.GetComponent<Laser>();
	}
	IEnumerator DelayA(float delaytime){
		LaserOn.SetActive(true);
		LaserLight.SetActive(true);
		yield return new WaitForSeconds(delaytime);
		onceB=true;
	}
	IEnumerator DelayB(float delaytime){
		// Restores the gravity of a ball still in the beam before the beam is hidden.
		MyLaser.ResetGravity();
		LaserOn.SetActive(false);
		LaserLight.SetActive(false);
		yield return new WaitForSeconds(delaytime);
		onceA=true;
	}
	public void Restart(){
		onceA=true;
		onceB=false;
		MyLaser=LaserLight.GetComponent<Laser>();
	}
	void FixedUpdate () {
		if(onceA){
			onceA=false;onceB=false;
			StartCoroutine("DelayA",Random.Range(3f,6f));
		}
		if(onceB){
			onceA=false;onceB=false;
			StartCoroutine("DelayB",Random.Range(3f,6f));
		}
	}
}
