/*
 * Spins a planet about its parent's up axis while rotation is enabled, and starts or stops the
 * parent's orbit through its OrbitMovement.
 */
using UnityEngine;

public class planetSeasonsMovements : MonoBehaviour {

    public float relRotSpeed;

    private bool isEnableRotation;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(isEnableRotation)
            transform.Rotate(transform.parent.up, relRotSpeed * Time.deltaTime);
	}

    public void enableRotation(bool b)
    {
        isEnableRotation = b;
        if (b)
        {
            // Enabling always sets a fixed -25 degrees per second, overwriting any inspector
            // value.
            relRotSpeed = -25f;
        }
        else
        {
            relRotSpeed = 0;
        }
    }

    public void enableTranslation(bool b)
    {
        if (b)
        {
            gameObject.transform.parent.GetComponent<OrbitMovement>().orbitSpeed = 10f;
        }
        else
        {
            gameObject.transform.parent.GetComponent<OrbitMovement>().orbitSpeed = 0f;
        }
    }
}
