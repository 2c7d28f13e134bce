/*
 * Shows an achievement banner that slides and fades in, then hides itself. Awake caches the
 * panel's position and alpha tweens. show starts a coroutine that restarts both tweens and calls
 * hide after a fixed delay. setInfoAchivement only writes the label, so call it before show.
 */
using UnityEngine;
using System.Collections;

public class AchivementGUI : Gui {

	public GameObject achievement_panel;
	TweenPosition tweenPositionPanel;
	TweenAlpha tweenAlpahPanel;

	public UISprite RobotSprite;
    public UILabel achivement_label;

	protected override void Awake () {
		base.Awake ();
        tweenPositionPanel = achievement_panel.GetComponent<TweenPosition>();
        tweenAlpahPanel = achievement_panel.GetComponent<TweenAlpha>();
	}

	public override void show(){
		base.show ();
		StartCoroutine (AchivementUnloked ());
	}

	public override void hide(){
		base.hide ();
	}

	public IEnumerator AchivementUnloked(){
        // Setting value to from before ResetToBeginning snaps the panel back to its start pose, so
        // a repeated show replays from the beginning.
        tweenPositionPanel.value = tweenPositionPanel.from;
        tweenPositionPanel.ResetToBeginning();
        tweenAlpahPanel.value = tweenAlpahPanel.from;
        tweenAlpahPanel.ResetToBeginning();
        tweenPositionPanel.PlayForward();
        tweenAlpahPanel.PlayForward();
        yield return new WaitForSeconds(4.5f);
		hide ();
	}
		
	public void setInfoAchivement(string descrip){
        achivement_label.text = descrip;
    }

    public void showRoom()
    {
		AchivementsActivity.instance.init();
    }
}
