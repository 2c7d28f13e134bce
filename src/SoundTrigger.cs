using UnityEngine;
using System.Collections.Generic;

public class SoundTrigger : MonoBehaviour {

	
	public List<AudioClip> clips = new List<AudioClip>();
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void playSound(){
		int i = Random.Range (0, clips.Count);
		SoundManagerActivity.instance.PlaySound (clips[i], 0, false,1.0f);

	}
}
