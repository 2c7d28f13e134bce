/*
 * Lets the user drag the moon around the earth by turning MoonGroup toward the touch point, with
 * innerMoonPlanet placed at local (0,0,10). A press on the collider carrying ColliderMoon's tag
 * starts the drag. The first drag after each Init fires OnStartDrag once, and
 * DirectionMovementMoon can limit turning to one sense. The visor camera follows the moon in
 * LateUpdate, and SelectPoint and ResetPoints recolor the orbit point markers.
 */
using UnityEngine;

/// <summary>
/// Phases moon interaction to move the moon around the earth.
/// </summary>
public class PhasesMoonInteraction : BaseInteraction {

	/// <summary>
	/// Moon's direction modes.
	/// </summary>
	public enum DirectionMoon{
		BOTH,
		CLOCKWISE,
		COUNTERCLOCKWISE
	}

	/// <summary>
	/// The start drag delegate.
	/// </summary>
	public delegate void OnStartDragDelegate();

	[Header("GameObjects Interaction")]
	public GameObject MoonGroup;
	public GameObject innerMoonPlanet;
	public BoxCollider ColliderMoon;
	public Vector3 InitRotationGroup = Vector3.zero;
	
	[Header("Moon's Direction")]
	public DirectionMoon DirectionMovementMoon;
	[Header("Camera for Visors")]
	public Camera VisorCamera;
	[Header("Group with Orbit and points")]
	public GameObject OrbitPoints;
	public Material OrbitPointMaterial;
	public Material OrbitPointSelectMaterial;
	[Header("Height offset moon")]
	public float OffsetMoon = 8.5f;

	private bool firstDrag;

	public OnStartDragDelegate OnStartDrag;

	/// <summary>
	/// Override function Init.
	/// </summary>
	public override void Init(){
		base.Init ();
		gameObject.SetActive (true);
		MoonGroup.transform.rotation = Quaternion.Euler(InitRotationGroup);
		if(VisorCamera != null)
			VisorCamera.transform.LookAt (innerMoonPlanet.transform.position);
		BlockInteraction = false;
		ResetPoints ();
		// Re-armed on each Init, so OnStartDrag fires once per Init.
		firstDrag = true;
	}

	public override void Finish(){
		base.Finish ();
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Override function Start.
	/// </summary>
	protected override void Start () {
		base.Start ();
		if(MoonGroup != null){
			// Only presses on objects with the moon collider's tag start a drag.
			tagObject = ColliderMoon.tag;
			innerMoonPlanet.transform.localPosition = new Vector3(0,0,10);
		}
	}

	/// <summary>
	/// Override function Update.
	/// </summary>
	protected override void Update () {
		base.Update ();
		if(!BlockInteraction && isDraggingObject){
			if(firstDrag){
				firstDrag = false;
				if(OnStartDrag != null)
					OnStartDrag();
			}
			Vector3 screenWorldPosition = CurrentTouchToWorld();
			Vector3 pointView = new Vector3(screenWorldPosition.x,OffsetMoon,screenWorldPosition.z);
			if(DirectionMovementMoon != DirectionMoon.BOTH){
				// The sign of the up component of pointView × the moon position tells which side
				// of the moon the touch is on. With the moon at x=0, z=10 and the touch at x=1,
				// z=10, it is 10*0 - 1*10 = -10, so only CLOCKWISE mode turns the group.
				// Mathf.Sign returns 1 for 0, so a touch in line with the moon counts as positive.
				Vector3 crossP = Vector3.Cross(pointView,innerMoonPlanet.transform.position);
				float cross =  Mathf.Sign(Vector3.Dot (crossP,Vector3.up));
				if(DirectionMovementMoon == DirectionMoon.CLOCKWISE){
					if(cross < 0){
						MoonGroup.transform.LookAt(pointView);
					}
				}
				else if(DirectionMovementMoon == DirectionMoon.COUNTERCLOCKWISE){
					if(cross > 0){
						MoonGroup.transform.LookAt(pointView);
					}
				}
			}
			else{
				// In BOTH mode the group follows the touch in either direction.
				MoonGroup.transform.LookAt(pointView);
			}
		}
	}

	/// <summary>
	/// Override function LateUpdate.
	/// </summary>
	protected override void LateUpdate ()
	{
		base.LateUpdate ();
		if(VisorCamera != null  && !BlockInteraction && isDraggingObject){
			VisorCamera.transform.LookAt(innerMoonPlanet.transform.position);
		}
	}

	/// <summary>
	/// Select a orbitpoint point.
	/// </summary>
	/// <param name="id">Index.</param>
	public void SelectPoint(int id){
		// Child 0 is never recolored. Valid ids run from 1 to childCount - 1, and other ids are
		// ignored.
		if(OrbitPoints != null && id > 0 && id < OrbitPoints.transform.childCount){
			OrbitPoints.transform.GetChild (id).renderer.material = OrbitPointSelectMaterial;
		}
	}
	/// <summary>
	/// Resets the points.
	/// </summary>
	public void ResetPoints(){
		if(OrbitPoints != null){
			for(int i=1;i<OrbitPoints.transform.childCount ;i++){
				OrbitPoints.transform.GetChild (i).renderer.material = OrbitPointMaterial;
			}
		}
	}
}
