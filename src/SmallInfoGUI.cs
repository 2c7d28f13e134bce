/*
 * Shows a popup with a title, a description and an optional separator, and invokes optional
 * callbacks when it opens and closes. Awake caches the child labels and hides the popup, and show
 * re-anchors the description to container on every opening.
 */
using UnityEngine;
using System.Collections;

public class SmallInfoGUI : Gui
{
	public GameObject descrip_panel;
	public GameObject  container;
	private UILabel descrip_label;
	private UILabel title_label;
	private GameObject _separator;
	public bool isShow;


	public delegate void OnOpen();
	public OnOpen OnOpenPopup;
	public delegate void OnClose();
	public OnClose OnClosePopup;

	protected override void Awake ()
	{
		base.Awake ();

		descrip_label = descrip_panel.transform.FindChildByName("descLabel").GetComponent<UILabel>();
		title_label = descrip_panel.transform.FindChildByName("titleLabel").GetComponent<UILabel>();
		_separator= descrip_panel.transform.FindChildByName("separator").gameObject;
		hide ();
	}

	public override void show ()
	{
		base.show ();
		base.refresh();
		isShow= true;
	    // Copies container's left, right and top anchors to the description label and sets
	    // ResizeHeight, so the label's height follows its text; the coroutine ends after one
	    // end-of-frame wait.
	    StartCoroutine(ConfigureInfo());
		if (OnOpenPopup != null) OnOpenPopup();
	}
	
	public override void hide ()
	{
		base.hide ();
		isShow=false;
		// Awake's hide call also invokes this if a listener is already set.
		if(OnClosePopup != null)OnClosePopup();

	}

	public void showDescription()
	{
		show();
		// Restarts the scale tween from its beginning each time the description opens.
		descrip_panel.GetComponent<TweenScale>().ResetToBeginning();
		descrip_panel.GetComponent<TweenScale>().enabled = true;

	}

	public void setInfo(string title, string descrip, bool showSeparator)
	{
	
		descrip_label.text = descrip;
		title_label.text = title;
		_separator.SetActive(showSeparator);


	}

	private IEnumerator ConfigureInfo()
	{
		descrip_label.leftAnchor = container.GetComponent<UIWidget>().leftAnchor;
		descrip_label.rightAnchor = container.GetComponent<UIWidget>().rightAnchor;
		descrip_label.topAnchor = container.GetComponent<UIWidget>().topAnchor;
		descrip_label.overflowMethod= UILabel.Overflow.ResizeHeight;

		yield return new WaitForEndOfFrame();

	}




}
