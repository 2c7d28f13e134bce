/*
 * Concrete video background component that Unity only attaches to an object with a Camera.
 */
using UnityEngine;
using UnityEngine.Rendering;


namespace Vuforia
{
	[RequireComponent (typeof(Camera))]
	public class VideoBackgroundBehaviour : VideoBackgroundAbstractBehaviour
	{
	}
}
