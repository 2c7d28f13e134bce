/*
 * Appends each warning, error and exception Unity logs as one prefixed line to logErrors.txt under
 * the persistent data path, only while this component is enabled; stack traces are not written.
 */
using UnityEngine;
using System.IO;
using System;

public class DebugApp : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnEnable() {
		Application.RegisterLogCallback(HandleLog);
	}
	
	void OnDisable() {
		Application.RegisterLogCallback(null);
	}

	void HandleLog(string logString, string stackTrace, LogType type)
	{
		if(type == LogType.Error || type == LogType.Warning || type == LogType.Exception)
		{
			string nameFileResult = Application.persistentDataPath + "/" + "logErrors" + ".txt";
			
			using (StreamWriter sw = new StreamWriter(nameFileResult,true))
			{
				
				string titleError = "[ LOG WELLELOR ] " + logString;
				
				sw.WriteLine(titleError);
			}
		}
	}
}
