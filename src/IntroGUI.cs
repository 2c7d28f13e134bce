/*
 * Intro overlay anchored to fill the UI root. show turns on its collider and, after a fixed
 * one-second wait, replays its TweenAlpha from the start. When the tween ends, WhenFinish calls
 * OnFinish if one is set and ignores its result.
 */
using UnityEngine;
using System.Collections;

public class IntroGUI : Gui
{
    public boolDelegate OnFinish;

    protected override void Awake()
    {
		base.Awake();

        GetComponent<UIPanel>().SetAnchor( NGUITools.GetRoot(gameObject), 0, 0, 0, 0 );	
       
        hide();
	}
	
	public override void show()
	{
        base.show();

        GetComponent<BoxCollider>().enabled=true;

        StartCoroutine(fade(1f));
	}

	public override void hide()
	{
        base.hide();

        GetComponent<BoxCollider>().enabled=false;
	}

    IEnumerator fade(float secondsToWait = 1f)
    {
        yield return new WaitForSeconds(1f);

        TweenAlpha tween= GetComponent<TweenAlpha>();
     
        tween.enabled=true;
        tween.onFinished.Add(new EventDelegate(this, "WhenFinish"));
        tween.ResetToBeginning();
        tween.Play(true);        
    }

    public void WhenFinish()
    {
        if( OnFinish != null ) OnFinish();
    }

    public delegate bool boolDelegate ();
}
