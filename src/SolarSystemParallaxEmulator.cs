using UnityEngine;
using System.Collections;

/*
 * SolarSystemParallaxEmulator script works in two parts:
 Firts part The script defines a threshold value after whom the system should block the jump check for certain time
   Listens to changes among x,y,z axes of accelerometer
   Since we want a smooth-changes, if there is a jump in any accelerometer axis then the system block listener for certain milliseconds.
Second part The script updates the object position based on the device position using the accelerometer value of axis.
 */
public class SolarSystemParallaxEmulator : MonoBehaviour {
	
	//Accelerometer
	private const float _threshold = 1.5f;
	private bool _isBlocked;
	private Vector3 _accelerometerPrevValues;

	//Translation
	public float sensitivity = 1.0F;
	public float smoothSpeed = 0.5F;
	private Vector3 _targetPos = Vector3.zero;
	private Vector3 _originalPos = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		
		_accelerometerPrevValues = new Vector3 ();
		
		_originalPos = transform.position;
	}

	// Update is called once per frame
	void Update () {
		if (Platform.Tablet ()) {
			//Accelerometer
			Vector3 accValues = new Vector3(Input.acceleration.x,Input.acceleration.y,Input.acceleration.z);
			if(!_isBlocked)
			{
				float xJump = System.Math.Abs(accValues.x - _accelerometerPrevValues.x);
				float yJump = System.Math.Abs(accValues.y - _accelerometerPrevValues.y);
				float zJump = System.Math.Abs(accValues.z - _accelerometerPrevValues.z);
				if(xJump > _threshold || yJump > _threshold || zJump > _threshold){
					_isBlocked = true;
					StartCoroutine(CounterBlockFeedback());
				}
			}
			
			
			//Translation
			
			_targetPos = new Vector3(_originalPos.x + (accValues.x * sensitivity), _originalPos.y + (accValues.y * sensitivity), _originalPos.z + (accValues.z * sensitivity));
			
			transform.position = (Vector3.Lerp(_originalPos, _targetPos, smoothSpeed));
			
			_accelerometerPrevValues = accValues;
		}
	}

	private IEnumerator CounterBlockFeedback() {
		yield return new WaitForSeconds (0.5f);
		_isBlocked = false;
		yield break;
	}
}
