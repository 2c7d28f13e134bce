/*
 * Fades the toast label and background in and out by tweening this object's alpha over 0.3
 * seconds. show resets the existing TweenAlpha to zero first, so every toast fades in from
 * invisible. hide fades from the current alpha down to zero. Awake looks up the children named
 * "Label" and "Background" only for fields that are null.
 */
using UnityEngine;

public class ToastGUI : Gui 
{
    #region Constants
    public UILabel Label_Text;
    public UISprite Background_Text;
    protected float _duration_tween = 0.3f;
    #endregion

    #region public methods
    public string text 
    {
   	  get { return Label_Text.text; } 
   	  set { Label_Text.text = value; }
   	}
    
    public override void show()
    {
  		// Needs a TweenAlpha already on this object, because GetComponent returns null otherwise.
  		this.GetComponent<TweenAlpha>().value = 0;
  		TweenAlpha.Begin(this.gameObject, _duration_tween, 1);
    }

    public override void hide()
    {
  		TweenAlpha.Begin(this.gameObject, _duration_tween, 0);
    }
    #endregion
  
    #region Unity callbacks
    protected override void Awake()
    {
      base.Awake();
      
      // Sets Widgets and label
      Label_Text = Label_Text ?? this.getComponentInChildren<UILabel>("Label");
      Background_Text = Background_Text ?? this.getComponentInChildren<UISprite>("Background");
    }
    #endregion
}
