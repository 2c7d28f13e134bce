/*
 * When Vuforia is running, Awake destroys this object's mesh renderer and mesh filter, so its mesh
 * is never drawn.
 */
using UnityEngine;


namespace Vuforia
{
	public class TurnOffBehaviour : TurnOffAbstractBehaviour
	{
		void Awake()
		{
			if (QCARRuntimeUtilities.IsQCAREnabled ()) {
				MeshRenderer rend = GetComponent<MeshRenderer> ();
				Destroy (rend);

				MeshFilter meshFilter = GetComponent<MeshFilter> ();
				Destroy (meshFilter);
			}
		}
	}
}
