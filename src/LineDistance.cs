using UnityEngine;

public class LineDistance : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if(Menu.IsPlaying){
			// Shrinks the gauge bar from width 26 to 0 as ink is used.
			this.gameObject.transform.localScale=new Vector3(26-GLDraw.LineDistance*3.25f,0.8f,1);
		}
		else{
			this.gameObject.transform.localScale=new Vector3(0,0,0);
		}
	}
}
