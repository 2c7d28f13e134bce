/*
 * Holds the data shown for one celestial body, plus handles to its scene object and lights. Most
 * properties plainly store values. The name and description are instead built on each read, by
 * looking up a key made from IdCelestBody in the localization tables. AsignFromCelest copies the
 * data from another instance but leaves the scene handles alone. This lets a record be filled from
 * shared data while keeping its own object. The transform helpers act only when InnerCelestBody is
 * set and do nothing otherwise.
 */
using UnityEngine;


public class CelestBody {

    private string idCelestBody;
    public string IdCelestBody {
        get {
            return idCelestBody;
        }
        set {
            idCelestBody = value;
        }
    }
    private string nameCelestBody;
    /// <summary>
    /// The getter ignores the stored name and returns the "Names" table entry for IdCelestBody plus
    /// "name"; for an id "earth" the key is "earthname".
    /// </summary>
    public string NameCelestBody{ 
        get {
            string nameCelest = idCelestBody + "name";
            return Language.Get (nameCelest, "Names");
        } 
        set {
            nameCelestBody = value; 
        } 
    }

    public enum CelesteTypeEnum {
        Star,
        SolidPlanet,
        Satellite,
        GasGiant,
        DwarfPlanet
    }

    private CelesteTypeEnum celesteType;
    public CelesteTypeEnum CelesteType{ 
        get {
            return celesteType;
        } 
        set {
            celesteType = value; 
        } 
    }

    private string description;
    /// <summary>
    /// Reads the "Planets_Menu" table entry for IdCelestBody plus "desc" and keeps it in the field,
    /// so a value given to the setter is replaced on the next read.
    /// </summary>
    public string Description {
        get {
            string descr = idCelestBody + "desc";
            description = Language.Get(descr, "Planets_Menu");
            return description;
        }
        set {
            description = value;
        }
    }

    private float distToEarth;
    public float DistToEarth{ 
        get {
            return distToEarth;
        } 
        set {
            distToEarth = value; 
        } 
    }

    private float distToSun;
    public float DistToSun{ 
        get {
            return distToSun;
        } 
        set {
            distToSun = value; 
        } 
    }

    private float distUA;
    public float DistUA{ 
        get {
            return distUA;
        } 
        set {
            distUA = value; 
        } 
    }

    private int numberSatellites;
    public int NumberSatellites{ 
        get {
            return numberSatellites;
        } 
        set {
            numberSatellites = value; 
        } 
    }

    private int orbitalPeriodDays;
    public int OrbitalPeriodDays{ 
        get {
            return orbitalPeriodDays;
        } 
        set {
            orbitalPeriodDays = value; 
        } 
    }

    private float averageOrbitalSpeedKMS;
    public float AverageOrbitalSpeedKMS{ 
        get {
            return averageOrbitalSpeedKMS;
        } 
        set {
            averageOrbitalSpeedKMS = value; 
        } 
    }

    private float mass;
    public float Mass{ 
        get {
            return mass;
        } 
        set {
            mass = value; 
        } 
    }


    private float massComparedEarth;
    public float MassComparedEarth{ 
        get {
            return massComparedEarth;
        } 
        set {
            massComparedEarth = value; 
        } 
    }

    private float volumeEarths;
    public float VolumeEarths{ 
        get {
            return volumeEarths;
        } 
        set {
            volumeEarths = value; 
        } 
    }

    private float surfaceGravity;
    public float SurfaceGravity{ 
        get {
            return surfaceGravity;
        } 
        set {
            surfaceGravity = value; 
        } 
    }

    private float gravityComparedEarth;
    public float GravityComparedEarth{ 
        get {
            return gravityComparedEarth;
        } 
        set {
            gravityComparedEarth = value; 
        } 
    }

    private float escapeSpeedKMS;
    public float EscapeSpeedKMS{ 
        get {
            return escapeSpeedKMS;
        } 
        set {
            escapeSpeedKMS = value; 
        } 
    }

    private float axialTilt;
    public float AxialTilt{ 
        get {
            return axialTilt;
        } 
        set {
            axialTilt = value; 
        } 
    }

    private float radiusKM;
    public float RadiusKM{ 
        get {
            return radiusKM;
        } 
        set {
            radiusKM = value; 
        } 
    }

    private float radiusComparedToEarthKM;
    public float RadiusComparedToEarthKM{ 
        get {
            return radiusComparedToEarthKM;
        } 
        set {
            radiusComparedToEarthKM = value; 
        } 
    }

