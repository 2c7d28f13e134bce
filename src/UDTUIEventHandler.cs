using UnityEngine;

/// <summary>
/// 	The UDTUIEventHandler class handles UI events of our UserDefinedTargets app
/// </summary>
public class UDTUIEventHandler : MonoBehaviour
{
}
