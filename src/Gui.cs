/*
 * Abstract base for NGUI panels. Awake records every descendant GameObject, inactive ones
 * included, so getChild can find widgets by name later. show refreshes texts, enables colliders,
 * makes the panel opaque and activates children, and hide deactivates children and makes the panel
 * transparent.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Gui : MonoBehaviour {
	 protected static string languageSheetGeneral = "General";
	#region private variables

	protected List<GameObject> gameObjects;

	#endregion
	
	#region public functions
	
	protected virtual void Awake() {
		Transform[] tr = gameObject.GetComponentsInChildren<Transform>(true);
		
		gameObjects = new List<GameObject>();
		foreach(Transform t in tr) {
			gameObjects.Add(t.gameObject);
		}
	}
	
	public virtual void show() {
		refresh();
		unfreeze();
		GetComponent<UIPanel>().alpha  = 1;
		NGUITools.SetActiveChildren(this.gameObject, true);
	}
	
	public virtual void hide() {
		NGUITools.SetActiveChildren(this.gameObject, false);
		GetComponent<UIPanel>().alpha  = 0;
	}
	
	/// <summary>
	/// freeze and unfreeze toggle BoxColliders to block or restore input; GetComponentsInChildren
	/// without true only reaches active objects.
	/// </summary>
	public virtual void freeze() {
		setActive(false);
	}
	
	public virtual void unfreeze() {
		setActive(true);
	}

	public virtual void refresh() {
	}
	
	#endregion
	
	#region private functions
	
	protected void setActive(bool state) {
		BoxCollider[] bx = gameObject.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider b in bx) {
			b.enabled = state;
		}
	}
	
	/// <summary>
	/// Returns the first cached object with that name and throws ArgumentOutOfRangeException when
	/// none matches; objects created after Awake are not in the cache.
	/// </summary>
	protected GameObject getChild(string name) {
			return gameObjects.FindAll(delegate(GameObject objective) {
			    return objective.name == name;
			})[0];
	}
	
	/// <summary>
	/// Turns that exception into null.
	/// </summary>
	protected T getComponentInChildren<T>(string name) where T : Component {
		try {
			return getChild(name).GetComponent<T>();
		} catch (System.Exception) {
			return null;
		}
	}
	
	#endregion
}
