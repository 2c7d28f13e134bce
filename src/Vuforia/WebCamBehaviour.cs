/*
 * Concrete webcam component with no behaviour beyond its abstract base.
 */
using UnityEngine;


namespace Vuforia
{
	public class WebCamBehaviour : WebCamAbstractBehaviour
	{
	}
}
