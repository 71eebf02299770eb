using UnityEngine;

public class GuiHelper : MonoBehaviour {
	// Read by AnchorHack.UpdatePosition.
	public float scale = 1;
}
