/*
 * Animates an achievements robot: while idle it swings back and forth around Y, StartMove carries
 * it from its origin to a point in front of the camera, and ReturnToOriginPoint brings it back.
 * Update drives both motions each frame; starting a move stops the idle swing, and arriving back
 * at the origin turns it on again when a listener is set. Listeners on OnReachTargetRobot are told
 * on each arrival whether the trip was the return leg. Init sets the four insignia displays from
 * AchieveManager and resets the robot to its origin pose.
 */
using UnityEngine;

public class AchievementRobot : MonoBehaviour 
{
	/// <summary>
	/// Receives true when the robot has just arrived back at the origin, false when it reached the
	/// camera point.
	/// </summary>
	public delegate void OnReachTarget(bool isGotoOrigin);
	
	[Header("Object Robot")]
	public GameObject Robot;
	
	[Header("Move To Camera")]
	
	public Transform CameraTargetPoint;
	public float SpeedMovementToCamera = 5.0f;
	
	[Header("Move To Origin")]

	public Transform OriginalPoint;
	public float SpeedMovementToOrigin = 5.0f;

	public Transform AchieveEarthGold	;
	public Transform AchieveEarthSilver	;
	public Transform AchieveMoonGold	;
	public Transform AchieveMoonSilver	;

	private bool _isMoving = false;
	private Vector3 initPoint;
	
	private Transform targetPoint;
	
	/// <summary>
	/// Straight-line length of the current trip, taken at its start and compared with the distance
	/// travelled to detect arrival.
	/// </summary>
	private float totalDistance;
	private float speedMovemeent;
	private bool isGotoOrigin;
	private BoxCollider colliderRobot;
	private Vector3 _currentEuler = Vector3.zero;
	/// <summary>
	/// Signed swing rate in degrees per second; its sign flips at the 12 and 70 degree limits.
	/// </summary>
	private float _speed = 20f;
	private bool _isRotateY = true;
	public OnReachTarget OnReachTargetRobot;
	
	void Awake()
	{
		colliderRobot = GetComponent<BoxCollider>();
	}

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_isMoving) moving();

		if(_isRotateY) rotateY();
	}

	/// <summary>
	/// Expects children named "null" and "achieve" under parent; a blocked insignia shows the first
	/// and hides the second, an unlocked one the reverse.
	/// </summary>
	private void switchInsigniaAchieve(Transform parent, bool isBlock)
	{
		var achieveNull = parent.FindChildByName("null").gameObject;
		var achieveIcon = parent.FindChildByName("achieve").gameObject;

		if(isBlock)
		{
			achieveNull.SetActive(true);
			achieveIcon.SetActive(false);
		}
		else
		{
			achieveNull.SetActive(false);
			achieveIcon.SetActive(true);
		}
	}

	public void Init()
	{
		Reset();

		switchInsigniaAchieve(AchieveEarthGold, AchieveManager.GetIsBlockInsignia(AchieveManager.TypeAchieveInsignia.Achieve_Earth_Gold));
		switchInsigniaAchieve(AchieveEarthSilver, AchieveManager.GetIsBlockInsignia(AchieveManager.TypeAchieveInsignia.Achieve_Earth_Silver));
		switchInsigniaAchieve(AchieveMoonGold, AchieveManager.GetIsBlockInsignia(AchieveManager.TypeAchieveInsignia.Achieve_Moon_Gold));
		switchInsigniaAchieve(AchieveMoonSilver, AchieveManager.GetIsBlockInsignia(AchieveManager.TypeAchieveInsignia.Achieve_Moon_Silver));
        // 2.3 lies below the 12 degree floor of rotateY, so on the next frame the swing sets the
        // rate positive and clamps the angle up to 12.
        _currentEuler = new Vector3(0, 2.3f  , 0);
        gameObject.transform.rotation = Quaternion.Euler(_currentEuler);
        _isRotateY = true;
	}

    void rotateY()
    {
        float delta = _speed * Time.deltaTime;
        float eulerY = _currentEuler.y + delta;
        // Example: at 69.8 with rate 20 and a 0.02 s frame, eulerY becomes 70.2, the rate turns to
        // -20 and the clamp holds the angle at 70, so the next frame heads back toward 12.
        if (eulerY > 70)
        {
            _speed = -20;
        }
        else if (eulerY < 12)
        {
            _speed = +20;
        }

        _currentEuler.y = Mathf.Clamp(eulerY, 12f, 70f);
        gameObject.transform.rotation = Quaternion.Euler(_currentEuler);
    }
	
	void moving()
	{
        // Clearing this stops the idle swing for the whole trip; Update calls moving before
        // rotateY, so the swing does not run in the same frame.
        _isRotateY = false;
		transform.forward = Vector3.Slerp(transform.forward, targetPoint.forward, 10 * Time.deltaTime);
		Vector3 dest = Vector3.MoveTowards(transform.position, targetPoint.position, speedMovemeent * Time.deltaTime);
		
		transform.position = dest;
		
		float currentDistance = Vector3.Distance(transform.position, initPoint);
		float dif = Mathf.Abs(currentDistance - totalDistance);
		
		// Arrival is judged by distance from the start rather than to the target, within 0.2 units
		// or past it, and the position and facing then snap exactly to the target.
		if( dif <= 0.2f || currentDistance >= totalDistance)
		{
			// Aseguramos el destino
			transform.position = targetPoint.position;
			transform.forward = targetPoint.forward;
			_isMoving = false;
			
			
			// The collider re-enable, swing restart and animation stop below run only when a
			// listener is set.
			if(OnReachTargetRobot != null)
			{
				OnReachTargetRobot(isGotoOrigin);

				if(isGotoOrigin)
				{
                    colliderRobot.enabled = true;
                    _isRotateY = true;
				}
				else
				{
					Robot.GetComponent<Animation>().Stop();
					Robot.GetComponent<Animation>().Rewind();
				}
			}
		}
	}
	
	public void Reset()
	{
        _isMoving = false;
        isGotoOrigin = false;
		
		transform.position =  OriginalPoint.position;
		transform.rotation =  OriginalPoint.rotation;
		
		colliderRobot.enabled = true;
		
		Robot.GetComponent<Animation>().Rewind();
		Robot.GetComponent<Animation>().Play();
	}
	
	
	/// <summary>
	/// Always starts from the origin pose, whatever the current position; the collider stays off
	/// until a return trip ends.
	/// </summary>
	public void StartMove()
	{
		transform.position =  OriginalPoint.position;
		transform.rotation =  OriginalPoint.rotation;
		
		initPoint = transform.position;
		
		targetPoint = CameraTargetPoint;
		speedMovemeent = SpeedMovementToCamera;
		
		totalDistance = Vector3.Distance(initPoint, targetPoint.position);
		isGotoOrigin = false;
		
		_isMoving = true;
		
		colliderRobot.enabled = false;
	}
	
	/// <summary>
	/// Starts from wherever the robot is now, so it can be called mid-trip; the collider state is
	/// left unchanged.
	/// </summary>
	public void ReturnToOriginPoint()
	{
		
		Robot.GetComponent<Animation>().Rewind();
		Robot.GetComponent<Animation>().Play();
		
		initPoint = transform.position;
		
		targetPoint = OriginalPoint;
		speedMovemeent = SpeedMovementToOrigin;
		
		totalDistance = Vector3.Distance(initPoint, targetPoint.position);
		isGotoOrigin = true;
		
		_isMoving = true;
	}
}
