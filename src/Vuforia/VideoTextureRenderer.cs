/*
 * Concrete video texture renderer with no behaviour beyond its abstract base.
 */
using UnityEngine;


namespace Vuforia
{
	public class VideoTextureRenderer : VideoTextureRendererAbstractBehaviour
	{
	}
}
