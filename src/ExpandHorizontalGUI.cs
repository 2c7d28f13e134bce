/*
 * Stretches a widget to the screen width in NGUI units plus two, scaling its height in proportion
 * when keep_aspect is set.
 */
using UnityEngine;

public class ExpandHorizontalGUI : MonoBehaviour {
	
	public GameObject NGUIRoot;
	public bool always_update;
	public bool keep_aspect;
	
	UIWidget sprite;
	public void update(){
		if(NGUIRoot == null){
			NGUIRoot = NGUITools.GetRoot(this.gameObject);
		}
		// Root active height times screen aspect, e.g. 720 × 1920/1080 = 1280, so the widget
		// becomes 1282 wide.
		int Width = (int)(NGUIRoot.GetComponent<UIRoot>().activeHeight * ((float)Screen.width/(float)Screen.height));
		// Uses the old width, so height is set before width; integer division truncates.
		sprite.height = keep_aspect ? sprite.height * (Width+2) / sprite.width : sprite.height;
		sprite.width = Width + 2;
	}

	void Update () {
		update();
		// Without always_update the component disables itself after one frame.
		enabled = always_update ? true : false;	
	}
	
	void Awake(){
		sprite = GetComponent<UIWidget>();
	}
}
