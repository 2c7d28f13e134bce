/*
 * Draws an NGUI label with a line running from the label to a 3D object. setFloatingLabel sets the
 * text, colours, the side the line starts from and the world camera. Each LateUpdate projects the
 * object through the world camera's viewport into NGUI camera space, scales the result, and moves
 * the line end there.
 */
using UnityEngine;

public class FloatingLabel : MonoBehaviour {

	public GameObject lineStartLeft;
	public GameObject lineStartRight;
	public GameObject lineEnd;
	public UILabel textLabel;
	public LineRenderer lineRenderer;

	private GameObject _labeledObject;
	private Camera _nguiCamera;
	private Camera _worldCamera;
	private float _multiplier;
	private Vector3 _lineEndPos = new Vector3(0, 0, 0);

	void Awake () {
	}

	void Start () {
		_nguiCamera = GameObject.Find("UI Root/Camera").camera;
		// Both operands are ints, so the quotient is truncated before it becomes a float. For
		// example, 768/1080 gives 0, which the check below turns into 1, while 1536/768 gives 2.
		_multiplier = GameObject.Find("UI Root").GetComponent<UIRoot>().manualHeight/Screen.height;
		if(_multiplier <= 0)
			_multiplier = 1f;
	}

	public void setFloatingLabel(GameObject obj, string text, Color32 textColor, Color32 labelColor, LabelActivity.labelAligment aligment, Camera worldCamera)
	{
		_labeledObject = obj;
		textLabel.text = text;
		textLabel.color = textColor;
		lineRenderer.GetComponent<LineRenderer>().material.color = labelColor;

		// A LEFT label starts its line from the right-hand start point, toward the object; RIGHT
		// uses the left-hand point.
		if(aligment == LabelActivity.labelAligment.LEFT)
		{
			lineStartRight.SetActive(true);
			lineStartLeft.SetActive(false);
            lineStartRight.GetComponent<UISprite>().color = labelColor;
            lineRenderer.SetPosition(0, new Vector3(lineStartRight.transform.position.x, lineStartRight.transform.position.y, 1));
		} 
		else if (aligment == LabelActivity.labelAligment.RIGHT)
		{
			lineStartRight.SetActive(false);
			lineStartLeft.SetActive(true);
            lineStartLeft.GetComponent<UISprite>().color = labelColor;
            lineRenderer.SetPosition(0, new Vector3(lineStartLeft.transform.position.x, lineStartLeft.transform.position.y, 1));
        }
		GetComponent<UISprite>().color = labelColor;
		lineEnd.GetComponent<UISprite>().color = labelColor;

		_worldCamera = worldCamera;

	}

	/// <summary>
	/// Runs in LateUpdate so it uses the object's position after this frame's movement.
	/// </summary>
	void LateUpdate () {
		// Does nothing until setFloatingLabel has supplied an object and a camera, and Start has
		// found the NGUI camera.
		if(_labeledObject && _worldCamera != null && _nguiCamera != null)
		{
			_lineEndPos = _worldCamera.WorldToViewportPoint(_labeledObject.transform.position);
			_lineEndPos = _nguiCamera.ViewportToWorldPoint(_lineEndPos);
			_lineEndPos.x = _lineEndPos.x*_multiplier;
			_lineEndPos.y = _lineEndPos.y*_multiplier;
			_lineEndPos.z = 1;
			lineEnd.transform.position = _lineEndPos;
			lineRenderer.SetPosition(1, _lineEndPos);
		}


	}
}
