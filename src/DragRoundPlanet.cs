/*
 * Lets the user drag an object around a center on a horizontal plane. While dragging, the touch
 * becomes a world point and GroupDragObject is turned to face it. DragObject keeps a fixed
 * rotation, and a second camera keeps looking at it. The quadrant of the mirrored touch point is
 * stored in CurrentQuadrant. AttachDragToPoint snaps the object to a given position, ends the drag
 * and blocks input for half a second until LateUpdate reopens it. SelectPoint and ResetPoints swap
 * the materials of the orbit point markers.
 */
using UnityEngine;

/// <summary>
/// Drag around the planet interaction.
/// </summary>
public class DragRoundPlanet : BaseInteraction {
	/// <summary>
	/// The quadrant location on the visor.
	/// </summary>
	public enum Quadrant{
		NONE_QUADRANT,
		FIRST_QUADRANT,
		SECOND_QUADRANT,
		THIRD_QUADRANT,
		FORTH_QUADRANT
	}

	[Header("GameObjects Interaction")]
	public GameObject GroupDragObject;
	public GameObject DragObject;
	public GameObject CenterReferenceObject;

	[Header("Camera for Visors")]
	public Camera VisorCamera;
	public Vector3 InitRotationDragObject;
	private Quaternion origDragRotation;
	[Header("Current cuadrant of drag object")]
	public Quadrant CurrentQuadrant;
	public string CurrentPeriodTime;

	[Header("Group with Orbit and points")]
	public GameObject OrbitPoints;
	public Material OrbitPointMaterial;
	public Material OrbitPointSelectMaterial;

	bool isUnblockInteraction = false;
	float timeUpdateUnblockInter = 0.0f;
	public override void Init(){
		base.Init ();
		gameObject.SetActive (true);
		// Init puts the group back to no rotation and DragObject to InitRotationDragObject. It
		// stores that rotation as the one DragObject is held at while dragging, and resets the
		// quadrant and period text to their starting values.
		GroupDragObject.transform.rotation = Quaternion.identity;
		DragObject.transform.rotation = Quaternion.Euler(InitRotationDragObject);
		origDragRotation = DragObject.transform.rotation;
		VisorCamera.transform.LookAt (DragObject.transform.position);
		BlockInteraction = false;
		CurrentQuadrant = Quadrant.FIRST_QUADRANT;
		CurrentPeriodTime = "21March";
		ResetPoints();
	}

	public override void Finish(){
		base.Finish();
		gameObject.SetActive(false);
	}

	// Use this for initialization
	protected override void Start () {
		base.Start ();
		// Only presses on objects carrying DragObject's tag start a drag.
		this.tagObject = DragObject.tag;

	}

	protected override void Update(){
		base.Update ();
		if(!BlockInteraction && isDraggingObject){
			Vector3 screenWorldPosition = CurrentTouchToWorld();
			// x and z are negated and y is zeroed, so the group turns toward the touch point
			// mirrored through the origin on the horizontal plane.
			Vector3 pointView = new Vector3(-screenWorldPosition.x,0,-screenWorldPosition.z);
			CurrentQuadrant = GetQuadrant(pointView);
			GroupDragObject.transform.LookAt(pointView);
			// Reapplied every frame so the group's turn does not change DragObject's world
			// orientation.
			DragObject.transform.rotation = origDragRotation;
		}
	}

	protected override void LateUpdate(){
		base.LateUpdate ();
		if(!BlockInteraction && isDraggingObject){
			// Done in LateUpdate so the visor camera aims at the position set in this frame's
			// Update.
			VisorCamera.transform.LookAt(DragObject.transform.position);
		}
		// The countdown runs only after AttachDragToPoint; after 0.5 seconds input is accepted
		// again.
		if(isUnblockInteraction){
			timeUpdateUnblockInter += Time.deltaTime;
			if(timeUpdateUnblockInter >= 0.5f){
				isUnblockInteraction = false;
				BlockInteraction = false;
			}
		}
	}

	/// <summary>
	/// Gets the quadrant.
	/// </summary>
	/// <returns>The quadrant.</returns>
	/// <param name="screenWorldPosition">Screen world position.</param>
	protected Quadrant GetQuadrant(Vector3 screenWorldPosition){
		Quadrant tQuadrant = Quadrant.NONE_QUADRANT;
		// Boundaries go to the non-negative side: (0,0,0) is FIRST, (-2,0,3) is SECOND and
		// (2,0,-1) is FORTH.
		if(screenWorldPosition.x >= 0.0f && screenWorldPosition.z >= 0.0f)
		{
			tQuadrant = Quadrant.FIRST_QUADRANT;
		}
		else if(screenWorldPosition.x < 0.0f && screenWorldPosition.z >= 0.0f){
			tQuadrant = Quadrant.SECOND_QUADRANT;
		}
		else if(screenWorldPosition.x < 0.0f && screenWorldPosition.z < 0.0f){
			tQuadrant = Quadrant.THIRD_QUADRANT;
		}
		else if(screenWorldPosition.x >= 0.0f && screenWorldPosition.z < 0.0f){
			tQuadrant = Quadrant.FORTH_QUADRANT;
		}
		return tQuadrant;
	}

	public void SelectPoint(int id){
		// Child 0 is never recolored. Valid ids run from 1 to childCount - 1, and other ids are
		// ignored.
		if(OrbitPoints != null && id > 0 && id < OrbitPoints.transform.childCount){
			OrbitPoints.transform.GetChild (id).renderer.material = OrbitPointSelectMaterial;
		}
	}

	public void ResetPoints(){
		if(OrbitPoints != null){
			for(int i=1;i<OrbitPoints.transform.childCount ;i++){
				OrbitPoints.transform.GetChild (i).renderer.material = OrbitPointMaterial;
			}
		}
	}

	public void AttachDragToPoint(Vector3 position){
		// Setting BlockInteraction stops base.Update from changing flags. Clearing
		// isDraggingObject means the drag does not resume when input reopens, only after a new
		// press.
		DragObject.transform.position = new Vector3(position.x,position.y,position.z);
		BlockInteraction = true;
		isUnblockInteraction = true;
		timeUpdateUnblockInter = 0.0f;
		isDraggingObject = false;
	}
}
