/*
 * Sets a widget's height to the NGUI root's active height plus two, scaling its width in
 * proportion when keep_aspect is set; runs once unless always_update is set.
 */
using UnityEngine;

public class ExpandVerticalGUI : MonoBehaviour {
	
	public GameObject NGUIRoot;
	public bool always_update;
	public bool keep_aspect;
	
	UIWidget sprite;
	public void update(){
		if(NGUIRoot == null){
			NGUIRoot = NGUITools.GetRoot(this.gameObject);
		}
		int height = NGUIRoot.GetComponent<UIRoot>().activeHeight;
		
		// Kept so width scales by new over old height, e.g. width 100 at height 361 becomes
		// 100×722/361 = 200.
		int oldHeight = sprite.height;
		
		sprite.height = height+2;
		sprite.width  = keep_aspect ? sprite.width * (height+2) / oldHeight : sprite.width;

	}

	void Update () {
		update();
		enabled = always_update ? true : false;	
	}
	
	void Awake(){
		sprite = GetComponent<UIWidget>();
	}
}
