/*
 * Help screen that fills its labels from the AR_Help language sheet and lets a caller choose which
 * object and method the accept button triggers. Awake resolves any label or button not set in the
 * Inspector by child name, then hides the panel. refresh writes the localized texts, so setAppName
 * must be called before it for the app name to appear.
 */
using System;
using UnityEngine;


public class HelpGUI : Gui {

    public GameObject Button;
    public UILabel Label_Down_1;
    public UILabel Label_Down_2;
    public UILabel Label_Down_3;
    public UILabel Label_Down_4;
    public UILabel Label_Down_5;
    public UILabel Label_Up_1;
    public UILabel Label_Up_2;
    public UILabel Button_label;
    public string AppName;
    protected static string language_sheet_help="AR_Help";
    
    
    /// <summary>
    /// Skipped silently when Button is null; otherwise the button's UIButtonMessage is pointed at
    /// the given target and method name.
    /// </summary>
    public void setAcceptFunction (GameObject target, string function)
    {
        if(Button!=null)
        {
            Button.GetComponent<UIButtonMessage>().target=target;
            Button.GetComponent<UIButtonMessage>().functionName=function;
 
        }
    }

	public override void refresh ()
	{	 
		// When AppName is null, the line ends in the text ERROR ON NAME instead of a name.
		Label_Up_1.text= Language.Get("Label_Up_1",language_sheet_help)+" "+(AppName!=null?AppName:"ERROR ON NAME");
		Label_Up_2.text= Language.Get("Label_Up_2",language_sheet_help);
		
		Label_Down_1.text= Language.Get("Label_Down_1",language_sheet_help);
		Label_Down_2.text= Language.Get("Label_Down_2",language_sheet_help);
		Label_Down_3.text= Language.Get("Label_Down_3",language_sheet_help);
		Label_Down_4.text= Language.Get("Label_Down_4",language_sheet_help)+" ";
		Label_Down_5.text= Language.Get("Label_Down_5",language_sheet_help);
	
		
		Button_label.text=Language.Get("button",language_sheet_help).ToUpper();
	}

	public  void setAppName(string name)
	{
		AppName = name;
	}
    protected override void Awake()
    {
        base.Awake();
        Button = Button ?? getChild("Button");
        // Needs Button to be resolved on the line above; the first child label of Button becomes
        // the caption.
        Button_label = Button_label ?? Button.GetComponentInChildren<UILabel>();
        
        Label_Up_1= Label_Up_1??(this.getComponentInChildren<UILabel> ("Label_Up_1"));
        Label_Up_2= Label_Up_2??(this.getComponentInChildren<UILabel> ("Label_Up_2"));
        Label_Down_1= Label_Down_1 ?? (this.getComponentInChildren<UILabel> ("Label_Down_1"));
        Label_Down_2= Label_Down_2 ?? (this.getComponentInChildren<UILabel> ("Label_Down_2"));
        Label_Down_3= Label_Down_3 ?? (this.getComponentInChildren<UILabel> ("Label_Down_3"));
        Label_Down_4= Label_Down_4 ?? (this.getComponentInChildren<UILabel> ("Label_Down_4"));
        Label_Down_5= Label_Down_5 ?? (this.getComponentInChildren<UILabel> ("Label_Down_5"));
	
        hide();
    }
}
