/*
 * Provides shared per-frame press handling for the drag and rotate behaviours. Update reads the
 * mouse position and raycasts on press. It sets the dragging, touching and end-of-touch flags,
 * which subclasses read in their own Update after calling base.Update. A hit counts only when the
 * collider's tag equals tagObject, which each subclass sets in Start. When enabled, a press over a
 * GUIObject seen by the GUI camera is refused first. Start calls the virtual Init, and
 * BlockInteraction freezes all flag updates.
 */
using UnityEngine;

/// <summary>
/// Base class for BaseInteraction
/// </summary>
public class BaseInteraction : MonoBehaviour {

	/// <summary>
	/// Delegate to send when touch an object.
	/// </summary>
	public delegate void delegateOnTouchObject(GameObject objectTouch);

	/// <summary>
	/// Camera to interact with the scene.
	/// </summary>
	[Header("Camera for Interaction")]
	public Camera CameraInteraction;

	/// <summary>
	/// Camera to interact with the GUI.
	/// </summary>
	[Header("NGUICamera for Interaction")]
	public Camera NGUICamera;

	/// <summary>
	/// Check if is needed check GUIObjects.
	/// </summary>
	public bool CheckRaycastOverNGUI = false;

	/// <summary>
	/// Touch event definition.
	/// </summary>
	public delegateOnTouchObject OnTouchObject;

	/// <summary>
	/// Tag a raycast hit must carry to count as a touch; it stays unset until a subclass assigns it
	/// in Start.
	/// </summary>
	protected string tagObject;
	protected Vector3 currentTouchPosition;
	protected Vector3 previousTouchPosition;
	protected bool isDraggingObject;
	protected bool isTouchingObject;
	protected bool isEndTouchingObject;
	/// <summary>
	/// firstClick latches on the first successful press and stays set until rotation code in a
	/// subclass clears it; idTouch keeps that press's first finger id on tablets.
	/// </summary>
	protected bool firstClick = false;
	protected int idTouch = 0;
	private bool blockInteraction = false;
	
	/// <summary>
	/// Current touch position.
	/// Used when is neded to detect 
	/// value 
	/// </summary>
	/// <value>The current touch position.</value>
	public Vector3 CurrentTouchPosition{
		get{ return currentTouchPosition;}
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="BaseInteraction"/> block interaction.
	/// </summary>
	/// <value><c>true</c> if block interaction; otherwise, <c>false</c>.</value>
	public bool BlockInteraction{
		get{return blockInteraction;}set{blockInteraction = value;}
	}

	/// <summary>
	/// Base constructor to use some initial values.
	/// </summary>
	public virtual void Init(){
		currentTouchPosition = Vector3.zero;
		previousTouchPosition = Vector3.zero;
		isDraggingObject = false;
		isTouchingObject = false;
	}


	/// <summary>
	/// Base finish.
	/// Need to be overriden.
	/// </summary>
	public virtual void Finish(){
	}

	/// <summary>
	/// Base Awake.
	/// Need to be overriden.
	/// </summary>
	protected virtual void Awake(){
		
	}
	
	/// <summary>
	/// Base start called in run-time before the first frame.
	/// </summary>
	protected virtual void Start () {
		Init ();	
	}
	
	/// <summary>
	/// Base update called by Unity each frame.
	/// </summary>
	protected virtual void Update () {
	
		// While blocked, positions and flags are left as they were, so a drag in progress keeps
		// its flags.
		if(!blockInteraction){
			/// <summary>
			/// Store the current mouse or touch position
			/// </summary>
			currentTouchPosition = Input.mousePosition;

			/// <summary>
			/// Begin detection the start drag and the touching object.
			/// </summary>
			if(Input.GetMouseButtonDown(0)){
				GameObject ObjectOverRayCast; 
				if(RayOverObject(out ObjectOverRayCast))
				{
					isDraggingObject = true;
					isTouchingObject = true;
					isEndTouchingObject = false;
					if(!firstClick){
						firstClick = true;
						if(Platform.Tablet() && Input.touchCount > 0){
							idTouch = Input.touches[0].fingerId;
						}
					}
					if( OnTouchObject != null){
						OnTouchObject(ObjectOverRayCast);				
					}
				}
				else{
					isDraggingObject = false;
					isTouchingObject = false;
					isEndTouchingObject = true;
				}
				// Recorded on every press, hit or miss, so the first drag delta is measured from
				// the press point rather than an old position.
				previousTouchPosition = currentTouchPosition;
			}
			
			/// <summary>
			/// Stop drag and touching the object.
			/// </summary>
			if(Input.GetMouseButtonUp(0)){
				// Release ends touch and drag even when the pointer is no longer over the object.
				isDraggingObject = false;
				isTouchingObject = false;
				isEndTouchingObject = true;
			}		
		}
	}

	/// <summary>
	/// Base LateUpdate called by Unity each frame after all Update events.
	/// </summary>
	protected virtual void LateUpdate(){

	}

	/// <summary>
	/// Returns true or false if the ray cast ober an object using the tag.
	/// </summary>
	/// <returns><c>true</c>, if over object was rayed, <c>false</c> otherwise.</returns>
	/// <param name="objectOverRayCast">Out GameObject over the ray cast.</param>
	protected bool RayOverObject(out GameObject objectOverRayCast){
		objectOverRayCast = null;
		if(CameraInteraction != null){
			// Checked first, so a press on a GUIObject-tagged collider under the GUI camera never
			// reaches the scene.
			if(CheckRaycastOverNGUI && NGUICamera != null){
				Ray rayNGUI = NGUICamera.ScreenPointToRay(currentTouchPosition);	
				RaycastHit HitNGUI;
				if(Physics.Raycast (rayNGUI, out HitNGUI)){
					if(HitNGUI.collider.gameObject.tag == "GUIObject"){
						return false;
					}
				}
			}
			Ray ray = CameraInteraction.ScreenPointToRay (currentTouchPosition);
			RaycastHit Hit;
			if(Physics.Raycast (ray, out Hit))
			{
				// Only the closest hit is tested, so an object with another tag in front blocks
				// the touch.
				if(Hit.collider.gameObject.tag == tagObject){
					objectOverRayCast = Hit.collider.gameObject;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Convert the current position of the touch to world coordinate.
	/// </summary>
	/// <returns>The touch to world.</returns>
	protected Vector3 CurrentTouchToWorld(){
		// Stays zero when no camera is set; Input.mousePosition has z of 0, so the point is taken
		// at zero distance from the camera.
		Vector3 screenWorldPosition = Vector3.zero;
		if(CameraInteraction != null){
			screenWorldPosition = CameraInteraction.ScreenToWorldPoint(currentTouchPosition);
		}
		return screenWorldPosition;
	}
}
