/*
 * Sets each planet's spin and orbit speeds from a time multiplier, and switches lights and halos
 * for augmented reality and selection. Each planet's data is found in SolarSystemData.CelestBodys
 * by the planet object's name. Its orbit length comes from the OrbitMovement spline on the
 * planet's parent.
 */
using UnityEngine;

public class SolarSystemController : MonoBehaviour
{
    public Material defaultOrbitMat;
    public Material selectedOrbitMat;

    int _timeMultiplier = 0;

    public GameObject[] _planetObjects = new GameObject[8];

    void Awake()
    {
    }

    void Start()
    {
    }

    public void setMultiplier(long mult)
    {
        // Shifting right by 8 divides by 256 and rounds down, so 2560 becomes 10 and any
        // multiplier from 0 to 255 gives zero speeds.
        mult >>= 8;
        float rotSpeed, orbitSpeed;
        for (int i = 0; i < _planetObjects.Length; i++)
        {
            if (_planetObjects[i] != null)
            {

                // With a rotation period of 1 and a shifted multiplier of 10, this gives 360 / 14
                // × 10, about 257. Clamping caps it at 800 and turns negative results into 0.
                rotSpeed = 360f / (SolarSystemData.CelestBodys[_planetObjects[i].name].SiderealRotationPeriod * 14f) * mult;
                // The orbit speed is the spline length divided by (period days × 337), times the
                // multiplier. It is made positive but, unlike the spin speed, not clamped.
                orbitSpeed = Mathf.Abs(_planetObjects[i].transform.parent.GetComponent<OrbitMovement>().m_spline.Spline.Length / (SolarSystemData.CelestBodys[_planetObjects[i].name].OrbitalPeriodDays * 337) * mult);
                rotSpeed = Mathf.Clamp(rotSpeed, 0, 800);
                _planetObjects[i].GetComponent<planetSystemMovements>().setSpeeds(rotSpeed, orbitSpeed);
            }
        }
    }

    public void PrepareForRA()
    {
        GameObject currentObject = transform.Find("sun").gameObject;

        (currentObject.GetComponent("Halo") as Behaviour).enabled = false;
        currentObject.transform.FindChild("Point light").gameObject.SetActive(false);
        GameObject directionalLight = transform.Find("Directional light").gameObject;
        directionalLight.SetActive(false);
    }

    public void enablePlanetsRotation(bool enable)
    {
        for (int i = 0; i < _planetObjects.Length; i++)
        {
            if (_planetObjects[i] != null)
            {
                _planetObjects[i].GetComponent<planetSystemMovements>().enableRotation(enable);
            }
        }
    }

    public void ActivePlanetHalo (int id, bool active) {
        if (id > -1 && id < 8) {
            (_planetObjects[id].transform.parent.GetComponent ("Halo") as Behaviour).enabled = active;
        }
    }
}
