/*
 * On Awake, detects the platform and activates every direct child; on tablets it stores the UIRoot
 * from "UI Root", or failing that "UI Root (2D)".
 */
using UnityEngine;

public class GUIActivation : MonoBehaviour {
	public UIRoot Ngui_Root;

	void Awake () {
		Platform.detectPlatform();
		for(int i = 0; i < this.transform.childCount; i++){
			this.transform.GetChild(i).gameObject.SetActive(true);
		}
		if(Platform.Tablet()){
			GameObject gui_root_go = null;
			gui_root_go = GameObject.Find("UI Root");
			if(gui_root_go == null){gui_root_go = GameObject.Find("UI Root (2D)");}
			Ngui_Root   = gui_root_go.GetComponent<UIRoot>();
		}
	}
}
