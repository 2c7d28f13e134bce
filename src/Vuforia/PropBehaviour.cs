/*
 * Concrete prop component with no behaviour beyond its abstract base.
 */
using UnityEngine;


namespace Vuforia
{
	public class PropBehaviour : PropAbstractBehaviour
	{
	}
}
