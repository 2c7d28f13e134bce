/*
 * Concrete user-defined target building component with no behaviour beyond its abstract base.
 */
using UnityEngine;


namespace Vuforia
{
	public class UserDefinedTargetBuildingBehaviour : UserDefinedTargetBuildingAbstractBehaviour
	{
	}
}
