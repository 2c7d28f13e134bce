/*
 * Concrete text recognition component with no behaviour beyond its abstract base.
 */
using UnityEngine;


namespace Vuforia
{
	public class TextRecoBehaviour : TextRecoAbstractBehaviour
	{
	}
}
