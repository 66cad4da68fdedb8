/*
 * LoadScene is a static integer that starts at 0 and belongs to no instance.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	public static int LoadScene=0;

}
