/*
 * Drives the first clip in animations on this object's Animation component: play1 and
 * restartAnimation start it at speed 1, pauseAnim and resumeAnim switch its speed between 0 and 1,
 * and rewindToBegining sets its time to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectAnimController : MonoBehaviour {

	Animation myAnimation;
	public List<AnimationClip> animations = new List<AnimationClip>();
	public int animSpeed=1;

	// Use this for initialization
	void Start () {
		// animSpeed is applied only here; play1 and restartAnimation set the speed back to 1.
		myAnimation = gameObject.GetComponent<Animation>();
		if(myAnimation == null) {
			Debug.LogError("Necesita un componente del tirpo Animation");
		}
		else
			animation [animations[0].name].speed = animSpeed;
	}
	
	// Update is called once per frame
	void Update () {

	}


	public void play1(){
		myAnimation.clip=animations[0];
		animation [animations [0].name].speed = 1;
		myAnimation.Play();
	}


	public void restartAnimation(){
		myAnimation.Stop();
		animation [animations [0].name].speed = 1;
		myAnimation.Play();
	}
	public void pauseAnim(){
		animation [animations [0].name].speed = 0;
	}
	public void resumeAnim(){
		animation [animations [0].name].speed = 1;
	}
	public void rewindToBegining(){
		animation [animations [0].name].time = 0;
	}



}
