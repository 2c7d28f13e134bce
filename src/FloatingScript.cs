/*
 * Bobs an object above a base height along a rectified sine wave. With IsSetupStartY set in the
 * inspector, Start captures the base and starts moving at once. Otherwise nothing moves until
 * SetupStartY sets the base, picks a random phase and starts motion after a delay. Update adds
 * |AmplitudeY·sin(SpeedY·step)| to startY, so the object never dips below the base.
 */
using UnityEngine;
using System.Collections;

public class FloatingScript : MonoBehaviour {
	[Header("Amplitude and Speed for floating")]
	public float AmplitudeY = 0.5f;
	public float SpeedY = 1.5f;

	private float seconsToWaitStart;
	private bool moveObj;
	private float step = 0f;
	private float startY;
	public bool IsSetupStartY;

	void Awake(){
		if (IsSetupStartY == false) {
			startY = transform.position.y;
		}
	}

	void Start(){
		if (IsSetupStartY) {
			startY = transform.position.y;
			moveObj = true;
		}
	}

	IEnumerator changeStart(){
		yield return new WaitForSeconds(seconsToWaitStart);
		moveObj = true;
	}

	public void SetupStartY(float _startY, float secondsToStart = 0f){
		startY = _startY;
		IsSetupStartY = true;
		transform.position = new Vector3 (transform.position.x, startY, transform.position.z);
		seconsToWaitStart = secondsToStart;
		step = Random.Range (0f, 100f);
		StartCoroutine ("changeStart");

	}

	void Update(){
		if (moveObj) {
			step += Time.deltaTime;
			float amplitude = Mathf.Abs (AmplitudeY * Mathf.Sin (SpeedY * step));
			transform.position = new Vector3 (transform.position.x, startY + amplitude, transform.position.z);
		}
	}
}
