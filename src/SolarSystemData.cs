/*
 * Loads celestial body data from a CSV file into a static table keyed by id and serves lookups
 * from it. CacheDataAndInstantiation must run before GetCelestByID, which otherwise finds nothing
 * and logs a warning; each CSV column describes one body, read row by row into a CelestBody.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public static class  SolarSystemData{
	static public Dictionary<string, CelestBody> CelestBodys = new Dictionary<string, CelestBody>();
	static List<CelestBody> listPlanets = new List<CelestBody>();
	public static CelestBody GetCelestByID(string id){
		// The argument is lowercased but stored keys are kept as the CSV gives them, so a lookup
		// only matches ids stored in lower case.
		string idL = id.ToLower ();
		if(CelestBodys.ContainsKey(idL)){
			return CelestBodys [idL];
		}else{
			Debug.LogWarning ("No se pudo encontrar: "+id);
		}
		return null;
	}
	public static void CacheDataAndInstantiation( string planetsDataFile){
		cachePlanets (planetsDataFile);
	}
	private static float parseStringToFloat(string element){
		float vf = 0;
		string trimmed = element.Trim ();
		try{
			// On failure TryParse leaves vf at 0, so an empty or malformed cell reads as 0;
			// invariant culture with thousands allowed turns "1,234.5" into 1234.5.
			float.TryParse(trimmed, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out vf);
		}catch( Exception e){
			Debug.Log(" Exception parseStringToFloat "+e);
		}
		return vf;
	}
	private static int parseStringToInt(string element){
		int vi = 0;
		string trimmed = element.Trim ();
		try{
			// Unlike the float parser this uses the current culture; a bad cell also gives 0.
			int.TryParse(trimmed, out vi);
		}catch( Exception e){
			Debug.Log(" Exception parseStringToInt "+e);
		}
		
		return vi;
		
	}
	private static void cachePlanets(string file) {

		MatrixParserCSV.Instance.file = file;

		
		List<string> result = MatrixParserCSV.Instance.getColumsKeys ();
		foreach (var item in result) {
			List<string> elementos = MatrixParserCSV.Instance.getValuesFromColumn (item.Trim ());
			
			CelestBody celestbody = new CelestBody ();
			
			// Row 1 is the id and row 2 the type; rows 3 and 10 are skipped, and a column shorter
			// than 25 rows throws on indexing.
			celestbody.IdCelestBody = elementos [1].Trim ();
			
			string nombre = elementos [1].Trim ();
			char[] letra = nombre.ToCharArray ();
			// The display name capitalizes the first letter, so "earth" becomes "Earth"; an id of
			// one character or none gives an empty name.
			if (letra.Length > 1) {
				string letraUpParse = letra [0].ToString ();
				letraUpParse = letraUpParse.ToUpper ();
				celestbody.NameCelestBody = letraUpParse + nombre.Substring (1);
			} else {
				celestbody.NameCelestBody = string.Empty;
			}
			

			
			string tipo = elementos [2].Trim ();
			if (tipo == "Star") {
				celestbody.CelesteType = CelestBody.CelesteTypeEnum.Star;
			} else if (tipo == "SolidPlanet") {
				celestbody.CelesteType = CelestBody.CelesteTypeEnum.SolidPlanet;
			} else if (tipo == "Satellite") {
				celestbody.CelesteType = CelestBody.CelesteTypeEnum.Satellite;
			} else if (tipo == "DwarfPlanet") {
				celestbody.CelesteType = CelestBody.CelesteTypeEnum.DwarfPlanet;
			} else if (tipo == "GasGiant") {
				celestbody.CelesteType = CelestBody.CelesteTypeEnum.GasGiant;
			}
			
			
			celestbody.DistToEarth = parseStringToFloat (elementos [4]);
			
			
			
			celestbody.DistToSun = parseStringToFloat (elementos [5]);
			
			
			
			celestbody.DistUA = parseStringToFloat (elementos [6]);
			
			
			
			celestbody.NumberSatellites = parseStringToInt (elementos [7]);
			

			
			float orbitalPeriod = parseStringToFloat (elementos [8]);
			// Days are rounded down, e.g. 365.26 becomes 365.
			celestbody.OrbitalPeriodDays = Mathf.FloorToInt (orbitalPeriod);
			
			
			
			celestbody.AverageOrbitalSpeedKMS = parseStringToFloat (elementos [9]);
			
			
			
			celestbody.Mass = parseStringToFloat (elementos [11]);
			

			
			celestbody.MassComparedEarth = parseStringToFloat (elementos [12]);
			

			
			celestbody.VolumeEarths = parseStringToFloat (elementos [13]);



            celestbody.SurfaceGravity = parseStringToFloat (elementos [14]);

	
			celestbody.GravityComparedEarth = parseStringToFloat (elementos [15]);
		
	
			celestbody.EscapeSpeedKMS = parseStringToFloat (elementos [16]);
			

			
			celestbody.AxialTilt = parseStringToFloat (elementos [17]);
		
	
			celestbody.RadiusKM = parseStringToFloat (elementos [18]);
		

			
			celestbody.RadiusComparedToEarthKM = parseStringToFloat (elementos [19]);
		

			
			celestbody.SiderealRotationPeriod = parseStringToFloat (elementos [20]);
		
			
			celestbody.TemperatureCelsiusMED = parseStringToFloat (elementos [21]);
		
	
			celestbody.TemperatureCelsiusMAX = parseStringToFloat (elementos [22]);
		

			
			celestbody.TemperatureCelsiusMIN = parseStringToFloat (elementos [23]);
			

			
			celestbody.OrbitalLenght = parseStringToFloat (elementos [24]);
			
			
			
			Vector3 axis = Vector3.zero;
			// The axial tilt becomes a negated rotation about z: a tilt of 23.44 gives Euler (0,
			// 0, -23.44).
			axis.z = -celestbody.AxialTilt;
			celestbody.OriginalRotation = Quaternion.Euler (axis);
			
			listPlanets.Add (celestbody);
			
			// Dictionary.Add throws on a repeated id, so a duplicate id in the file, or loading
			// into the already filled table again, raises an exception.
			CelestBodys.Add(celestbody.IdCelestBody, celestbody);
			
		}
	}
}
