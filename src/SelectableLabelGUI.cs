/*
 * Draws an NGUI callout: a box with a label, joined by a horizontal line, and optionally a
 * 45-degree diagonal, to a point that follows a 3D target. A creator fills the fields through
 * InitializeSelectableLabels, and Start then wires the button and lays out the sprites once for
 * the chosen side and line shape. Each Update projects the target from the main camera into
 * GUI-camera space, moves the callout there, keeps the box within the minX/maxX screen limits and
 * stretches the horizontal line to reach the box. The UIRoot's pixelSizeAdjustment is cached
 * statically and shared by every instance. Show, Hide and ActiveButton switch visibility and the
 * box's click target.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectableLabelGUI : Gui {

	public UISprite lineSpriteHorizontal;

    public UISprite lineSpriteDiagonal;

	public UISprite boxSprite;

	private Transform lineHorizontalTransform;
    private Transform lineDiagonalTransform;
	private Transform boxTransform;

	public UILabel label;

	public Transform pointTransform;
	public Transform targetTransform;

    /// <summary>
    /// Used as the button message, as the prefix of this object's name, and as the extra argument
    /// in the two-argument ActiveButton.
    /// </summary>
    public string labelKey;

    public GameObject targetMessage;

	private Vector3 targetPosition;

	public Vector3 offset;

	private Camera guiCamera;
    private Camera mainCamera;

    /// <summary>
    /// Static, so only the first label that runs Update while it is unset looks up the UIRoot;
    /// every other label reuses it and its pixelSizeAdjustment.
    /// </summary>
    private static UIRoot currentRoot;

	private bool labelFixed = false;

    public ButtonSendMessage buttonSendMessage;

	private List<Transform> listTransforms;

	/// <summary>
	/// Screen-pixel limits for the box; maxX starts at the screen width and minX at 0 until
	/// SetupLimits replaces both.
	/// </summary>
	private int maxX = Screen.width;
	private int minX;
	/// <summary>
	/// Set in InitializeSprites to the horizontal sprite's prefab width; every line and box offset
	/// is a multiple of it.
	/// </summary>
	private float baseWidth = 120;

    public bool isRightPosition = true;
    public bool hasMultiline = false;

    public float widthOffsetHorizontalLine;
    public float heightOffsetDiagonalLine;

	/// <summary>
	/// +1 for a callout to the right of its point and -1 to the left; it mirrors every x offset.
	/// </summary>
	private int dir = 1;
	private bool firstTime = true;

    public float angleSecondLine = 0;

	/// <summary>
	/// Builds the layout once from the current field values, so InitializeSelectableLabels has to
	/// be called before this runs for its settings to take effect.
	/// </summary>
	void Start () {

        // Name
        string translatedText = targetTransform.name;
        translatedText = translatedText.Replace("_pointer", string.Empty);
        buttonSendMessage.message = labelKey;
        buttonSendMessage.target = targetMessage;

        this.name = labelKey + "SelectableLabel(Clone)";

		lineHorizontalTransform = lineSpriteHorizontal.transform;
        lineDiagonalTransform = lineSpriteDiagonal.transform;
		boxTransform = boxSprite.transform;

		// The GUI camera is found by the scene path /UI Root/Camera.
		guiCamera = GameObject.Find("/UI Root/Camera").GetComponent<Camera>();
		// Replaces any camera given to InitializeSelectableLabels with Camera.main.
		mainCamera = Camera.main;
		InitializeSprites();


	}

    /// <summary>
    /// Only the text is applied at once; the other values are read when Start lays out the sprites
    /// and are then used every frame.
    /// </summary>
    public void InitializeSelectableLabels(Camera mainCamera, Transform transformP, bool isRightPosition, Vector3 offset, bool hasMultiline,
        float widthHorizontalLine, float heightDiagonalLine, string text, GameObject parentMessage, string labelKey)
	{
		this.mainCamera = mainCamera;
        this.targetTransform = transformP;
        this.isRightPosition = isRightPosition;
		this.targetMessage = parentMessage;
        this.labelKey = labelKey;
		this.offset = offset;

        this.hasMultiline = hasMultiline;
        this.widthOffsetHorizontalLine = widthHorizontalLine;
        this.heightOffsetDiagonalLine = heightDiagonalLine;

		this.label.text = text;
	}

	private void InitializeSprites()
	{
		// Read before any resizing, so the prefab's line width becomes the unit for all offsets.
		baseWidth = this.lineSpriteHorizontal.width;

		// For a left-side callout, the pivots move to the right edges, the box is placed one line
		// width to the left, and the collider centre is mirrored in x so the click area stays on
		// the box.
		if(!isRightPosition) {
			dir = -1;
			boxSprite.pivot = UIWidget.Pivot.Right;
			this.boxSprite.transform.localPosition = Vector3.left*this.lineSpriteHorizontal.width;

			lineSpriteHorizontal.pivot = UIWidget.Pivot.TopRight;
			this.lineSpriteHorizontal.transform.localPosition = Vector3.zero;

            lineSpriteDiagonal.pivot = UIWidget.Pivot.TopRight;
            this.lineSpriteDiagonal.transform.localPosition = Vector3.zero;

			Vector3 originalCenterPos = this.boxSprite.GetComponent<BoxCollider>().center;

			this.boxSprite.GetComponent<BoxCollider>().center = new Vector3(-originalCenterPos.x, originalCenterPos.y, originalCenterPos.z);

		}

        if(hasMultiline) {
            // A negative height means the diagonal runs downward, so the lines pivot on their
            // bottom edges.
            if (heightOffsetDiagonalLine < 0)
            {
                // Vertical position bottom
                if (isRightPosition)
                {
                    lineSpriteHorizontal.pivot = UIWidget.Pivot.BottomLeft;
                    lineSpriteDiagonal.pivot = UIWidget.Pivot.BottomLeft;
                }
                else
                {
                    lineSpriteHorizontal.pivot = UIWidget.Pivot.BottomRight;
                    lineSpriteDiagonal.pivot = UIWidget.Pivot.BottomRight;
                }
            }

            lineSpriteDiagonal.transform.localPosition = Vector3.zero;
            // The length is |height| × baseWidth × √2; for height 0.5 and baseWidth 120 that is
            // 84.85, truncated to 84.
            lineSpriteDiagonal.width = (int)((Vector3.right + Vector3.up) * heightOffsetDiagonalLine * baseWidth).magnitude;

            angleSecondLine = 45;

            if (0 < heightOffsetDiagonalLine)
            {
                // Tilts by 45 degrees, with the sign set by dir; rotating about back instead of
                // forward reverses the tilt for downward diagonals.
                lineSpriteDiagonal.transform.rotation = Quaternion.AngleAxis(dir * angleSecondLine, Vector3.forward);
            }
            else
            {
                lineSpriteDiagonal.transform.rotation = Quaternion.AngleAxis(dir * angleSecondLine, Vector3.back);
            }

            if (0 < heightOffsetDiagonalLine)
            {
                // Starts the horizontal line where the diagonal ends: for height 0.5 and baseWidth
                // 120 on the right side, at (60, 60).
                this.lineSpriteHorizontal.transform.localPosition = (dir * Vector3.right + Vector3.up) * Mathf.Abs(heightOffsetDiagonalLine) * baseWidth;
            }
            else
            {
                this.lineSpriteHorizontal.transform.localPosition = (dir * Vector3.right + Vector3.down) * Mathf.Abs(heightOffsetDiagonalLine) * baseWidth;
            }


            // The initial width, which UpdateWidthLine replaces every frame.
            this.lineSpriteHorizontal.width = (int)(widthOffsetHorizontalLine * baseWidth);

        }
        else
        {
            // Single-line callouts hide the diagonal, and Show keeps it hidden.
            lineSpriteDiagonal.gameObject.SetActive(false);
        }


	}

	void Update () {

		// The static root is looked up only on this instance's first frame, and only if no earlier
		// label has cached it.
		if(firstTime) {
			if(currentRoot == null)	{
				currentRoot = GameObject.Find("/UI Root").GetComponent<UIRoot>();
                    pixelSizeAdjustment = currentRoot.pixelSizeAdjustment;
                
			}
			firstTime = false;
		}


		UpdateLabel();



	}

    private static float pixelSizeAdjustment = 1;

	public void UpdateLabel() {

		// Callouts with the horizontal line sprite disabled do not follow their target.
		if(this.lineSpriteHorizontal.enabled) {
			this.ConvertPositionMainCameraToGUI();
        
			// GUI-space depth is dropped so the callout stays on the GUI plane whatever the
			// target's distance.
			this.targetPosition.z = 0;
			labelFixed = false;

        
			this.UpdateBoxPosition();

			this.UpdateWidthLine();

			this.transform.position = targetPosition;

            if (!hasMultiline)
            {
                // The point marker goes to the start of whichever line touches the target.
                pointTransform.position = lineSpriteHorizontal.transform.position;
            }
            else
            {
                pointTransform.position = lineSpriteDiagonal.transform.position;
            }
			
		}

	}


	private void UpdateBoxPosition() {

        if (hasMultiline)
        {
            // The box sits at the far end of both lines; for width 1, height 0.5 and baseWidth 120
            // on the right side, that is local (180, 60).
            this.boxSprite.transform.localPosition = dir * Vector3.right * (widthOffsetHorizontalLine + Mathf.Abs(heightOffsetDiagonalLine)) * baseWidth + Vector3.up * heightOffsetDiagonalLine * baseWidth;
        }
        else
        {
            this.boxSprite.transform.localPosition = dir * Vector3.right * baseWidth;
        }


		if(isRightPosition) {


			// The screen x limit is maxX minus the box width in screen pixels plus 2; for example,
			// 1024 − 200 + 2 = 826, and a box further right is pulled back to it.
			float x = guiCamera.ScreenToWorldPoint((dir * Vector3.right) * (maxX - boxSprite.width/pixelSizeAdjustment+2)).x;

			if(x < this.boxSprite.transform.position.x) {
				this.boxSprite.transform.position = new Vector3(x, this.boxSprite.transform.position.y, this.boxSprite.transform.position.z);
			}
		} else {
			// The left box pivots on its right edge, so minX plus its width keeps the left edge
			// near minX; a box further left is pushed right.
			float x = guiCamera.ScreenToWorldPoint((Vector3.right) * (minX + boxSprite.width/pixelSizeAdjustment-2)).x;

			if(this.boxSprite.transform.position.x < x) {
				this.boxSprite.transform.position = new Vector3(x, this.boxSprite.transform.position.y, this.boxSprite.transform.position.z);
				labelFixed = true;
			}
		}

	}

	private void UpdateWidthLine() {

		// The line spans from its own start to the box after clamping; for example, box x 180 and
		// line start 60 give width 120.
		lineSpriteHorizontal.width = (int)(dir*(boxSprite.transform.localPosition.x - lineHorizontalTransform.localPosition.x));

	}

	public void SetupLimits(int minX, int maxX) {
		this.minX = minX;
		this.maxX = maxX;
	}




	private void ConvertPositionMainCameraToGUI() {
		// The screen z from the main camera, which is the target's depth, is used as the depth for
		// the GUI conversion and is zeroed afterward.
		Vector3 positionOnScreen = mainCamera.WorldToScreenPoint(targetTransform.position);
        targetPosition = guiCamera.ScreenToWorldPoint(positionOnScreen);
	}


	public void Die() {
		Destroy(this.gameObject);
	}

	public void Show() {
		boxSprite.gameObject.SetActive(true);
		lineSpriteHorizontal.gameObject.SetActive(true);
        // The diagonal is only shown again for multiline callouts.
        lineSpriteDiagonal.gameObject.SetActive(hasMultiline);
		pointTransform.gameObject.SetActive(true);

		boxSprite.collider.enabled = true;
        

	}

    public void ActiveButton(GameObject target)
    {
        boxSprite.collider.enabled = true;
        buttonSendMessage.target = target;
    }

    public void ActiveButton(GameObject target, string message)
    {
        boxSprite.collider.enabled = true;
        // Sets the button's target and message and passes labelKey along with them.
        buttonSendMessage.Set(target, message, labelKey);
    }


	public void Hide() {
		boxSprite.gameObject.SetActive(false);
		lineSpriteHorizontal.gameObject.SetActive(false);
        lineSpriteDiagonal.gameObject.SetActive(false);
		pointTransform.gameObject.SetActive(false);

		boxSprite.collider.enabled = false;
	}

}
