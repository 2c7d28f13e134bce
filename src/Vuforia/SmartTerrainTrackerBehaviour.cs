/*
 * Concrete smart terrain tracker component with no behaviour beyond its abstract base.
 */
using UnityEngine;


namespace Vuforia
{
	public class SmartTerrainTrackerBehaviour : SmartTerrainTrackerAbstractBehaviour
	{
	}
}
