using UnityEngine;

public class LinkURL : MonoBehaviour
{
	public string URL;

	/// <summary>
	/// The NGUI collider lets the widget receive OnClick, which opens the URL field through
	/// Application.OpenURL.
	/// </summary>
	void Awake () { NGUITools.AddWidgetCollider(gameObject); }
	void OnClick () { Application.OpenURL(URL); }
}
