/*
 * Lets the player draw a stroke with the left mouse button and turns it into a physics sprite.
 * While the button is held, Update records the cursor in screen pixels into tempList, adding one
 * point each time it has moved more than 0.2 world units, and adds each step to the static
 * LineDistance until that total reaches 8. OnPostRender draws those points as red GL lines or
 * quads each frame. On release, a stroke of two or more points goes to MakeNewSprite. That method
 * paints it into a new texture through Brush and PaintLine, then spawns SpritePrefab with that
 * sprite at the stroke's place on screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GLDraw: MonoBehaviour{
	public Material material;
	public int lineWidth=3;
	List<Vector2> tempList;
	public GameObject SpritePrefab;
	Texture2D baseTex;
	Vector2 preDrag;
	Vector2 dragStart;
	Vector2 dragEnd;
	Rect imgRect;
	Color[] pixels;
	Vector3 PreMousePoint;
	Vector3 CurrMousePoint;
	bool EnterOK;
	/// <summary>
	/// Counts strokes that became sprites; Start sets it to 0 and this class only increments it.
	/// </summary>
	public static int Count_fingers;
	/// <summary>
	/// Length of the current drag in world units. The LineDistance component scales its object's x
	/// to 26-LineDistance*3.25, so 0 gives 26 and 8 gives 0.
	/// </summary>
	public static float LineDistance;
	public GameObject LineDistanceGo;
	GameObject LineDistanceTemp;
	// Use this for initialization
	void Start () {
		PreMousePoint=Vector3.zero;
		CurrMousePoint=Vector3.zero;
		tempList=new List<Vector2>();
		Count_fingers=0;
		LineDistance=0;
	}
	// Update is called once per frame
	void Update () {
		Vector2 mousePos=Input.mousePosition;	
		if(Input.GetMouseButtonDown(0)){
			tempList=new List<Vector2>();
			// `camera` is this object's Camera, so the script must sit on a camera, which
			// OnPostRender also needs. Both points start at the press, so the first step is
			// measured from here.
			CurrMousePoint=camera.ScreenToWorldPoint(new Vector3(mousePos.x,mousePos.y,0));
			PreMousePoint=CurrMousePoint;
			EnterOK=false;
			LineDistance=0;
		}
		if(Input.GetMouseButton(0)&&(!EnterOK)){	
			CurrMousePoint=camera.ScreenToWorldPoint(new Vector3(mousePos.x,mousePos.y,0));
			// A point is kept only if the cursor moved more than 0.2 world units since the last
			// kept point and the budget is not spent; (26-LineDistance*3.25)/26>0 holds only while
			// LineDistance<8.
			if(PreMousePoint!=Vector3.zero&&Vector3.Distance(PreMousePoint,CurrMousePoint)>0.2f
				&&(26-LineDistance*3.25f)/26>0){
				LineDistance+=Vector3.Distance(PreMousePoint,CurrMousePoint);
				// Caps the total at 26/3.25 = 8. For example, 7.9 plus a 0.3 step gives 8.2, and
				// 26-26.65 is below 0, so it is set to 8 and the check above stops further points.
				if(26-LineDistance*3.25f<0){
					LineDistance=26/3.25f;
				}
				// The screen-pixel position is stored, because OnPostRender and MakeNewSprite both
				// work in pixels.
				tempList.Add(mousePos);
				PreMousePoint=CurrMousePoint;
			}
		}
		if(Input.GetMouseButtonUp(0)){		
			if(tempList.Count<2){
				tempList.Clear();
			}
			else{
				Count_fingers++;
				// StartCoroutine runs MakeNewSprite up to its single yield at the end before it
				// returns, so the list is fully used before the Clear below empties that same
				// instance.
				StartCoroutine(MakeNewSprite(tempList));
			}
			tempList.Clear();
			LineDistance=0;
		
		}
		
	}
	/// <summary>
	/// Paints the pixel-space stroke into a texture sized to its bounding box plus lineWidth of
	/// margin on each side, then builds the sprite object. Resets preDrag and dragEnd at the end so
	/// the next stroke does not join this one.
	/// </summary>
	IEnumerator MakeNewSprite(List<Vector2> PointList){
		Vector2 BigXPoint=new Vector2(0,0);
		Vector2 BigYPoint=new Vector2(0,0);
		Vector2 SmallXPoint=new Vector2(10000,10000);
		Vector2 SmallYPoint=new Vector2(10000,10000);
		float NewW=0;float NewH=0;
		for(int i=0;i<PointList.Count;i++){
			Vector2 TempPoint=PointList[i];
			if(TempPoint.x>=BigXPoint.x){BigXPoint=TempPoint;}
			if(TempPoint.y>=BigYPoint.y){BigYPoint=TempPoint;}
			if(TempPoint.x<=SmallXPoint.x){SmallXPoint=TempPoint;}
			if(TempPoint.y<SmallYPoint.y){SmallYPoint=TempPoint;}
		}
		// For example, x from 100 to 250 with lineWidth 3 gives 150+6 = 156 pixels wide.
		NewW=BigXPoint.x-SmallXPoint.x+lineWidth*2;
		NewH=BigYPoint.y-SmallYPoint.y+lineWidth*2;
		imgRect=new Rect(0,0,(int)NewW,(int)NewH);
		baseTex=new Texture2D((int)NewW,(int)NewH);
		// A new Color array holds (0,0,0,0), so the texture starts fully transparent.
		pixels=new Color[(int)NewW*(int)NewH];
		baseTex.SetPixels(pixels);
		baseTex.Apply();
		for(int i=0;i<PointList.Count;i++){
			Vector2 start=PointList[i];
			// Shifts points so the box minimum lands at lineWidth; with min x 100 and lineWidth 3,
			// x 100 becomes 3 and x 250 becomes 153.
			start.x=(int)(start.x-SmallXPoint.x+lineWidth);
			start.y=(int)(start.y-SmallYPoint.y+lineWidth);
			dragEnd=start-new Vector2(imgRect.x,imgRect.y);
			dragEnd.x=Mathf.Clamp(dragEnd.x,0,imgRect.width);
			dragEnd.y=Mathf.Clamp(dragEnd.y,0,imgRect.height);
			dragEnd.x=Mathf.Round(dragEnd.x);
			dragEnd.y=Mathf.Round(dragEnd.y);
			// Paints the segment back to the previous point with hardness 10. preDrag is zero at
			// the first point, which Brush turns into a segment from the point to itself.
			Brush(dragEnd,preDrag,lineWidth,10,Color.red,baseTex);
			preDrag=dragEnd;					
		}
		baseTex.Apply();
		Texture2D TempbaseTex=new Texture2D(baseTex.width,baseTex.height);
		for(int y=0;y<TempbaseTex.height;y++){
			for(int x=0;x<TempbaseTex.width;x++){
				TempbaseTex.SetPixel(x,y,baseTex.GetPixel(x,y));
			}
		}
		TempbaseTex.Apply();
		// The working texture is no longer needed once copied.
		Destroy(baseTex);
		// Converts the box's bottom-left corner, moved lineWidth/2 pixels down-left, to world
		// space. This is integer division, so lineWidth 3 gives 1. The sprite pivot is (0,0), so
		// the texture's corner sits at this point.
		Vector3 WorldDot=camera.ScreenToWorldPoint(new Vector3(SmallXPoint.x-lineWidth/2,SmallYPoint.y-lineWidth/2,0));
		GameObject NewSprite=Instantiate(SpritePrefab,
			new Vector3(WorldDot.x,WorldDot.y,0),
			SpritePrefab.transform.rotation)as GameObject;
		// The collider is added after the sprite so PolygonCollider2D can build its outline from
		// it.
		NewSprite.AddComponent<SpriteRenderer>().sprite=Sprite.Create(TempbaseTex,new Rect(0,0,TempbaseTex.width,TempbaseTex.height),new Vector2(0,0));
		NewSprite.AddComponent<PolygonCollider2D>();
		// SpritePrefab must carry a Rigidbody2D. Mass grows with point count, so 20 points give 2.
		NewSprite.rigidbody2D.mass=PointList.Count*0.1f;
		// Adds 1000/Screen.height-1 to both scale axes: 0 at height 1000, 0.25 at 800, 1 at 500.
		float ss=1000f/Screen.height-1f;
		NewSprite.transform.localScale+=new Vector3(ss,ss,0);
		preDrag=Vector2.zero;
		dragEnd=Vector2.zero;
		EnterOK=false;
		yield return 0;
	}
	/// <summary>
	/// A p2 of exactly zero, the reset value of preDrag, is replaced by p1, so no line runs from
	/// the texture origin.
	/// </summary>
	void Brush(Vector2 p1,Vector2 p2,float rad,float hardness,Color c,Texture2D tex){
			if (p2 == Vector2.zero) {
				p2 = p1;
			}
			PaintLine(p1, p2, rad, c, hardness,tex);
		}
		
		void PaintLine(Vector2 from, Vector2 to, float rad, Color col, float hardness,Texture2D tex)
		{
			// The segment's bounding box is grown by rad and clamped to the texture, so only that
			// block is read and written back.
			float minY = Mathf.Clamp(Mathf.Min(from.y, to.y) - rad, 0, tex.height);
			float minX = Mathf.Clamp(Mathf.Min(from.x, to.x) - rad, 0, tex.width);
			float maxY = Mathf.Clamp(Mathf.Max(from.y, to.y) + rad, 0, tex.height);
			float maxX = Mathf.Clamp(Mathf.Max(from.x, to.x) + rad, 0, tex.width);
			float width = maxX - minX;
			float height = maxY - minY;
			// Pixels farther than rad+1 are skipped; with rad 3 that means a squared distance over
			// 16.
			float maxSqrDist = (rad + 1) * (rad + 1);
			Color[] block = tex.GetPixels((int)minX, (int)minY, (int)width, (int)height, 0);
			Vector2 origin = new Vector2(minX, minY);
			for (int row = 0; row < height; row++)
			{
				for (int column = 0; column < width; column++)
				{
					Vector2 cell = new Vector2(column, row) + origin;
					Vector2 center = cell + new Vector2(0.5f, 0.5f);
					// Distance is measured from the pixel centre to the closest point on the
					// segment, which gives rounded ends.
					Vector2 offset = center - NearestPointStrict(from, to, center);
					float strength = offset.sqrMagnitude;
					if (strength > maxSqrDist) continue;
					// Lerp clamps its factor to 1, so with hardness 10 any falloff of 0.1 or more
					// paints the full colour.
					strength = GaussFalloff(Mathf.Sqrt(strength), rad) * hardness;
					Color color;
					if (strength > 0) color = Color.Lerp(block[row * (int)width + column], col, strength); 
					else color = block[row * (int)width + column];
					block[row * (int)width + column] = color;
				}
			}
			tex.SetPixels((int)origin.x, (int)origin.y, (int)width, (int)height, block, 0);
		}

		/// <summary>
		/// Clamps the projection along the line to [0, segment length], so the result lies on the
		/// segment. Dot(direction,direction) is 1 for a unit vector.
		/// </summary>
		Vector2 NearestPointStrict(Vector2 lineStart, Vector2 lineEnd, Vector2 point)
		{
			Vector2 vLine = lineEnd - lineStart;
			Vector2 direction = Normalize(vLine);
			float projection = Vector2.Dot(point - lineStart, direction) / Vector2.Dot(direction, direction);
			return lineStart + Mathf.Clamp(projection, 0, vLine.magnitude) * direction;
		}
		
		/// <summary>
		/// Gives about 0.94 at distance 0 and 0.0026 at distance r. With hardness 10, pixels within
		/// about 0.68r get full colour.
		/// </summary>
		float GaussFalloff(float distance, float inRadius)
		{
			return Mathf.Clamp01(Mathf.Pow(360, -Mathf.Pow(distance / inRadius, 2.5f) - 0.01f));
		}
		
		Vector2 Normalize(Vector2 p) {
			float magnitude = p.magnitude;
			return p / magnitude;
		}
	/// <summary>
	/// GL.LoadOrtho maps 0..1 onto the screen, so pixel positions are divided by Screen.width and
	/// Screen.height. A lineWidth below 1 draws nothing.
	/// </summary>
	void OnPostRender(){
		if(!material) return;
		GL.PushMatrix();
		material.SetPass(0);
		GL.Color(Color.red);
		GL.LoadOrtho();
		if(tempList!=null){
			if(lineWidth==1){
				GL.Begin(GL.LINES);
				for(int i=0;i<tempList.Count-1;i++){
					Vector2 currentPoint=tempList[i];
					Vector2 nextPoint=tempList[i+1];
					DrawLine2D(currentPoint,nextPoint);
				}
				GL.End();
			}
			if(lineWidth>1){
				for(int i=0;i<tempList.Count-1;i++){
					Vector2 currentPoint=tempList[i];
					Vector2 nextPoint=tempList[i+1];
					DrawRect(currentPoint,nextPoint,lineWidth);
				}
			
			}
			
		}
		GL.PopMatrix();
	}
	void DrawLine2D(Vector2 A1,Vector2 A2){
		GL.Vertex(new Vector3(A1.x/Screen.width,A1.y/Screen.height,0));
		GL.Vertex(new Vector3(A2.x/Screen.width,A2.y/Screen.height,0));
	}
	/// <summary>
	/// Draws a quad of half-width 0.6*linelength, which is 1.8 pixels for 3. The branches cover
	/// each sign pair of the direction once: segments where x and y change the same way are widened
	/// along (-1,+1), the others along (-1,-1).
	/// </summary>
	void DrawRect(Vector2 point1,Vector2 point2,float linelength){
		linelength=linelength*0.6f;
		GL.Begin(GL.QUADS);
		if(point1.x>=point2.x&&point1.y>=point2.y){ //第一象限
			GL.Vertex3((point2.x-linelength)/Screen.width,(point2.y+linelength)/Screen.height,0);
			GL.Vertex3((point1.x-linelength)/Screen.width,(point1.y+linelength)/Screen.height,0);
			GL.Vertex3((point1.x+linelength)/Screen.width,(point1.y-linelength)/Screen.height,0);
			GL.Vertex3((point2.x+linelength)/Screen.width,(point2.y-linelength)/Screen.height,0);
		}
		if(point1.x>=point2.x&&point1.y<point2.y){ //第二象限
			GL.Vertex3((point1.x-linelength)/Screen.width,(point1.y-linelength)/Screen.height,0);
			GL.Vertex3((point2.x-linelength)/Screen.width,(point2.y-linelength)/Screen.height,0);
			GL.Vertex3((point2.x+linelength)/Screen.width,(point2.y+linelength)/Screen.height,0);
			GL.Vertex3((point1.x+linelength)/Screen.width,(point1.y+linelength)/Screen.height,0);
		}
		if(point1.x<point2.x&&point1.y<point2.y){ //第三象限
			GL.Vertex3((point1.x-linelength)/Screen.width,(point1.y+linelength)/Screen.height,0);
			GL.Vertex3((point2.x-linelength)/Screen.width,(point2.y+linelength)/Screen.height,0);
			GL.Vertex3((point2.x+linelength)/Screen.width,(point2.y-linelength)/Screen.height,0);
			GL.Vertex3((point1.x+linelength)/Screen.width,(point1.y-linelength)/Screen.height,0);
		}
		if(point1.x<point2.x&&point1.y>=point2.y){ //第四象限
			GL.Vertex3((point2.x-linelength)/Screen.width,(point2.y-linelength)/Screen.height,0);
			GL.Vertex3((point1.x-linelength)/Screen.width,(point1.y-linelength)/Screen.height,0);
			GL.Vertex3((point1.x+linelength)/Screen.width,(point1.y+linelength)/Screen.height,0);
			GL.Vertex3((point2.x+linelength)/Screen.width,(point2.y+linelength)/Screen.height,0);
		}
		GL.End();
	}
}
