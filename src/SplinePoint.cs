/*
 * Marks a spline control point, drawing a yellow gizmo sphere of radius size.
 */
using UnityEngine;

public class SplinePoint : MonoBehaviour {
	public bool avaliable;
	public float size = 0.1f;

	void Start () {
		avaliable = true;
	}
	
	void OnDrawGizmos () {
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(transform.position, size);
	}
}
