/*
 * Fades this object's sprite from opaque to transparent grey over TimeOut seconds from Start, then
 * destroys the GameObject.
 */
using UnityEngine;

public class destroy : MonoBehaviour 
{
	public float TimeOut = 2f ;
	private bool m_bDestroy ;
	private float m_StartTime ;
	
	SpriteRenderer r;
	
	
	// Use this for initialization
	void Start () 
	{
		m_bDestroy = false ;
		m_StartTime = Time.time ;
		r = gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( m_bDestroy ) 
		{
			return ;
		}
		
		if( Time.time - m_StartTime > TimeOut ) 
		{
			DestroyImmediate( transform.gameObject ) ;
			m_bDestroy = true ;
		}else{
			// Alpha falls linearly: with TimeOut 2 and 0.5 s elapsed, alpha is 1 - 0.25 = 0.75.
			r.color = new Color(126/255f,126/255f,126/255f,1 - (Time.time - m_StartTime) / TimeOut);
		}		
	}
}
