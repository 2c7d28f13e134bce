/*
 * Spins, drag-rotates, resets and zooms a child object named planet as a per-frame state machine
 * driven by RotationType. Each Update lets base.Update set the touch flags and then handles zoom.
 * Only when no zoom happened that frame does it run rotate, which performs the current state's
 * step and then picks the next state from the flags. A touch switches to Y-only or free XY
 * rotation. A release switches to a reset toward OrigRotation, to automatic spin, or to nothing.
 * Zoom changes the interaction camera's orthographic size within MinZoom and MaxZoom, from the
 * scroll wheel on PC or a two-finger pinch on tablets.
 */
using UnityEngine;

/// <summary>
/// Celestial object interaction.
/// </summary>
public class CelestInteraction : BaseInteraction{

	/// <summary>
	/// Direction for the rotation.
	/// </summary>
	public enum rotationDirection{
		LEFT,
		RIGHT
	}
	
	/// <summary>
	/// The types of rotation for the object.
	/// </summary>
	public enum rotation_type{
		NONE,
		ROTATE_Y,
		AUTOMATIC_ROTATE_Y,
		ROTATE_XY,
		RESET_ROTATION
	}
	
	/// <summary>
	/// Rotation action.
	/// </summary>
	public delegate void delegateOnEndResetRotation();
	
	public rotationDirection AutomaticRotationYDirection;
	public rotation_type RotationType;
	public delegateOnEndResetRotation OnEndRotationReset;
	
	private bool _blockInteractionRotate = false;
	private bool _blockAutomaticRotate = false;
	private bool isFreeRotate = false;
	private GameObject rotateObject;
	/// <summary>
	/// Per-frame angle for automatic spin, applied once per frame without Time.deltaTime;
	/// invrotateSpeed is the same value for the other direction.
	/// </summary>
	private float rotateSpeed = 0.002f;
	private float invrotateSpeed = -0.002f;
	private float rotateTouchSpeed = 0.01f;
	private float rotateFreeTouchSpeed = 0.5f;
	/// <summary>
	/// Degrees per second passed to Quaternion.RotateTowards in resetRotation.
	/// </summary>
	private float resetRotationSpeed = 200;
	private Quaternion origRotation;
	private float currentRotationY;
	
	public bool BlockInteractionRotate{
		get{return _blockInteractionRotate;}set{_blockInteractionRotate = value;}
	}
	
	public bool BlockAutomaticRotate{
		get{return _blockAutomaticRotate;} set{_blockAutomaticRotate = value;}
	}
	
	public bool IsFreeRotate{
		get{return isFreeRotate;}set{isFreeRotate = value;}
	}
	
	public bool AllowResetRotation;
	
	public GameObject RotateObject{
		get{ return rotateObject;}set{ rotateObject = value;}
	}

	public Quaternion OrigRotation{
		get{ return origRotation;}set{ origRotation = value;}
	}

	public float CurrentRotationY{
		get{ return currentRotationY;}set{ currentRotationY = value;}
	}

	/// <summary>
	/// _deltaPinch mirrors the camera's orthographic size and is the value clamped between MinZoom
	/// and MaxZoom. isZoom marks a frame with zoom input, so rotation is skipped.
	/// </summary>
	private float _deltaPinch;
	private bool isZoom = false;
	public float MaxZoom = 15.0f;
	public float MinZoom = 4.0f;
	private bool blockZoom = false;

	public bool BlockZoom{
		get{return blockZoom;}set{blockZoom = value;}
	}

	/// <summary>
	/// Override Init.
	/// Set default values
	/// </summary>
	public override void Init(){
		// Init starts in automatic spin and copies the camera's current size, so the first zoom
		// step begins from it.
		base.Init();
		RotationType = rotation_type.AUTOMATIC_ROTATE_Y;
		_blockInteractionRotate = false;
		if(CameraInteraction != null){
			_deltaPinch = CameraInteraction.orthographicSize;
		}
		isZoom = false;
	}

	public override void Finish(){
		base.Finish();
		RotationType = rotation_type.NONE;
	}

	protected override void Start () {
		base.Start ();
		// Requires a child named planet. Its tag becomes tagObject, so only presses on objects
		// with that tag start a rotation.
		rotateObject = transform.FindChild("planet").gameObject;
		this.tagObject = rotateObject.tag;
	}
	
