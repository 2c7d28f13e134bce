/*
 * Popup that shows a title and a scrollable description. show marks the popup visible and starts a
 * coroutine that sizes the text. It also decides from the planets menu state whether opening and
 * closing notify listeners. ConfigureInfo lets the label grow to fit its text for one frame, then
 * either enables scrolling or pins the label's bottom to the viewport.
 */
using UnityEngine;
using System.Collections;

public class InfoGUI : Gui {
	public GameObject background;
	public GameObject descrip_panel;
	public GameObject scroll_view_panel;
	public GameObject container;

    /// <summary>
    /// Recomputed on every show. It is false only while the planets menu is open in its Normal
    /// state. When it is true, OnOpenPopup fires on show, and hide's OnClosePopup check reuses the
    /// value from the last show.
    /// </summary>
    [HideInInspector]
    public bool BlockInteraction = true;
	
	UILabel title_label;
	UILabel descrip_label;
    public GameObject _scrollBar;
    public GameObject cam;

    public enum States
    {
        NONE,
        CELEST_BODY,
        ORBITS,
        MOON
    }

	float _labelHeight;

    public delegate void OnClose();
    public OnClose OnClosePopup;

    public delegate void OnOpen();
    public OnOpen OnOpenPopup;

    public bool isShow;

	protected override void Awake () {
		base.Awake ();
		title_label = descrip_panel.transform.FindChildByName ("titleLabel").GetComponent<UILabel> ();
		descrip_label = scroll_view_panel.transform.FindChildByName ("descLabel").GetComponent<UILabel> ();

		hide ();
	}

	public override void show(){
		base.show ();
        isShow = true;
        StartCoroutine(ConfigureInfo());

        if(MenuPlanetsActivity.instance.state == Activity.State.OPENED && MenuPlanetsActivity.instance._currentState == MenuPlanetsActivity.PlanetsActivityState.Normal)
        {
            BlockInteraction = false;
        }
        else
        {
            BlockInteraction = true;
        }

        if (OnOpenPopup != null && BlockInteraction == true)
        {
            OnOpenPopup();
        }
	}

	public override void hide(){
		base.hide ();
        isShow = false;
        // The scrollbar is always switched off here; ConfigureInfo turns it back on only when the
        // text overflows.
        _scrollBar.SetActive(false);

        if (OnClosePopup != null && BlockInteraction == true)
        {
            OnClosePopup();
        }
	}

	public void showDescription(bool enableBackground = true){

        // show runs first, so the sizing coroutine has already started before the scale tween
        // restarts from its first frame.
        show();

        descrip_panel.GetComponent<TweenScale> ().ResetToBeginning ();
		descrip_panel.GetComponent<TweenScale> ().enabled = true;
		background.SetActive (enableBackground);
	}

	public void setInfo(string title, string descrip){
		title_label.text = title;
		descrip_label.text = descrip;
	}

	IEnumerator ConfigureInfo(){
		// Chained assignment copies the scroll panel's anchor to both the container and the label,
		// so all three share left, right and top edges.
		descrip_label.leftAnchor = container.GetComponent<UIWidget>().leftAnchor = scroll_view_panel.GetComponent<UIPanel>().leftAnchor;
		descrip_label.rightAnchor = container.GetComponent<UIWidget>().rightAnchor = scroll_view_panel.GetComponent<UIPanel>().rightAnchor;
		descrip_label.topAnchor = container.GetComponent<UIWidget>().topAnchor = scroll_view_panel.GetComponent<UIPanel>().topAnchor;
		descrip_label.overflowMethod = UILabel.Overflow.ResizeHeight;
		// Waiting for end of frame lets ResizeHeight recompute the label's height before it is
		// read.
		yield return new WaitForEndOfFrame ();
		_labelHeight = descrip_label.height;

		// Example: a 600-tall label in a 400-tall panel enables the collider and scrollbar for
		// dragging. A 300-tall label also gets the bottom anchor, fitting it to the panel with no
		// scrolling.
		if(_labelHeight > scroll_view_panel.GetComponent<UIPanel>().height){
            descrip_label.GetComponent<BoxCollider>().enabled = true;
            _scrollBar.SetActive(true);
		} else {
			descrip_label.bottomAnchor = container.GetComponent<UIWidget>().bottomAnchor = scroll_view_panel.GetComponent<UIPanel>().bottomAnchor;
            descrip_label.GetComponent<BoxCollider>().enabled = false;
            _scrollBar.SetActive(false);
        }
		
	}
}
