/*
 * Rotates the child named "planet" according to RotationType, which selects one of these: an
 * automatic spin about its up axis, a horizontal drag spin, a free two-axis drag, or an eased
 * return to OrigRotation. Each Update runs the current state and then uses the inherited touch
 * flags to switch state. Touching the object selects ROTATE_XY or ROTATE_Y depending on
 * IsFreeRotate. Ending a touch selects RESET_ROTATION for free rotation, otherwise the automatic
 * spin or NONE. A finished reset snaps to OrigRotation, returns to the automatic spin and raises
 * OnEndRotationReset.
 */
using UnityEngine;

public class RotateCelestInteraction : BaseInteraction {

    public enum rotationDirection
    {
        LEFT,
        RIGHT
    }
    /// <summary>
    /// Picks which sign of the fixed per-frame angle AUTOMATIC_ROTATE_Y applies.
    /// </summary>
    public rotationDirection AutomaticRotationYDirection;

    public enum rotation_type
    {
        NONE,
        ROTATE_Y,
        AUTOMATIC_ROTATE_Y,
        ROTATE_XY,
        RESET_ROTATION
    }

    public rotation_type RotationType;

    /// <summary>
    /// Stops both drag states and also stops touches from switching into them.
    /// </summary>
    private bool _blockInteractionRotate;
    public bool BlockInteractionRotate
    {
        get { return _blockInteractionRotate; }
        set { _blockInteractionRotate = value; }
    }

    /// <summary>
    /// Stops the automatic spin, and after a non-free touch ends it sends the state to NONE instead
    /// of the spin.
    /// </summary>
    private bool _blockAutomaticRotate;
    public bool BlockAutomaticRotate
    {
        get { return _blockAutomaticRotate; }
        set { _blockAutomaticRotate = value; }
    }

    private bool isFreeRotate;
    public bool IsFreeRotate
    {
        get { return isFreeRotate; }
        set { isFreeRotate = value; }
    }

    private GameObject rotateObject;
    public GameObject RotateObject
    {
        get { return rotateObject; }
        set { rotateObject = value; }
    }
    /// <summary>
    /// Target local rotation for RESET_ROTATION; this class only reads it.
    /// </summary>
    private Quaternion origRotation;
    public Quaternion OrigRotation
    {
        get { return origRotation; }
        set { origRotation = value; }
    }

    /// <summary>
    /// The automatic spin turns a fixed ±0.002 every frame and is not scaled by deltaTime, so its
    /// rate follows the frame rate.
    /// </summary>
    private float rotateSpeed = 0.002f;
    private float invrotateSpeed = -0.002f;
    /// <summary>
    /// Pixel deltas are multiplied by 0.05 for the Y-only drag and by 0.5 for free drag; resets
    /// turn at 200 degrees per second.
    /// </summary>
    private float rotateTouchSpeed = 0.05f;
    private float rotateFreeTouchSpeed = 0.5f;
    private float resetRotationSpeed = 200;

    /// <summary>
    /// World yaw in degrees, recorded after each ROTATE_Y step.
    /// </summary>
    private float currentRotationY;
    public float CurrentRotationY
    {
        get { return currentRotationY; }
        set { currentRotationY = value; }
    }

    public delegate void delegateOnEndResetRotation();
    /// <summary>
    /// Invoked once for each completed reset, after the snap to OrigRotation and the switch back to
    /// the automatic spin.
    /// </summary>
    public delegateOnEndResetRotation OnEndRotationReset;

    /// <summary>
    /// Starts in the automatic spin with drag rotation unblocked; BlockAutomaticRotate keeps its
    /// current value.
    /// </summary>
    public override void Init()
    {
        base.Init();
        RotationType = rotation_type.AUTOMATIC_ROTATE_Y;
        _blockInteractionRotate = false;
    }

    public override void Finish()
    {
        base.Finish();

        // NONE matches no case in Update, so the planet holds still until the type is changed.
        RotationType = rotation_type.NONE;
    }

    protected override void Start()
    {
        base.Start();
        // The planet's tag is copied into the inherited tagObject field.
        rotateObject = transform.FindChild("planet").gameObject;
        tagObject = rotateObject.tag;
    }


    /// <summary>
    /// Clears both touch flags so that the transition checks at the end of Update do not at once
    /// replace the chosen type because of an earlier touch.
    /// </summary>
    public void ChangeRotationType(rotation_type tRotation)
    {
        RotationType = tRotation;

        isTouchingObject = false;
        isEndTouchingObject = false;
    }

