/*
 * Loads the scene named by Loading.LoadScene in the background with activation held, while a bar
 * grows one segment per Delay; after 24 segments and a finished load, the scene activates.
 */
using UnityEngine;
using System.Collections;

public class LoadingScene : MonoBehaviour {

	public GameObject Mid;
	public GameObject Tail;
	private AsyncOperation MyAsync;
	bool finished;
	private int i;
	private bool once;
	private GameObject MyTail;
	void Start () {
		i = 0;
		once = true;
		finished = false;
		StartCoroutine ("StartLoading");
		MyTail = (GameObject)Instantiate(Tail,new Vector2(-4.41f,-0.06f),Quaternion.identity);
	}
	IEnumerator Delay(float delaytime)
	{
		yield return new WaitForSeconds(delaytime);
		once = true;
		// Segments step 0.39 apart: i = 1 puts one at x = -4.03, with the tail moved to -3.65.
		Vector2 pos = new Vector2(-4.42f + 0.39f*i,-0.08f);
		MyTail.transform.position = new Vector2(pos.x + 0.38f, -0.06f);
		Instantiate(Mid, pos, Quaternion.identity);
		i++;
		if(i == 24){
			finished = true;
		}
	}

	void FixedUpdate () {
		// Only one Delay runs at a time; Delay sets once again when it ends. None runs once the bar is full.
		if (once && !finished) {
			once = false;
			StartCoroutine ("Delay", Random.Range (0.01f, 0.1f));
		}
		// Unity holds progress at 0.9 while activation is off, so this means the load is done.
		if (finished && MyAsync.progress == 0.9f) {
			MyAsync.allowSceneActivation = true;
		}
	}
	IEnumerator StartLoading(){
		MyAsync = Application.LoadLevelAsync (Loading.LoadScene);
		MyAsync.allowSceneActivation = false;
		yield return MyAsync;
	}
}
