/*
 * On click, sets target active or inactive to match state; a null target is ignored.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a collider will allow you to activate or deactivate the target on click.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
    public GameObject target;
    public bool state = true;

    void OnClick () { if (target != null) NGUITools.SetActive(target, state); }
}
