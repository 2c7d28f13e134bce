/*
 * Thread-start delegate types with the same names and shapes as System.Threading's, one taking an
 * object argument.
 */
namespace LegacySystem
{
	public delegate void ParameterizedThreadStart(object target);

	public delegate void ThreadStart();
}
