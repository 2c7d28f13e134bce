/*
 * When Vuforia is running, Start swaps every material slot on this object's renderer for the mask
 * material.
 */
using UnityEngine;


namespace Vuforia
{
	public class MaskOutBehaviour : MaskOutAbstractBehaviour
	{
		void Start()
		{
			if (QCARRuntimeUtilities.IsQCAREnabled ()) {
				Renderer rend = GetComponent<Renderer> ();
				int matCount = rend.materials.Length;
				if (matCount == 1) {
					rend.sharedMaterial = maskMaterial;
				} else {
					// Several slots get an array of the same length, so every submesh draws with
					// the mask.
					Material[] replacementMats = new Material[matCount];
					for (int i = 0; i < matCount; i++) {
						replacementMats [i] = maskMaterial;
					}
					rend.sharedMaterials = replacementMats;
				}
			}
		}
	}
}
