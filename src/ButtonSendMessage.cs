/*
 * Sends a Unity SendMessage to the target object when clicked. The argument is picked in order:
 * the parameter object, else the valueMessage string, else no argument. Set lets code configure
 * the target, message and parameter at runtime.
 */
using UnityEngine;

/// <summary>
/// ButtonSendMessage class handles events when target is called
/// </summary>
public class ButtonSendMessage : MonoBehaviour
{
    public GameObject target; //obj listener

    public object parameter; //parameter optional

    public string message = string.Empty; //message optional

    public string valueMessage = string.Empty; //message optional

    public void Set(GameObject pTarget, string pMessage, object pParameter = null)
    {
        target = pTarget;
        message = pMessage;
        parameter = pParameter;
    }
    
    public virtual void OnClick()
    {
        // Without a target nothing is sent; an error is logged instead.
        if (target == null)
        {
            Debug.LogError("Button: " + name + " Trying to send a message without target");
            return;
        }

        if (!(message == string.Empty || message == null))
        {
            // A non-null parameter wins even if valueMessage is also set.
            if (!(parameter == null))
            {
                target.SendMessage(message, parameter);
            }
            else
            {
                if (!(valueMessage == string.Empty || valueMessage == null))
                {
                    target.SendMessage(message, valueMessage);
                }
                else
                {
                    target.SendMessage(message);
                }
            }
        }
        else
        {
            Debug.LogError("Button: " + name + " Trying to send an empty message");
            return;
        }
    }
}
