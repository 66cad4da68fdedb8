/*
 * Draws a line between box and bar: Start gives the attached LineRenderer a Particles/Multiply
 * material, c1-to-c2 colours and a fixed width, and each Update moves its two ends to the objects.
 */
using UnityEngine;

public class DrawLine : MonoBehaviour
{
	public GameObject box;
	public GameObject bar;
	LineRenderer lr;
	public Color c1 = Color.red;
	public Color c2 = Color.gray;
	public int lengthOfLineRenderer = 2;

    void Start() {
		lr = ( LineRenderer ) gameObject.GetComponent( typeof ( LineRenderer) );
		lr.material = new Material( Shader.Find("Particles/Multiply") );
        lr.SetColors( c1, c2 );
		lr.SetWidth( 0.05f, 0.05f );
		lr.SetVertexCount( lengthOfLineRenderer );
    }

    void Update () {
		lr.SetPosition( 0, box.transform.position );
		lr.SetPosition( 1, bar.transform.position );
	}
	
}
