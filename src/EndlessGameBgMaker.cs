/*
 * Builds a scrolling background on the object carrying it, which EndlessGameBtn shows is the
 * camera object. Each Update shifts the tracked tiles and trees for parallax, adds a background
 * tile when the camera climbs far enough past the newest one, adds a random tree every 10 units of
 * height, and destroys anything more than 50 units below. Restart destroys everything it tracks
 * and resets the counters to the values Start sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndlessGameBgMaker : MonoBehaviour {
	public GameObject BgPic;
	public GameObject[] BgTrees;
	List <GameObject> myBg = new List <GameObject>();
	List <GameObject> myTree = new List <GameObject>();
	
	public float BgLayerSpeedModifier;
	public float TreesLayerSpeedModifier;
	
	Vector3 lastCamPos;
	int i;
	float count;
	
	bool once ;
	
	public void Restart(){
		i = 0; count = -5;
		if(myBg.Count > 0){
			for(int a = myBg.Count - 1; a >= 0 ; a--){
				Destroy(myBg[a].gameObject);
				myBg.RemoveAt(a);
			}
		}
		if(myTree.Count > 0){
			for(int a = myTree.Count - 1; a >= 0 ; a--){
				Destroy(myTree[a].gameObject);
				myTree.RemoveAt(a);
			}
		}
		once = true;
		// Taken after EndlessGameBtn has moved the camera back to the origin, so that jump is not
		// applied as parallax on the next frame.
		lastCamPos = transform.position;
	} void Start () {
		i = 0; count = -5;
		once = true;
		lastCamPos = transform.position;
	}
	
	void Update(){
		Vector3 camPos = transform.position;
		float yPosDiff = (camPos.y - lastCamPos.y);
		
		// Each layer moves with the camera by its modifier times the height change: 1 would keep a
		// layer fixed on screen, 0 leaves it in place in the world.
		adjustParallaxPositionsForArray(myBg, BgLayerSpeedModifier, yPosDiff);
		adjustParallaxPositionsForArray(myTree, TreesLayerSpeedModifier, yPosDiff);
		
		lastCamPos = transform.position;
		
		//---BgPic生成--- 距離指定
		float checkPos;
		// With no tile yet, checkPos is -43.95, so at camera y 0 the gap is 43.95 and a tile is
		// placed at y 0; the next appears at 43.95 once the camera passes y 15.
		if(myBg.Count > 0)
			checkPos = myBg[myBg.Count - 1].transform.position.y;
		else checkPos = -43.95f;

		if(transform.position.y - checkPos >= 15f){
			// The once flag alternates the tile rotation so neighbouring tiles are mirrored.
			if(once){
				GameObject myPic = (GameObject)Instantiate(BgPic ,new Vector2 (0, 43.95f + checkPos),
						                                    Quaternion.Euler(new Vector3(0, 180, -90)));
				myBg.Add(myPic);
				once = false;
			}else{
				GameObject myPic = (GameObject)Instantiate(BgPic ,new Vector2 (0, 43.95f + checkPos),
															Quaternion.Euler(new Vector3(0, 0, 90)));
				myBg.Add(myPic);
				once = true;
			}
			i++;
		}
		
		//---BgTree生成 --- 位置乱数
		if(transform.position.y >= count){
			float x = Random.Range(-6f,6f);
			Vector2 newTreePos = new Vector2(x, transform.position.y + Random.Range(5,10));
			
			// The integer overload returns 0 to 8, so BgTrees needs at least nine entries.
			int treeIndex = Random.Range(0, 9);
			GameObject myTree1 = (GameObject)Instantiate(BgTrees[treeIndex], newTreePos, Quaternion.identity);
			float a;
			a = Random.Range(0.5f, 1f);
			myTree1.transform.localScale = new Vector3(a, a, 0);
			myTree.Add(myTree1);
			count = transform.position.y + 10;
			
		}
		
		//---Destroy---
		for(int j = myBg.Count - 1; j >= 0 ; j--){
			if (myBg[j].gameObject.transform.position.y < transform.position.y - 50) {
				Destroy(myBg[j].gameObject);
				myBg.RemoveAt(j);
			}
		}
		for(int j = myTree.Count - 1; j >= 0 ; j--){
			if (myTree[j].gameObject.transform.position.y < transform.position.y - 50) {
				Destroy(myTree[j].gameObject);
				myTree.RemoveAt(j);
			}
		}
		
	}
	
	
	
	void adjustParallaxPositionsForArray(List <GameObject> layerArray, float layerSpeedModifier, float yPosDiff){
		for(int i = 0; i < layerArray.Count; i++){
			Vector3 pos = layerArray[i].gameObject.transform.position;
			pos.y += yPosDiff * layerSpeedModifier;
			layerArray[i].gameObject.transform.position = pos;
		}
	}
}
