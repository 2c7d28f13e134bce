/*
 * Drives one marker's video: on start or enable it tells the shared "VideosGUI" text window which
 * video is active. Its public methods forward play, pause, rewind, restart and resume to the
 * AnimatedObject's ObjectAnimController. A text pause freezes this object's Animator at speed 0
 * until it is set back to 1.
 */
using UnityEngine;

public class TriggerVideoAnims : MonoBehaviour {

	public GameObject AnimatedObject;
    [HideInInspector]
    public GameObject textWindow;
    public enum VideosEnum { ECLIPSES, TIDES, PHASES};
    public VideosEnum Video;
	// Use this for initialization
	void Start () {
        
        textWindow = GameObject.Find("VideosGUI");
        textWindow.GetComponent<videoTextGUI>().setVideoID(Video);
	}

    void OnEnable()
    {
        // OnEnable runs before Start, so the window is also looked up here; OnDisable needs it to
        // hide the text.
        if (textWindow == null)
        {
            textWindow = GameObject.Find("VideosGUI");
        }
        textWindow.GetComponent<videoTextGUI>().setVideoID(Video);
    }

    void OnDisable()
    {
        textWindow.GetComponent<videoTextGUI>().hide();
    }


    public void enableAnimator(bool b)
    {
        GetComponent<Animator>().enabled = b;
    }

    public void animationFinished()
    {
        AnimatedObject.GetComponent<ObjectAnimController>().rewindToBegining();
   
    }

    public void startAnim()
    {
        AnimatedObject.GetComponent<ObjectAnimController>().play1();
    }

    public void stopAnim()
    {
        AnimatedObject.GetComponent<ObjectAnimController>().pauseAnim();
    }

    public void restartAnim()
    {
        // Speed is reset first so a restart after a text pause does not leave the Animator frozen
        // at 0.
        GetComponent<Animator>().speed = 1f;
        AnimatedObject.GetComponent<ObjectAnimController>().restartAnimation();
    }

    public void resumeAnim()
    {
        AnimatedObject.GetComponent<ObjectAnimController>().resumeAnim();
    }

    /// <summary>
    /// The Animator stays frozen until continueAnimatorVideo or restartAnim sets its speed back to
    /// 1.
    /// </summary>
    public void stopAnimatiorAndText(string textID)
    {
        textWindow.GetComponent<videoTextGUI>().showTextWindow(textID);
        GetComponent<Animator>().speed = 0f;

    }

    public void continueAnimatorVideo()
    {
        GetComponent<Animator>().speed = 1f;
    }
}
