/*
 * Makes a popup closable by pointing the first ButtonSendMessage among its children at this
 * object's CloseButtonMethod. Awake also anchors the "Dim" child to the parent, and closing
 * notifies the optional OnPopupClose subscriber before the popup deactivates itself.
 */
using UnityEngine;

public class PopupScript : MonoBehaviour 
{
    #region Delegates
    
    public delegate void onPopupClose();
    public onPopupClose OnPopupClose;
    #endregion
    #region Constants

    private ButtonSendMessage closeButton;
    #endregion
  
    #region Unity callbacks
    void Awake()
    {
        closeButton = gameObject.GetComponentInChildren<ButtonSendMessage>();
        closeButton.target = gameObject;
        closeButton.message = "CloseButtonMethod";

        UIWidget dim = this.transform.FindChildByName("Dim").GetComponent<UIWidget>();
        // Zero offsets on all four sides make the dim cover the parent exactly; ResetAnchors and
        // UpdateAnchors apply the new anchor at once.
        dim.SetAnchor(this.transform.parent.gameObject, 0, 0, 1, 1);
        dim.ResetAnchors();
        dim.UpdateAnchors();
    }
    #endregion
  
    #region public methods 
    void CloseButtonMethod()
    {
        // The subscriber runs while the popup is still active.
        if (OnPopupClose != null) 
            OnPopupClose();

        gameObject.SetActive(false);
    }
    #endregion
}
