/*
 * Concrete multi-target component with no behaviour beyond its abstract base.
 */
using UnityEngine;


namespace Vuforia
{
	public class MultiTargetBehaviour : MultiTargetAbstractBehaviour
	{
	}
}
