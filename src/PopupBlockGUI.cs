/*
 * The popup's view. Awake anchors the panel to the NGUI root with offsets of -1 and 1, finds the
 * text label, background collider and no-button widget by child name, and then hides the popup.
 */
using UnityEngine;

public class PopupBlockGUI : Gui
{
    private UILabel textLabel;
    private BoxCollider backgroundCollider;
    [HideInInspector]
    public UIWidget noButtonPopup;

    private bool blockBackground = false;

    protected override void Awake()
    {
        base.Awake();

        GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), -1, -1, 1, 1);

        textLabel = this.getComponentInChildren<UILabel>("TextLabel");
        backgroundCollider = this.getComponentInChildren<BoxCollider>("Background");
        noButtonPopup = this.getComponentInChildren<UIWidget>("NoButtonPopup");

        hide();
    }

    public override void refresh()
    {

    }

    public void SetText(string text = "")
    {
        textLabel.text = text;
    }

    public void SetBackgroundCollider(bool block = false)
    {
        // The collider is enabled exactly when block is false, so passing true turns the
        // Background collider off.
        backgroundCollider.enabled = !block;
    }
}
