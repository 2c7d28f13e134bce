/*
 * Moves the object along a Bezier spline by advancing an iterator a speed-scaled amount each frame
 * and copying its world position.
 */
using UnityEngine;

public class OrbitMovement : MonoBehaviour {
	public BezierSplineComponent m_spline;
	public float orbitSpeed;

	private BaseSpline.SplineIterator m_iter;

	void Awake() {
		m_iter = m_spline.Spline.GetIterator();
		// Binding the spline's transform makes GetPosition return positions that follow the spline
		// object's placement.
		m_iter.SetTransform(m_spline.transform);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Multiplying by deltaTime makes orbitSpeed a rate per second rather than per frame.
		m_iter.Iterate(orbitSpeed*Time.deltaTime);
		transform.position = m_iter.GetPosition();	
	}
}
