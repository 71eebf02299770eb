using UnityEngine;

public class DebugHelper : MonoBehaviour {
	public UILabel versionLabel;
	
	// Use this for initialization
	void Start () {
		// Without a Global object the label keeps its existing text.
		GameObject globalObject= GameObject.Find("Global");
		if( globalObject){
			Globals g = globalObject.GetComponent<Globals>();
			versionLabel.text = "Version " + g.GetVersionString();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
