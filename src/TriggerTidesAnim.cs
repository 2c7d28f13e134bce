/*
 * Maps five named tide steps, in order A to E, to play1 through play5 on the TidesAnimController
 * of tidesAnimatedObject, and shows the text window for a finished step.
 */
using UnityEngine;

public class TriggerTidesAnim : MonoBehaviour {

	public GameObject tidesAnimatedObject;
	GameObject textWindow;

	// Use this for initialization
	void Start () {
		// The window is looked up once at Start by the name VideosGUI, and OnEndStep passes textID
		// to its videoTextGUI.
		textWindow = GameObject.Find("VideosGUI");
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void Aidle(){
		tidesAnimatedObject.GetComponent<TidesAnimController> ().play1 ();
	}

	public void Bmoonaproaching(){
		tidesAnimatedObject.GetComponent<TidesAnimController> ().play2 ();
	}

	public void Cearthaproaching(){
		tidesAnimatedObject.GetComponent<TidesAnimController> ().play3 ();
	}

	public void Dsecondidle(){
		tidesAnimatedObject.GetComponent<TidesAnimController> ().play4 ();
	}

	public void Erotation(){
		tidesAnimatedObject.GetComponent<TidesAnimController> ().play5 ();
	}

	public void OnEndStep( string textID ){
		textWindow.GetComponent<videoTextGUI> ().showTextWindow (textID);
	}
}
