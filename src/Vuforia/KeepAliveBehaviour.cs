/*
 * Concrete keep-alive component that Unity only attaches alongside a QCARBehaviour.
 */
using UnityEngine;


namespace Vuforia
{
	[RequireComponent (typeof(QCARBehaviour))]
	public class KeepAliveBehaviour : KeepAliveAbstractBehaviour
	{
	}
}
