/*
 * Turns the assigned camera toward the chosen target every frame until CameraClearTarget sets it
 * to null; CameraSetTargetID picks the target from CameraTargets by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraLookAtSystem : MonoBehaviour
{
    public GameObject camera;
    private GameObject target = null;
    public List<GameObject> CameraTargets = new List<GameObject>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            camera.transform.LookAt(target.transform.position);
        }
    }

    public void CameraClearTarget()
    {
        target = null;
    }
    public void CameraSetTargetID(int id)
    {
        // id must be a valid index into CameraTargets, or the List indexer throws.
        target = CameraTargets[id];
    }
}