    private float siderealRotationPeriod;
    public float  SiderealRotationPeriod{ 
        get {
            return siderealRotationPeriod;
        } 
        set {
            siderealRotationPeriod = value; 
        } 
    }

    private float temperatureCelsiusMED;
    public float TemperatureCelsiusMED{ 
        get {
            return temperatureCelsiusMED;
        } 
        set {
            temperatureCelsiusMED = value; 
        } 
    }

    private float temperatureCelsiusMAX;
    public float TemperatureCelsiusMAX{ 
		get {
			return temperatureCelsiusMAX;
		} 
		set {
			temperatureCelsiusMAX = value; 
		} 
	}

	private float temperatureCelsiusMIN;
    public float TemperatureCelsiusMIN{ 
        get {
            return temperatureCelsiusMIN;
        } 
        set {
            temperatureCelsiusMIN = value; 
        } 
    }

    private float orbitalLenght;
    public float OrbitalLenght{ 
        get {
            return orbitalLenght;
        } 
        set {
            orbitalLenght = value; 
        } 
    }

/*	Prefabs	*/
    private GameObject innerCelestBody;
    /// <summary>
    /// The scene object that the position, rotation and scale helpers move; while it is null those
    /// helpers do nothing.
    /// </summary>
    public GameObject InnerCelestBody {
        get {
            return innerCelestBody;
        }
        set {
            innerCelestBody = value;
        }
    }

/*	Initial configurations	*/
    private Quaternion originalRotation;

    /// <summary>
    /// The local rotation that ResetRotation puts back on InnerCelestBody.
    /// </summary>
    public Quaternion OriginalRotation {
        get {
            return originalRotation;
        }
        set {
            originalRotation = value;
        }
    }

/* ligths */
    private GameObject ligths;
    /// <summary>
    /// Object switched by EnableLigths and DisableLights; while null, both do nothing.
    /// </summary>
    public GameObject Ligths {
        get {
            return ligths;
        }
        set {
            ligths = value;
        }
    }

    /// <summary>
    /// Copies every data field, reading the private name field so the localized getter is bypassed.
    /// It does not copy the description, which is looked up again on read anyway. InnerCelestBody,
    /// OriginalRotation and Ligths stay as they were, so the copy keeps its own scene object.
    /// </summary>
    public void AsignFromCelest(CelestBody other) {
        idCelestBody = other.IdCelestBody;
        nameCelestBody = other.nameCelestBody;
        celesteType = other.CelesteType;
        distToEarth = other.DistToEarth;
        distToSun = other.DistToSun;
        distUA = other.DistUA;
        numberSatellites = other.NumberSatellites;
        orbitalPeriodDays = other.OrbitalPeriodDays;
        averageOrbitalSpeedKMS = other.averageOrbitalSpeedKMS;
        mass = other.Mass;
        massComparedEarth = other.MassComparedEarth;
        volumeEarths = other.VolumeEarths;
        surfaceGravity = other.SurfaceGravity;
        gravityComparedEarth = other.GravityComparedEarth;
        escapeSpeedKMS = other.EscapeSpeedKMS;
        axialTilt = other.AxialTilt;
        radiusKM = other.RadiusKM;
        radiusComparedToEarthKM = other.RadiusComparedToEarthKM;
        siderealRotationPeriod = other.SiderealRotationPeriod;
        temperatureCelsiusMED = other.TemperatureCelsiusMED;
		temperatureCelsiusMAX = other.TemperatureCelsiusMAX;
		temperatureCelsiusMIN = other.TemperatureCelsiusMIN;
        orbitalLenght = other.OrbitalLenght;
    }

    /// <summary>
    /// The position is local, so it is relative to the inner body's parent.
    /// </summary>
    public void LocateInnerToPoint(Vector3 newPos) {
        if (innerCelestBody != null) {
            innerCelestBody.transform.localPosition = newPos;
        }
    }
		
	public void ResetRotation() {
        if (innerCelestBody != null) {
            innerCelestBody.transform.localRotation = originalRotation;
		}
	}

    /// <summary>
    /// Applies the same factor on all three axes; for example, 0.5 makes the body half size in each
    /// direction.
    /// </summary>
    public void Scale(float newScale) {
        if (innerCelestBody != null) {
            innerCelestBody.transform.localScale = new Vector3(newScale, newScale, newScale);
        }
    }

    public void EnableLigths() {
        if (ligths != null) {
            ligths.SetActive(true);
        }
    }

    public void DisableLights() {
        if (ligths != null) {
            ligths.SetActive(false);
        }
    }
}
