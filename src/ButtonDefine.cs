/*
 * Tags a clickable object with who, id and idLevel; EndlessGameBtn matches on id.
 */
using UnityEngine;

public class ButtonDefine : MonoBehaviour {
	public string who;
	public string id;
	public int idLevel;
}
