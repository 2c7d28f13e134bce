/*
 * Zooms an orthographic camera by setting its orthographicSize from _deltaPinch, a value kept
 * within MinZoom and MaxZoom. Each unblocked Update reads the scroll wheel on PC, stepping by 3,
 * or a two-finger pinch on tablet, stepping by 0.2 per frame. IsZoom reports whether a zoom step
 * was applied that frame. Init seeds _deltaPinch from the camera's current size so the first step
 * continues from it.
 */
using UnityEngine;

public class ZoomInteraction : BaseInteraction {

    public float MaxZoom = 15;
    public float MinZoom = 4;

    /// <summary>
    /// The size to apply next; it stays 0 until Init finds a camera.
    /// </summary>
    private float _deltaPinch;

    /// <summary>
    /// Cleared on frames with no scroll, with a touch count other than two, or with a pinch below
    /// the threshold.
    /// </summary>
    public bool IsZoom;

    public override void Init()
    {
        base.Init();
        BlockInteraction = false;

        if (CameraInteraction != null)
        {
            _deltaPinch = CameraInteraction.orthographicSize;
        }
    }

    public override void Finish()
    {
        base.Finish();

    }

	protected override void Start () {
        base.Start();
		
		
	}

	protected override void Update () {
        base.Update();
        if (!BlockInteraction)
        {
            if (CameraInteraction != null)
            {
                cameraZoom();
            }
        }
        
	}

	protected override void LateUpdate() {
		
		base.LateUpdate();
	}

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

    void zoomPC()
    {
        float zoomStep;

        float mouseMovement = Input.GetAxis("Mouse ScrollWheel");

        if (mouseMovement != 0)
        {

            zoomStep = 3;

            // Scrolling up enlarges the orthographic size, widening the view. For example, 13 + 3
            // = 16 exceeds MaxZoom 15, so the size becomes 15.
            if (mouseMovement > 0)
            {
                if (_deltaPinch + zoomStep <= MaxZoom)
                {
                    _deltaPinch += zoomStep;
                }
                else
                {
                    _deltaPinch = MaxZoom;
                }

            }
            else if (mouseMovement < 0)
            {
                // Scrolling down shrinks the size, but never below MinZoom; for example, 5 − 3 = 2
                // becomes 4.
                if (_deltaPinch - zoomStep >= MinZoom)
                {
                    _deltaPinch -= zoomStep;
                }
                else
                {
                    _deltaPinch = MinZoom;
                }
            }

            zoom(_deltaPinch);

            IsZoom = true;
        }
        else if (mouseMovement == 0)
        {
            IsZoom = false;
        }

    }

    void zoomTablet()
    {
        // enforce exactly 2 touches so pan/pinch/rotate doesn't interfere
        if (Input.touchCount == 2)
        {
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

            // Changes in finger distance of 0.1 pixel or less leave IsZoom false and the size
            // unchanged.
            if (deltaMagnitudeDiff > 0.1f || deltaMagnitudeDiff < -0.1f)
            {
                float speedPinch = 0.2f;

                // Spreading the fingers makes the difference negative and lowers the size by 0.2,
                // which zooms in; pinching together raises it.
                if (deltaMagnitudeDiff < 0)
                {
                    if (_deltaPinch - speedPinch >= MinZoom)
                    {
                        _deltaPinch -= speedPinch;
                    }
                    else
                    {
                        _deltaPinch = MinZoom;
                    }
                   
                }
                else if (deltaMagnitudeDiff > 0)
                {
                    if (_deltaPinch + speedPinch <= MaxZoom)
                    {
                        _deltaPinch += speedPinch;
                    }
                    else
                    {
                        _deltaPinch = MaxZoom;
                    }
                }

                zoom(_deltaPinch);

                IsZoom = true;
            }
            else
            {
                IsZoom = false;
            }
        }
        else
        {
            IsZoom = false;
        }

    }

    private void zoom(float pinch)
    {
        // orthographicSize is half the view's vertical extent in world units, so larger values
        // show more of the scene.
        CameraInteraction.orthographicSize = pinch;
         
    }
    #endregion
}
