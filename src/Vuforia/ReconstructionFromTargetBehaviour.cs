/*
 * Concrete reconstruction-from-target component with no behaviour beyond its abstract base.
 */
using UnityEngine;


namespace Vuforia
{
	public class ReconstructionFromTargetBehaviour : ReconstructionFromTargetAbstractBehaviour
	{
	}
}