	/// <summary>
	/// Chages the type of the rotation.
	/// </summary>
	/// <param name="tRotation">T rotation.</param>
	public void ChangeRotationType(rotation_type tRotation){
		RotationType = tRotation;
		// Clearing both flags stops rotate from overriding the requested type with a touch or
		// release transition left from earlier frames.
		isTouchingObject = false;
		isEndTouchingObject = false;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	protected override void Update () {
		base.Update ();
		if(!BlockInteraction)
		{
			// First check the zoom
			if(!blockZoom){
				cameraZoom();
			}
			else {
				isZoom = false;
			}

			// A frame with zoom input does no rotation, so a pinch does not also turn the planet.
			if(!isZoom){
				rotate ();
			}
		}
		else{
			isZoom = false;
		}
	}
	// The main function for Rotation.
	private void rotate(){
		switch(RotationType){
		case rotation_type.AUTOMATIC_ROTATE_Y:{
			if (!_blockAutomaticRotate){
				// Clearing the release flag here keeps the release transition below from firing
				// again every frame.
				isEndTouchingObject = false;
				automaticYRotate ();
			}
			break;
		}
		case rotation_type.ROTATE_Y:{
			if(!_blockInteractionRotate)
				rotateYState ();
			break;
		}
		case rotation_type.ROTATE_XY:{
			if(!_blockInteractionRotate)
				rotateXYState ();
			break;
		}
		case rotation_type.RESET_ROTATION:{
			isEndTouchingObject = false;
			resetRotation ();
			break;
		}
		default:{
			break;
		}
		}
		
		// The touching flag stays true while the press is held, so every frame reselects the drag
		// state unless drag rotation is blocked.
		if(isTouchingObject){
			if(!_blockInteractionRotate){
				if(isFreeRotate){
					RotationType = rotation_type.ROTATE_XY;
				}
				else{
					RotationType = rotation_type.ROTATE_Y;
				}
			}
		}
		
		// On release, free rotation returns through RESET_ROTATION when allowed, otherwise to
		// spinning. Y-only rotation goes back to spinning, or to NONE if spinning is blocked.
		if(isEndTouchingObject){
			if(isFreeRotate){
				if(AllowResetRotation){
					RotationType = rotation_type.RESET_ROTATION;
				}
				else{
					RotationType = rotation_type.AUTOMATIC_ROTATE_Y;
				}
			}
			else{
				if (!_blockAutomaticRotate){
					RotationType = rotation_type.AUTOMATIC_ROTATE_Y;
				}else{
					RotationType = rotation_type.NONE;
				}
			}
		}
	}

	/// <summary>
	/// State with rotate only in Y axis.
	/// </summary>
	private void rotateYState(){
		if(rotateObject){
			// Horizontal movement since the last frame sets the angle. A 50-pixel move right gives
			// -50 * 0.01 = -0.5 around the planet's own up axis.
			rotateObject.transform.RotateAround(rotateObject.transform.up,-(Input.mousePosition.x - previousTouchPosition.x) * rotateTouchSpeed);
			previousTouchPosition = Input.mousePosition;
			// Consumes the press latch set in BaseInteraction, so rotateXYState won't treat a
			// later frame as a new press.
			firstClick = false;
			currentRotationY = rotateObject.transform.localRotation.eulerAngles.y;
		}
	}

	/// <summary>
	/// Automatics rotate in Y.
	/// </summary>
	private void automaticYRotate(){
		if(rotateObject){
			if(AutomaticRotationYDirection == rotationDirection.LEFT){
				rotateObject.transform.RotateAround(rotateObject.transform.up, rotateSpeed);
			}
			else{
				rotateObject.transform.RotateAround(rotateObject.transform.up, invrotateSpeed);
			}
		}
	}

	/// <summary>
	/// State with rotate in X and Y axis.
	/// </summary>
	private void rotateXYState(){
		if(rotateObject && CameraInteraction){
			// On the first frame of a press on a tablet, the start point may move to the current
			// first touch. This happens when that touch has a different finger id from the one
			// recorded at press time, so the first delta doesn't jump.
			if(firstClick){
				firstClick = false;
				#region COMPATIBILITY TABLET
				if(Platform.Tablet())
				{
					if(Input.touchCount > 0){
						if(idTouch != Input.touches[0].fingerId){
							previousTouchPosition = ((Vector3)Input.touches[0].position);
						}
					}
					else{
						previousTouchPosition = Input.mousePosition;
					}
				}
				#endregion
			}

			if(!firstClick){
			// Camera right and up are converted into the planet's local space, so a drag turns the
			// planet relative to the screen whatever its current orientation.
			Vector3 axisX = rotateObject.transform.InverseTransformDirection(CameraInteraction.transform.TransformDirection(Vector3.right)).normalized;
			Vector3 axisY = rotateObject.transform.InverseTransformDirection(CameraInteraction.transform.TransformDirection(Vector3.up)).normalized;
			
			// Dragging 10 pixels right and 4 up gives angleX = -5 degrees around the camera's up
			// axis and angleY = 2 degrees around its right axis.
			float angleX =-(Input.mousePosition.x - previousTouchPosition.x) * rotateFreeTouchSpeed;
			float angleY =(Input.mousePosition.y - previousTouchPosition.y) * rotateFreeTouchSpeed;
			
			rotateObject.transform.Rotate(axisX,angleY);
			rotateObject.transform.Rotate(axisY,angleX);
			
			previousTouchPosition = Input.mousePosition;
			}
		}
	}

	/// <summary>
	/// Rotate to initial state.
	/// </summary>
	private void resetRotation(){
		if(rotateObject){
			isEndTouchingObject = false;
			Quaternion actualRotation = rotateObject.transform.localRotation;
			rotateObject.transform.localRotation = Quaternion.RotateTowards(actualRotation, origRotation, Time.deltaTime * resetRotationSpeed);
			// The squared Euler difference is taken from the rotation before this frame's step. At
			// 0.04 or less, for example 0.2 degrees off on one axis, the planet snaps to
			// OrigRotation, automatic spin resumes and OnEndRotationReset fires.
			float diff = Vector3.SqrMagnitude(actualRotation.eulerAngles - origRotation.eulerAngles);
			float absDiff = Mathf.Abs(diff);
			if(absDiff <= 0.04){
				rotateObject.transform.localRotation = origRotation;
				RotationType = rotation_type.AUTOMATIC_ROTATE_Y;
				if(OnEndRotationReset != null)
					OnEndRotationReset();
			}
		}
	}

	/// <summary>
	/// Zoom process.
	/// </summary>
	private void cameraZoom(){
		// On a platform that is neither, zoom never runs and isZoom keeps its last value.
		if(Platform.PC()){
			zoomPC ();
		}
		else if(Platform.Tablet()){
			zoomTablet();
		}
	}

	private void zoomPC(){
		float scroll = Input.GetAxis ("Mouse ScrollWheel");
		if (scroll != 0.0f) {
						float speedZoom = 3.0f;
						// Scrolling down enlarges the orthographic size by 3, which zooms out, and
						// scrolling up shrinks it. With size 13 and MaxZoom 15, one step down
						// gives 16, which is clamped to 15.
						if (scroll < 0) {
								if (_deltaPinch + speedZoom <= MaxZoom) {
										_deltaPinch += speedZoom;
								}
								else{
									_deltaPinch = MaxZoom;
								}
						} else if (scroll > 0) {
								if (_deltaPinch - speedZoom >= MinZoom) {
										_deltaPinch -= speedZoom;
								}
								else{
									_deltaPinch = MinZoom;
								}
						}
						this.CameraInteraction.orthographicSize = _deltaPinch;
						isZoom = true;
				} else if (scroll == 0.0f) {
						isZoom = false;
				}
	}

	private void zoomTablet(){
		if (Input.touchCount == 2) {	
			isZoom = true;
			Touch touchOne = Input.GetTouch(0);
			Touch touchTwo = Input.GetTouch(1);

			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;		
			Vector2 touchTwoPrevPos = touchTwo.position - touchTwo.deltaPosition;

			// The finger distance a frame ago minus the distance now is positive when the fingers
			// pinch together.
			float prevTouchDeltaMag = (touchOnePrevPos - touchTwoPrevPos).magnitude;
			float touchDeltaMag = (touchOne.position - touchTwo.position).magnitude;

			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			// Changes within 0.1 pixels are ignored. Past that, each frame moves the size by a
			// fixed 0.25 regardless of how far the fingers moved, so pinching in zooms out and
			// spreading zooms in.
			if (deltaMagnitudeDiff > 0.1f || deltaMagnitudeDiff < -0.1f) {
				float speedZoom = 0.25f;
				if (deltaMagnitudeDiff < 0.0f) {
					if (_deltaPinch - speedZoom >= MinZoom) {
						_deltaPinch -= speedZoom;
					} else {
						_deltaPinch = MinZoom;
					}
				} else if (deltaMagnitudeDiff > 0.0f) {
					if (_deltaPinch + speedZoom <= MaxZoom) {
						_deltaPinch += speedZoom;
					} else {
						_deltaPinch = MaxZoom;
					}
				}

				this.CameraInteraction.orthographicSize = _deltaPinch;
			}
		}
		else{
			#region COMPATIBILITY TABLET
			// When fewer than two fingers remain, the drag start may move to the current first
			// touch. This happens when that touch has a different finger id from the one recorded
			// at press time, so rotation doesn't jump on the next frame.
			if(Platform.Tablet())
			{
				if(Input.touchCount > 0){
					if(idTouch != Input.touches[0].fingerId){
						previousTouchPosition = ((Vector3)Input.touches[0].position);
					}
				}
				else{
					previousTouchPosition = Input.mousePosition;
				}
			}
			#endregion
			isZoom = false;
		}
	}

}
