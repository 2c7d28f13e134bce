using UnityEngine;


namespace Vuforia
{
	public class WordBehaviour : WordAbstractBehaviour
	{
	}
}
