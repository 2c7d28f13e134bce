/*
 * Shows the room objects the player has unlocked and puts a floating block marker where each
 * locked one stands. init lights the room white, clears old markers, checks every child of
 * KidRoom/UnblockObjects (found in Awake) against AchieveManager and builds markers facing the
 * given camera; Finish hides the room, destroys the markers and dims the light to grey.
 */
using UnityEngine;
using System.Collections.Generic;


public class RoomManager : MonoBehaviour {

	Transform unblockAvailableObjects;
	[Header("Transform parent for blocked objects")]
	public Transform ParentListBlockObjects;
	/// <summary>
	/// Markers created by init; null until the first removeBlockObjects call, which init makes
	/// before it adds to the list.
	/// </summary>
	List<GameObject> listBlockObject;

	//Robots which deliver medals
	[Header("Medal Robots")]
	public AchievementRobot Robot;

	public void Awake(){
		Transform kidRoom = transform.FindChild("KidRoom");
		unblockAvailableObjects = kidRoom.FindChild ("UnblockObjects");

	}

	public void Start () {
	
	}

	/// <summary>
	/// Destroys every marker from the previous init and starts an empty list, so repeated init
	/// calls do not stack markers.
	/// </summary>
	void removeBlockObjects(){
		if (listBlockObject!=null) {
			for (int i = 0; i < listBlockObject.Count; i++) {
				Destroy (listBlockObject[i]);
			}
		}
		listBlockObject = new List<GameObject> ();
	}

	//Inicia la relacion entre room y los juguetes.
	public void init( Transform cameraRoom){

		gameObject.SetActive (true);
		RenderSettings.ambientLight = new Color32(255,255,255,255);
		removeBlockObjects ();

		//Activa o desactiva los objetos dependiendo si su info existe.
		Robot.Init();

		if (unblockAvailableObjects != null) {
			// Names of unlocked room objects; any child whose name is not in it stays locked.
			List<string> roomObjects = AchieveManager.GetRoomObjectsList ();
			for (var a = 0; a < unblockAvailableObjects.childCount; a++) {
	

				Transform objetoCuarto = unblockAvailableObjects.GetChild (a);
				bool myObject = false;

			
				//Desbloqueo el robot X15
				if (objetoCuarto.name == "RobotX15"){
					AchieveManager.RobotX15State stateX15 = AchieveManager.GetStateRobotX15();
					// RobotX15 is unlocked by any state other than No_State, and the state picks
					// which one of its three child models is shown.
					if(stateX15 == AchieveManager.RobotX15State.No_State){
						myObject = false;
					}else{
						myObject = true;
						GameObject robotx15state1 = objetoCuarto.FindChildByName("Robotx15.state1").gameObject;
						GameObject robotx15state2 = objetoCuarto.FindChildByName("Robotx15.state2").gameObject;
						GameObject robotx15state3 = objetoCuarto.FindChildByName("Robotx15.state3").gameObject;

						if(stateX15 ==AchieveManager.RobotX15State.State_1){
							robotx15state1.SetActive(true);
							robotx15state2.SetActive(false);
							robotx15state3.SetActive(false);
						}

						if(stateX15 ==AchieveManager.RobotX15State.State_2){
							robotx15state1.SetActive(false);
							robotx15state2.SetActive(true);
							robotx15state3.SetActive(false);
						}

						if(stateX15 ==AchieveManager.RobotX15State.State_3){
							robotx15state1.SetActive(false);
							robotx15state2.SetActive(false);
							robotx15state3.SetActive(true);
						}


					}

				}else{//Desbloqueo el resto de los objetos
					foreach (string str in roomObjects) {
						if (str == objetoCuarto.name) {
							myObject = true;
							break;
						}
					}
				}
				//Muestro los objetos deel juguete
				if (myObject) {
					objetoCuarto.gameObject.SetActive (true);
				} else {
					objetoCuarto.gameObject.SetActive (false);
					// The marker takes the hidden object's position and name and is parented under
					// ParentListBlockObjects, so it stands where the object would be.
					GameObject objetoBloqueo = Instantiate (Resources.Load("Others/blockObjectRoom")) as GameObject;
					objetoBloqueo.transform.position = objetoCuarto.transform.position;
					objetoBloqueo.name = objetoCuarto.name;
					objetoBloqueo.transform.parent = ParentListBlockObjects;

					// The floating motion starts from the hidden object's height, and the marker
					// keeps facing cameraRoom.
					FloatingScript floatingScript = objetoBloqueo.GetComponent<FloatingScript>();
					floatingScript.SetupStartY(objetoCuarto.transform.position.y);

					LookAtObjectBlockRoom lookAtObjectBlockRoom = objetoBloqueo.GetComponent<LookAtObjectBlockRoom>();
					lookAtObjectBlockRoom.ObjectToLookAt = cameraRoom;

					listBlockObject.Add (objetoBloqueo);

				}
			}

		}
	}

	public void Finish(){
		gameObject.SetActive (false);
		removeBlockObjects ();


		//Reset the achievements
		Robot.Reset();

		RenderSettings.ambientLight = new Color32(128,128,128,255);
	}

	//Maneja los efectos de los objetos sin opacidad
	void manageTreeEffectOpacity(int tEffect, Transform objectM){
		// Applies the effect to each direct child of objectM only; grandchildren are not visited.
		for (int i = 0; i < objectM.childCount; i++) {
			changeEffectOpacity (tEffect, objectM.GetChild (i));
		}
	}

	//Cambia los efectos de opacidad
	void changeEffectOpacity( int tEffect, Transform objectM){
		EffectAlphaShader eas = objectM.GetComponent<EffectAlphaShader>();
		MeshRenderer mr = objectM.GetComponent<MeshRenderer> ();
			bool hasAlphaShader = false;
			if(eas!=null){
			hasAlphaShader = true;
		}
		// tEffect 0 hides, 1 shows, 2 starts the fade effect; an EffectAlphaShader takes priority
		// over the MeshRenderer, and any other value does nothing.
		switch( tEffect ) {
		case 0:
			if(hasAlphaShader){
				eas.SetOpacity (0);
			}else if(mr!=null){
				mr.enabled = false;
			}
			break;
		case 1:
			if(hasAlphaShader){
				eas.SetOpacity (1);
			}else if(mr!=null){
				mr.enabled = true;
			}
			break;

		case 2:
			if(hasAlphaShader){
				eas.StartEffectOpacity ();
			}else{
				// Without an EffectAlphaShader the object cannot fade, so it is just made visible
				// and a warning is logged.
				Debug.LogWarning(" NO OPACITY EFFECT YET " +objectM.name);
				if(mr!=null){
					mr.enabled = true;
				}
			}
			
			break;
			
		}
	}


}
