/*
 * Marks each entry in the level list from saved progress: for levels 1 to Menu.Maxlevel it reads
 * the PlayerPrefs key level<i>, and values 1 to 3 show that many stars.
 */
using UnityEngine;
using System.Collections.Generic;


public class PlayerScors : MonoBehaviour 
{
	public List<GameObject> SmallStars;

	public GameObject Lock;

	public GameObject LevelList;


	public List<GameObject> blocks = new List<GameObject> ();


	// Use this for initialization
	void Start () 
	{
		for(int i=1; i<=Menu.Maxlevel; i++)
		{
			GameObject Curr = LevelList.transform.FindChild("level"+i).gameObject;

			
			int n = PlayerPrefs.GetInt("level"+i);


			// A stored 0, which is also what GetInt returns for a missing key, shows the lock and
			// disables the entry's collider; level 1 is never locked.
			if( n == 0 && i != 1 )
			{
				Curr.transform.FindChild("lock").gameObject.SetActive(true);

				Curr.GetComponent<BoxCollider2D>().enabled = false;
			}

			if( n > 0 )
			{
				if( n == 1 )
				{
					Curr.transform.FindChild("OneStar").gameObject.SetActive(true);
				}
				
				if( n == 2 )
				{
					Curr.transform.FindChild("TwoStar").gameObject.SetActive(true);
				}
				
				if( n == 3 )
				{
					Curr.transform.FindChild("ThreeStar").gameObject.SetActive(true);
				}
			}
		}
	}
}
