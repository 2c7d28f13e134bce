/*
 * Pans a room camera by rotating it in place with left-button drags; this runs from LateUpdate
 * when neither BlockInteraction nor BlockPan is set. Awake records the camera's starting pose,
 * Init restores it and clears the drag state, and Finish deactivates this object. Drag deltas in
 * pixels are scaled by a per-platform speed and deltaTime, added into clamped absolute euler
 * angles, and applied as the camera's rotation.
 */
using UnityEngine;

public class SpaceRoomInteraction : BaseInteraction
{

    
    [Header("Block pan interaction")]
    public bool BlockPan = false;

    private bool isPan;

    private Vector3 initPositionCamera;
    private Quaternion initRotationCamera;

    [Header("Sensitivity pan camera")]
    public float SpeedMovementEditor = 8;
    public float SpeedMovementTablet = 4;
    public float SpeedMovementPC = 2;

    [Header("Clampling pan camera")]
    public float ClampUpper = -50;
    public float ClampBottom = 50;
    public float ClampLeft = -25;
    public float ClampRigth = 7;


    /// <summary>
    /// Captures the pose once, so that every Init returns the camera to where it was when this
    /// object first woke.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        

        initPositionCamera = CameraInteraction.transform.position;
        initRotationCamera = CameraInteraction.transform.rotation;

        tagObject = "ObjectRoom";
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void Init()
    {
        base.Init();

        // Activates this object so its updates run again after Finish.
        this.gameObject.SetActive(true);

        CameraInteraction.transform.position = initPositionCamera;
        CameraInteraction.transform.rotation = initRotationCamera;

        isPan = false;

        currentTouchPosition = Vector3.zero;
        previousTouchPosition = Vector3.zero;

        // The euler accumulator restarts at zero rather than at the camera's initial rotation, so
        // the first pan rotates relative to zero angles.
        currentEuler = Vector3.zero;

        firstClick = true;
    }

    public override void Finish()
    {
        base.Finish();

        isPan = false;

        this.gameObject.SetActive(false);

        firstClick = false;
    }


    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Pan stays active from button press to release, and each frame rotates by the mouse movement
    /// since the previous frame.
    /// </summary>
    private void panRoom()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isPan = true;
        }

        if (isPan)
        {
            currentTouchPosition = Input.mousePosition;

            float deltaX = currentTouchPosition.x - previousTouchPosition.x;
            float deltaY = currentTouchPosition.y - previousTouchPosition.y;

            previousTouchPosition = currentTouchPosition;

            if (deltaX != 0 || deltaY != 0)
            {
                // The default 10 is kept only when neither platform check matches.
                float speedMovement = 10;

                if (Platform.PC())
                {
                    speedMovement = SpeedMovementPC;
                }
                else if (Platform.Tablet())
                {
                    speedMovement = SpeedMovementTablet;
                }

                // For example, a 30-pixel horizontal move at speed 2 and 60 fps is 1 degree, taken
                // off the yaw and held within ClampLeft to ClampRigth.
                float eulerXDelta = deltaX * speedMovement * Time.deltaTime;
                currentEuler.y = Mathf.Clamp(currentEuler.y - eulerXDelta, ClampLeft, ClampRigth);

                float eulerYDelta = deltaY * speedMovement * Time.deltaTime;
                // Vertical movement adds to pitch, held within ClampUpper to ClampBottom, which is
                // -50 to 50 by default.
                currentEuler.x = Mathf.Clamp(currentEuler.x + eulerYDelta, ClampUpper, ClampBottom);

                nextRotation = Quaternion.Euler(currentEuler);

                // Once Time.time passes 0.01 seconds, the factor exceeds 1, which Quaternion.Lerp
                // clamps, so the camera takes nextRotation directly.
                CameraInteraction.transform.rotation = Quaternion.Lerp(CameraInteraction.transform.rotation, nextRotation, Time.time * 100);
            }

        }

        if (Input.GetMouseButtonUp(0))
        {
            isPan = false;
        }
    }

    /// <summary>
    /// The absolute rotation built from currentEuler, which holds the clamped pitch (x) and yaw (y)
    /// in degrees.
    /// </summary>
    private Quaternion nextRotation;
    private Vector3 currentEuler = Vector3.zero;

    protected override void LateUpdate()
    {
        base.LateUpdate();

        if (!BlockInteraction && !BlockPan)
        {
            panRoom();
        }
    }

}
