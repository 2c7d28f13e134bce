/*
 * Each frame, eases this position toward target by a smooth × deltaTime share of the gap.
 */
using UnityEngine;

public class LookAt_insideanimation : MonoBehaviour 
{
	public Transform target;
	public float smooth = 5;

	void Update () {	
		transform.position = Vector3.Lerp (transform.position, target.position, Time.deltaTime*smooth);
	}
}
