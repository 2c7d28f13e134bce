/*
 * When Vuforia is running, Awake removes this object's mesh renderer and, if one exists, its
 * direct child named Text.
 */
using UnityEngine;


namespace Vuforia
{
	public class TurnOffWordBehaviour : MonoBehaviour
	{
		void Awake()
		{
			if (QCARRuntimeUtilities.IsQCAREnabled ()) {
			
				// Hide the Mesh Renderer
				MeshRenderer rend = GetComponent<MeshRenderer> ();
				Destroy (rend);
			
				// Hide the "3DTextPrefab" Text Mesh
				Transform label = this.transform.FindChild ("Text");
				// The Text child is optional; without this check Destroy would be handed a member
				// of a null reference.
				if (label != null) {
					Destroy (label.gameObject);
				}
			}
		}
	}
}
