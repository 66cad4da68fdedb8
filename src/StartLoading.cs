/*
 * Loads scene 1 in the background while a bar grows. After a random 0.01 to 0.3 seconds, Delay
 * places a Mid piece 0.39 further right and moves Tail just past it. Once 24 pieces are placed,
 * FixedUpdate lets the scene activate.
 */
using UnityEngine;
using System.Collections;

public class StartLoading : MonoBehaviour {
	public GameObject Mid;
	public GameObject Tail;
	AsyncOperation MyAsync;
	bool finished;
	int i=0;
	bool once;
	GameObject MyTail;
	// Use this for initialization
	void Start () {
		i=0;once=true;finished=false;
		StartCoroutine("BeginStartLoading");
		MyTail=Instantiate(Tail,new Vector2(-4.41f,-2.07f),Quaternion.identity)as GameObject;
	}
	IEnumerator Delay(float delaytime){
		yield return new WaitForSeconds(delaytime);
		once=true;
		Vector2 pos=new Vector2(-4.42f+0.39f*i,-2.09f);
		MyTail.transform.position=new Vector2(pos.x+0.38f,-2.07f);
		Instantiate(Mid,pos,Quaternion.identity);
		i++;
		if(i==24){
			finished=true;
		}
	}
	void FixedUpdate () {
		if(once&&!finished){
			once=false;
			StartCoroutine("Delay",Random.Range(0.01f,0.3f));
		}
		// While activation is held back, progress stops at 0.9, so 0.9 here means loading is done.
		if(finished&&MyAsync.progress==0.9f)
			MyAsync.allowSceneActivation=true;		
	}
	IEnumerator BeginStartLoading(){
		MyAsync=Application.LoadLevelAsync(1);
		MyAsync.allowSceneActivation=false;
		yield return MyAsync;
	}
}
