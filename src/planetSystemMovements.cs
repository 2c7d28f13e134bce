/*
 * Spins a planet about its parent's up axis every frame and sets the parent's orbit speed;
 * rotation can be paused and then restored.
 */
using UnityEngine;

public class planetSystemMovements : MonoBehaviour {

    public float relRotSpeed;
    private float lastrelRotSpeed;
    
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        
        transform.Rotate(transform.parent.up ,relRotSpeed * Time.deltaTime);
        
	}

    public void enableRotation(bool enable)
    {
        if (!enable)
        {
            // The current speed is saved so that enabling again restores it instead of a fixed
            // value; a second disable keeps the speed saved by the first.
            if (relRotSpeed != 0.0f)
                lastrelRotSpeed = relRotSpeed;
            relRotSpeed = 0.0f;
        }
        else if (relRotSpeed == 0.0f)
        {
            relRotSpeed = lastrelRotSpeed;
        }
            
    }

    public void setSpeeds(float relativeRotationSpeed, float relativeOrbitSpeed)
    {
        gameObject.transform.parent.GetComponent<OrbitMovement>().orbitSpeed = relativeOrbitSpeed;
        
        // Objects whose name contains "venus" keep the given sign and all others get it negated,
        // so Venus spins opposite to the rest.
        if (gameObject.name.Contains("venus"))
        {
            relRotSpeed = relativeRotationSpeed;
        }
        else
        {
            relRotSpeed = -relativeRotationSpeed;
        }

            
        
    }
}
