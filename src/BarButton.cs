/*
 * A ButtonSendMessage that also shows a selected state, by activating Background and Shadow, and
 * can be locked. Locking tints the icon and swallows clicks.
 */
using UnityEngine;

/// <summary>
/// BarButton class handles the behaviour of the bottom menu. It inherits ButtonSendMessage ontology
/// </summary>
public class BarButton : ButtonSendMessage
{
    public bool toggle;

    public GameObject Icon;

    public GameObject Background;

    public GameObject Shadow;

    private bool _clicked;
    private bool _locked;
    
    public bool clicked {
        get
        {
            return _clicked;
        }

        set
        {
            Background.SetActive(value);
            Shadow.SetActive(value);
            _clicked = value;
        }
    }

    public bool locked 
    {
        get
        {
            return _locked;
        }

        set
        {
            if (value == true)
            {
                // Locked icons are tinted dark violet, and unlocked icons are restored to white.
                Icon.GetComponent<UISprite>().color = new Color32(34, 6, 59, 255);
            }
            else
            {
                Icon.GetComponent<UISprite>().color = new Color32 (255, 255, 255, 255);
            }
            
            _locked = value;
        }
    }
    
    public override void OnClick()
    {
        if (_locked)
        {
            return;
        }
        base.OnClick();
        // The message is sent before the state changes. A toggle button flips its state; any other
        // button always ends up selected.
        clicked = toggle ? !clicked : true;
    }
}