    protected override void Update()
    {
        if (!BlockInteraction)
        {
            // base.Update runs only when unblocked, so the inherited touch state is not refreshed
            // while BlockInteraction is set.
            base.Update();



            switch (RotationType)
            {
                case rotation_type.AUTOMATIC_ROTATE_Y:
                    if (!_blockAutomaticRotate)
                    {
                        // A release seen during the spin is dropped before the transition checks
                        // below.
                        isEndTouchingObject = false;
                        automaticYRotate();
                    }
                    break;
                case rotation_type.ROTATE_Y:
                    if (!_blockInteractionRotate)
                    {
                        rotateYState();
                    }
                    break;
                case rotation_type.ROTATE_XY:
                    if (!_blockInteractionRotate)
                    {
                        rotateXYState();
                    }
                    break;
                case rotation_type.RESET_ROTATION:
                    isEndTouchingObject = false;

                    resetRotation();

                    break;
            }



            // A touch switches the drag mode in every frame it is reported, as long as drag
            // rotation is not blocked.
            if (isTouchingObject && !_blockInteractionRotate)
            {
                if (isFreeRotate)
                {
                    RotationType = rotation_type.ROTATE_XY;
                }
                else
                {
                    RotationType = rotation_type.ROTATE_Y;
                }


            }

            // On release: free rotation eases back first, Y-only rotation goes straight to the
            // spin, or to NONE when the spin is blocked.
            if (isEndTouchingObject)
            {
                if (isFreeRotate)
                {
                    RotationType = rotation_type.RESET_ROTATION;
                }
                else
                {
                    if (!_blockAutomaticRotate)
                    {
                        RotationType = rotation_type.AUTOMATIC_ROTATE_Y;
                    }
                    else
                    {
                        RotationType = rotation_type.NONE;
                    }

                }
            }

        }

    }

    private void rotateYState()
    {
        if (rotateObject)
        {
            // For example, a 20-pixel drag to the right passes -1 (20 × 0.05, negated) to
            // RotateAround about the planet's own up axis.
            rotateObject.transform.RotateAround(rotateObject.transform.up, -(Input.mousePosition.x - previousTouchPosition.x) * rotateTouchSpeed);

            // Updating the stored position here makes each frame use only that frame's mouse
            // movement.
            previousTouchPosition = Input.mousePosition;
            firstClick = false;

            currentRotationY = rotateObject.transform.rotation.eulerAngles.y;

        }
    }

    private void automaticYRotate()
    {
        if (rotateObject)
        {

            switch (AutomaticRotationYDirection)
            {
                case rotationDirection.LEFT:
                    rotateObject.transform.RotateAround(rotateObject.transform.up, rotateSpeed);
                    break;
                case rotationDirection.RIGHT:
                    rotateObject.transform.RotateAround(rotateObject.transform.up, invrotateSpeed);
                    break;
            }

        }
    }

    private void rotateXYState()
    {
        if (rotateObject && CameraInteraction)
        {
            // Transform RIGHT to LOCAL SPACE     
            if (!firstClick)
            {
                // Camera right and up are converted into the planet's local space, because
                // Transform.Rotate with no space argument treats the axis as local. Vertical drags
                // then tilt the planet about the screen's horizontal, and horizontal drags turn it
                // about the screen's vertical.
                Vector3 dir_right = rotateObject.transform.InverseTransformDirection(CameraInteraction.transform.TransformDirection(Vector3.right)).normalized;
                Vector3 dir_up = rotateObject.transform.InverseTransformDirection(CameraInteraction.transform.TransformDirection(Vector3.up)).normalized;

                // For example, a 10-pixel drag to the left gives rotateY = +5 degrees.
                float rotateY = -(Input.mousePosition.x - previousTouchPosition.x) * rotateFreeTouchSpeed;
                float rotateX = (Input.mousePosition.y - previousTouchPosition.y) * rotateFreeTouchSpeed;

                rotateObject.transform.Rotate(dir_right, rotateX);
                rotateObject.transform.Rotate(dir_up, rotateY);

                previousTouchPosition = Input.mousePosition;
            }

            firstClick = false;

        }
    }

    private void resetRotation()
    {
        if (rotateObject)
        {
            isEndTouchingObject = false;

            Quaternion currentRotation = rotateObject.transform.localRotation;

            // RotateTowards moves at most 200 × deltaTime degrees and never overshoots; at 60 fps
            // that is about 3.3 degrees per frame.
            rotateObject.transform.localRotation = Quaternion.RotateTowards(currentRotation, origRotation, Time.deltaTime * resetRotationSpeed);

            // Compares the rotation from before this frame's step; 0.04 as a squared euler
            // difference is about 0.2 degrees in total, and then the rotation snaps exactly to
            // OrigRotation.
            float sqrRotationDelta = Vector3.SqrMagnitude(currentRotation.eulerAngles - origRotation.eulerAngles);

            float absedRotation = Mathf.Abs(sqrRotationDelta);
            if (absedRotation <= 0.04f)
            {
                rotateObject.transform.localRotation = origRotation;
                RotationType = rotation_type.AUTOMATIC_ROTATE_Y;

                if (OnEndRotationReset != null)
                {
                    OnEndRotationReset();
                }

            }
        }


    }
}
