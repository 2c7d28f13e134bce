/*
 * Orbits and dollies a camera around ReferenceObject. Each Update first tries a zoom, using the
 * scroll wheel on PC or a two-finger pinch on tablet, and a left-button drag orbits the camera
 * only on frames with no zoom. A zoom moves the camera along its forward axis, and it is kept only
 * if the new distance to ReferenceObject stays strictly between MinZoom and MaxZoom. isZoom and
 * isRotated are shared by the zoom and orbit paths, and both are cleared whenever BlockInteraction
 * is set. Start aims the camera at ReferenceObject so the orbit centre begins in view.
 */
using UnityEngine;

public class PichZoomInteraction : BaseInteraction {

    /// <summary>
    /// True on frames where a zoom input was seen; it stops the orbit for that frame.
    /// </summary>
    private bool isZoom;
	public GameObject ReferenceObject;

    private Vector3 _lastPositionCamera;
    /// <summary>
    /// Set by a left-button press and cleared on release; while true, the camera orbits every
    /// frame.
    /// </summary>
    private bool isRotated;

	public float MaxZoom = 300;
	public float MinZoom = 15;

    /// <summary>
    /// Clears both gesture flags and unblocks interaction, so a new session carries no drag or zoom
    /// over.
    /// </summary>
    public override void Init()
    {
        base.Init();
        isRotated = false;
        BlockInteraction = false;
        isZoom = false;
    }

    public override void Finish()
    {
        base.Finish();
        isRotated = false;
    }

	protected override void Start () {
        base.Start();
		
		if(CameraInteraction != null) {
			CameraInteraction.transform.LookAt(ReferenceObject.transform.position);
		}

	}

	protected override void Update () {
        base.Update();
        if (!BlockInteraction)
        {
            cameraZoom();

            // Zoom and orbit never both run in one frame, so a scroll or pinch frame does not also
            // rotate the camera.
            if (!isZoom)
            {
                orbitRotate();
            }
            else
            {
                isRotated = false;
            }
        }
        else
        {
            isRotated = false;
            isZoom = false;
        }
		
	}

	protected override void LateUpdate() {
		
		base.LateUpdate();

	}

    #region ORBIT

    /// <summary>
    /// The drag is tracked by the button-down/up flag rather than by button held, so rotation
    /// continues every frame between press and release.
    /// </summary>
    void orbitRotate () {
        if (Input.GetMouseButtonDown(0))
        {
            isRotated = true;
        }
	
	    if(isRotated) {

            float speedMovement = 2; // 4 tablets
            if (Platform.Tablet())
            {
                speedMovement = 4;
            }

			// Converts the pixel offset from the inherited previousTouchPosition to viewport
			// units; for a full-screen camera, a move of a tenth of the screen width gives x =
			// 0.1, which yaws 0.2 degrees on PC and 0.4 on tablet.
			Vector3 position = CameraInteraction.ScreenToViewportPoint(Input.mousePosition - previousTouchPosition);

			float rotatePosition_X = -position.y * speedMovement;

			// Vertical movement pitches the camera about its own right axis, and the angle is
			// negated so that dragging up tilts the view the other way.
			CameraInteraction.transform.RotateAround(ReferenceObject.transform.position,CameraInteraction.transform.right,rotatePosition_X);
			// Horizontal movement yaws the camera about world up through ReferenceObject, so the
			// camera's height above the pivot plane changes only with pitch.
			CameraInteraction.transform.RotateAround(ReferenceObject.transform.position,Vector3.up,position.x * speedMovement);
		}
		
		if(Input.GetMouseButtonUp(0))
        {
            isRotated = false;
        }

    }
    #endregion

    #region ZOOM

    void cameraZoom () {
        if (Platform.PC())
        {
            zoomPC();
        }
        else if (Platform.Tablet())
        {
            zoomTablet();
        }
    }

    /// <summary>
    /// Only the sign of the scroll is used: any upward scroll asks for 500 units per second
    /// forward, and any downward scroll asks for 500 backward.
    /// </summary>
    void zoomPC () {
        float pinchDirection;

        float mouseMovement = Input.GetAxis("Mouse ScrollWheel");

        if (mouseMovement != 0)
        {

            pinchDirection = 0;

            if (mouseMovement > 0)
            {
                pinchDirection = 500;
            }
            else if (mouseMovement < 0)
            {
                pinchDirection = -500;
            }

            isZoom = true;

            zoom(pinchDirection);
        }
        else
        {
            isZoom = false;
        }
    }

    void zoomTablet () {
        // enforce exactly 2 touches so pan/pinch/rotate doesn't interfere
        if (Input.touchCount == 2)
        {
            // isZoom is set for every two-touch frame, even below the pinch threshold, so two
            // fingers always stop the orbit.
            isZoom = true;

            var touchZero = Input.GetTouch(0);
            var touchOne = Input.GetTouch(1);
            // these two lines give us the current and last position of the two touches
            var touchZeroLastPos = touchZero.position - touchZero.deltaPosition;
            var touchOneLastPos = touchOne.position - touchOne.deltaPosition;

            // Distance between two touch since last frame
            float distTouch = (touchZeroLastPos - touchOneLastPos).magnitude;
            // Distance between two touch
            float distTouches = (touchZero.position - touchOne.position).magnitude;

            // If there's a significant difference in magnitude, take action
            float deltaMagnitudeDiff = distTouch - distTouches;

            // Ignores changes in finger distance of 0.1 pixel or less.
            if (deltaMagnitudeDiff > 0.1f || deltaMagnitudeDiff < -0.1f)
            {
                float speedPinch = 130;

                float pinchDirection = 0;

                // Fingers spreading make the current distance larger, so the difference is
                // negative and the camera moves forward (closer) at 130 units per second.
                if (deltaMagnitudeDiff < 0)
                {
                    pinchDirection = speedPinch;
                }
                else if (deltaMagnitudeDiff > 0)
                {
                    pinchDirection = -speedPinch;
                }

                zoom(pinchDirection);
            }

        }
        else
        {
            isZoom = false;
        }
    }

    private void zoom(float speedPinch)
    {
		if (ReferenceObject != null) {
            // The step is scaled by deltaTime; for example, 500 at 60 fps moves about 8.3 units
            // along forward.
            Vector3 futureCameraPosition = CameraInteraction.transform.position + CameraInteraction.transform.forward * speedPinch * Time.deltaTime;
			float distanceBetweenCameraAndObject = Vector3.Distance(futureCameraPosition, ReferenceObject.transform.position);
            // A step that would leave the open range is dropped, not shortened. Starting 20 units
            // away with MinZoom 15, a forward step of 8.3 would give 11.7, so the camera stays
            // where it is.
            if (distanceBetweenCameraAndObject > MinZoom && distanceBetweenCameraAndObject < MaxZoom)
            {
				CameraInteraction.transform.position = futureCameraPosition;
                _lastPositionCamera = futureCameraPosition;
            }
		}

    }
    #endregion



}
