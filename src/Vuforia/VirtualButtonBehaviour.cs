/*
 * Concrete virtual button component with no behaviour beyond its abstract base.
 */
using UnityEngine;


namespace Vuforia
{
	public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour
	{
	}
}
