/*
 * Plays one of five clips from animations on this object's Animation component; play1 to play5
 * pick entries 0 to 4, so the list needs at least five clips.
 */
using UnityEngine;
using System.Collections.Generic;

public class TidesAnimController : MonoBehaviour {

	Animation myAnimation;
	public List<AnimationClip> animations = new List<AnimationClip>();

	// Use this for initialization
	void Start () {
		// Start must run before any play call, since they all use myAnimation.
		myAnimation = gameObject.GetComponent<Animation>();
		if(myAnimation == null) {
			Debug.LogError("Necesita un componente del tirpo Animation");
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void play1(){
		myAnimation.clip=animations[0];
		myAnimation.Play();
	}

	public void play2(){
		myAnimation.clip=animations[1];
		myAnimation.Play();
	}

	public void play3(){
		myAnimation.clip=animations[2];
		myAnimation.Play();
	}

	public void play4(){
		myAnimation.clip=animations[3];
		myAnimation.Play();
	}

	public void play5(){
		myAnimation.clip=animations[4];
		myAnimation.Play();
	}
}
