/*
 * Localised text pop-up shown during the explanatory videos. It remembers which video opened it,
 * and its continue action resumes that video's trigger, then hides the pop-up.
 */
using UnityEngine;

public class videoTextGUI : Gui 
{
	public UILabel label;
	public GameObject text;
	public GameObject button;
	public UILabel nextLabel;
	public UILabel replayLabel;
	
	public TriggerVideoAnims.VideosEnum videoID;
	protected override void Awake()
	{
		base.Awake();
		// Stretches the pop-up over the NGUI root with zero offsets.
		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), 0, 0, 0, 0);
	}
	
	public void setVideoID(TriggerVideoAnims.VideosEnum vid)
	{
		videoID = vid;
	}
	
	//PopUp with cool info
	public void showTextWindow(string textID)
	{
		nextLabel.text = Language.Get("nextButton", "SolarySystemGeneral");
		replayLabel.text = Language.Get("replayText", "SolarySystemGeneral");
		//The End case
		if(textID == "END")
		{
			label.text = Language.Get(textID, "Moon_Menu");
			button.SetActive(true);
			this.gameObject.GetComponent<UIPanel>().alpha = 1.0f;
		}
		else
		{
			label.text = Language.Get(textID, "Moon_Menu");
			text.SetActive(true);
			this.gameObject.GetComponent<UIPanel>().alpha = 1.0f;
		}
	}
	
	public void showStart()
	{
		text.SetActive(true);
	}
	
	/**
	 * We press the Continue button on the video GUI so we reenable the video
	 * on the corresponding trigger
	 */
	public void continueVideo()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0f, false, 1f);
		if(videoID == TriggerVideoAnims.VideosEnum.TIDES)
		{
			GameObject.Find("TMYK_Tides").GetComponent<TriggerVideoAnims>().continueAnimatorVideo();
			hide();
		}
		else if(videoID == TriggerVideoAnims.VideosEnum.ECLIPSES)
		{
			GameObject.Find("TMYK_Eclipses").GetComponent<TriggerVideoAnims>().continueAnimatorVideo();
			hide();
		}
		else if(videoID == TriggerVideoAnims.VideosEnum.PHASES)
		{
			GameObject.Find("TMYK_moon_phases").GetComponent<TriggerVideoAnims>().continueAnimatorVideo();
			hide();
		}
	}
}
