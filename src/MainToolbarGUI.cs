/*
 * Drives a three-button toolbar whose first button shows the localized "learn" label, alongside
 * options and quit buttons. Awake looks up the label, icons and initial colors, then hides the
 * toolbar. show and freeze reset the highlights and record whether the toolbar is running or
 * frozen in _condition. refresh relabels the first button, then a coroutine later tells its
 * ButtonToolbar whether it is active based on that condition. setButtonsFunctions routes each
 * button's click to a named method on a parent object.
 */
using System;
using UnityEngine;

public class MainToolbarGUI : Gui {

	/// <summary>
	/// Written by show, freeze and unfreeze, and read only by refreshBackgrounds.
	/// </summary>
	private Activity.Condition _condition = new Activity.Condition();

	public GameObject button_1;
	public GameObject button_options;
	public GameObject button_quit;

	private UILabel _label_1;
	private UISprite _icon_1;   
	private UISprite _icon_options;
	private UISprite _icon_quit;
    
	/// <summary>
	/// Baseline colors captured in Awake; notHighlightButtons writes them back to undo any
	/// highlight.
	/// </summary>
	private Color _color_1 = new Color();
	private Color _color_options = new Color();
	private Color _color_quit = new Color();
	
	public override void refresh() {

		_label_1.text = Language.Get("learn", Gui.languageSheetGeneral).ToUpper();

        StartCoroutine(refreshBackgrounds());
	}

    System.Collections.IEnumerator refreshBackgrounds()
    {
        // Seven end-of-frame waits pass before _condition is read, so a freeze or unfreeze within
        // those frames decides the result.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        if (_condition == Activity.Condition.FROZEN)
            button_1.GetComponent<ButtonToolbar>().refresh(false);
        else
            button_1.GetComponent<ButtonToolbar>().refresh(true);
    }

	protected override void Awake() {
		
		base.Awake();

        // Guarantees button_1 has the UIButtonMessage that setButtonsFunctions writes to; options
        // and quit must already carry one.
        if (button_1.GetComponent<UIButtonMessage>() == null)
        {
            button_1.AddComponent<UIButtonMessage>();
        }

		_label_1 = button_1.GetComponent<ButtonToolbar>().Text.GetComponent<UILabel>();

		// The ButtonToolbar's pressed color becomes the baseline for the learn icon, not for the
		// button sprite.
		_color_1 = button_1.GetComponent<ButtonToolbar>().pressed;
		_color_options = button_options.GetComponent<UISprite>().color;
		_color_quit = button_quit.GetComponent<UISprite>().color;
		
		_icon_1 = this.getComponentInChildren<UISprite>("APRENDE_Icon");
		_icon_options = button_options.GetComponent<UISprite>();
		_icon_quit = button_quit.GetComponent<UISprite>();
		
		hide();
	}
	
	public override void show()
	{
		base.show();
		
		notHighlightButtons();

        _condition = Activity.Condition.RUNNING;
	}
	
	public void notHighlightButtons() {

		// Keeps the sprite's RGB but sets alpha to 0, making the button background invisible.
		button_1.GetComponent<UISprite>().color = new Color (button_1.GetComponent<UISprite>().color.r, button_1.GetComponent<UISprite>().color.g, button_1.GetComponent<UISprite>().color.b, 0.0f);
		_label_1.color = Colors.black;
        _icon_1.color = _color_1;
		_icon_options.color = _color_options;
		_icon_quit.color = _color_quit;
	}
	
	public void setButtonsFunctions(GameObject parent, string function_1, string function_config, string function_quit)
	{
		button_1.GetComponent<UIButtonMessage>().target = parent;
		button_1.GetComponent<UIButtonMessage>().functionName = function_1;
		
		button_options.GetComponent<UIButtonMessage>().target = parent;
		button_options.GetComponent<UIButtonMessage>().functionName = function_config;
		
		button_quit.GetComponent<UIButtonMessage>().target = parent;
		button_quit.GetComponent<UIButtonMessage>().functionName = function_quit;
	}

    public override void freeze()
    {
        base.freeze();

        notHighlightButtons();
        
        // Runs after base.freeze, so the quit collider ends up enabled while the toolbar is
        // frozen.
        button_quit.GetComponent<BoxCollider>().enabled = true;

        _condition = Activity.Condition.FROZEN;
    }

    public override void unfreeze()
    {
        base.unfreeze();

        _condition = Activity.Condition.RUNNING;
    }

}
