/*
 * Drives the blocking popup. init and finish show or hide the PopupBlockGUI, and move the activity
 * between OPENED and CLOSED with unfreeze and freeze. ShowPopup and ClosePopup change only the
 * GUI, setting the text, the alpha of the no-button widget and the background collider. They leave
 * the activity state as it is.
 */
using UnityEngine;

public class PopupBlockActivity : Activity
{

    protected static Activity _instance;
    PopupBlockGUI popupBlockGUI;

    public static PopupBlockActivity instance
    {
        get { return (PopupBlockActivity)Activity.getInstanceFromParent("PopupBlockActivity", ref _instance); }
    }

    void Awake()
    {
        GameObject PopupBlockGUIObj = GameObject.Find("PopupBlockGUI");
        if (PopupBlockGUIObj == null)
        {
            Debug.LogError("Couldn't find PopupBlockGUI object");
        }

        popupBlockGUI = PopupBlockGUIObj.GetComponent<PopupBlockGUI>();

        ActivityManager.getInstance().addActivityToExceptionList(this);
    }

    public override bool init()
    {
        if (!base.init())
            return false;

        popupBlockGUI.show();
        unfreeze();
        setState = Activity.State.OPENED;

        return true;
    }

    public override bool finish()
    {
        if (!base.finish())
            return false;

        popupBlockGUI.hide();
        freeze();
        setState = Activity.State.CLOSED;

        return true;
    }

    public void ClosePopup()
    {
        // Alpha 0 hides the no-button widget before the GUI is hidden; ShowPopup sets it back to
        // 1.
        popupBlockGUI.noButtonPopup.alpha = 0f;

        popupBlockGUI.hide();
    }

    public void ShowPopup(string text)
    {
        popupBlockGUI.show();

        popupBlockGUI.noButtonPopup.alpha = 1f;

        popupBlockGUI.SetText(text);

        popupBlockGUI.SetBackgroundCollider(true);

    }
}
