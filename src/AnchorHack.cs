/*
 * Places a GUI object at a screen edge or corner, with the screen centre as origin and one unit
 * equal to one screen pixel divided by the parent's scale. UpdatePosition runs from Start and
 * otherwise only when called, so a resize or scale change needs another call.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnchorHack : MonoBehaviour {
	public GuiHelper parentGuiHelper;
	public AnchorPos anchorPosition;

	public float pixelOffsetX;
	public float pixelOffsetY;

	public Vector3 screenPos;
	
	Vector3 newPos;
	float xOffsetMultiplier = 1;
	float yOffsetMultiplier = 1;

	public float scale = 1; 
	
	void Start(){
		UpdatePosition();
	}
	
	/// <summary>
	/// Does nothing without a parentGuiHelper, leaving scale and position unchanged.
	/// </summary>
	public void UpdatePosition(){

		if(parentGuiHelper != null)
			scale = parentGuiHelper.scale;
		else
			return;
		
		// Offsets are sized for a 1536-pixel-high screen: at height 768 and scale 1 the multiplier
		// is 0.5, so an offset of 100 moves 50 units.
		yOffsetMultiplier = Screen.height/scale / 1536;
		xOffsetMultiplier = yOffsetMultiplier;
		
		
		// Positive offsets point inward from the anchored edges: right and top anchors subtract
		// them, while offsets along a centred axis are added.
		switch(anchorPosition){
		case AnchorPos.TOP_LEFT:
			newPos = new Vector3( -1*(Screen.width/scale)/2 + pixelOffsetX * xOffsetMultiplier,  Screen.height /scale /2 - pixelOffsetY * yOffsetMultiplier, 0);
			break;
		case AnchorPos.TOP:		
			newPos = new Vector3( 0 + pixelOffsetX * xOffsetMultiplier,  Screen.height /scale /2  - pixelOffsetY * yOffsetMultiplier, 0);
			break;				
		case AnchorPos.TOP_RIGHT:
			newPos = new Vector3( Screen.width/scale/2 - pixelOffsetX * xOffsetMultiplier ,  Screen.height /scale /2 - pixelOffsetY * yOffsetMultiplier, 0);
			break;			
		case AnchorPos.RIGHT:
			newPos = new Vector3( Screen.width/scale/2 - pixelOffsetX * xOffsetMultiplier ,  0  + pixelOffsetY * yOffsetMultiplier, 0);
			break;	
		case AnchorPos.BOTTOM_RIGHT:
			newPos = new Vector3( Screen.width/scale/2  - pixelOffsetX * xOffsetMultiplier ,   -1*(Screen.height/scale)/2  + pixelOffsetY * yOffsetMultiplier, 0);
			break;	
		case AnchorPos.BOTTOM:
			newPos = new Vector3( 0  + pixelOffsetX * xOffsetMultiplier,  -1*(Screen.height/scale)/2  + pixelOffsetY * yOffsetMultiplier, 0);
			break;	
		case AnchorPos.BOTTOM_LEFT:	
			newPos = new Vector3( -1*(Screen.width/scale)/2  + pixelOffsetX * xOffsetMultiplier,  -1*(Screen.height/scale)/2 + pixelOffsetY * yOffsetMultiplier, 0);
			break;
		case AnchorPos.LEFT:	
			newPos = new Vector3( -1*(Screen.width/scale)/2 + pixelOffsetX * xOffsetMultiplier,  0 + pixelOffsetY * yOffsetMultiplier, 0);
			break;
		}

		transform.localPosition = new Vector3(newPos.x, newPos.y, transform.localPosition.z);
		// Converts back to pixels measured from the bottom-left: TOP_LEFT with no offset at width
		// 1024 and scale 1 gives local x -512 and screen x 0.
		screenPos = new Vector3( (newPos.x + Screen.width/scale/2) * scale, (newPos.y + Screen.height/scale/2) * scale, transform.localPosition.z);

		Debug.Log("[AnchorHack] Name: " + gameObject.name + ", Position: " +transform.position + ", Local  Position: "+transform.localPosition + "Real Screen Pos: " + screenPos);
	}
	
	void Update () {
	
	}
	
	public enum AnchorPos {TOP_LEFT = 0,TOP, TOP_RIGHT, RIGHT, BOTTOM_RIGHT, BOTTOM, BOTTOM_LEFT, LEFT}
}
