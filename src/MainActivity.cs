/*
 * Root activity: it adds itself to ActivityManager's exception list, opens the main solar-system
 * menu on start, maps the escape key to back navigation, and in debug mode appends error logs to a
 * file.
 */
using System.IO;
using UnityEngine;

public class MainActivity : Activity
{
	protected static Activity _instance;
	public static MainActivity instance
	{
		get { return (MainActivity) MainActivity.getInstanceFromParent("MainActivity", ref _instance); }
	}

	void Awake()
	{
		ActivityManager.getInstance().addActivityToExceptionList(this);
	}
	
	void Start()
	{
		MainMenuSolarSystemActivity.instance.init();
	}
	
	void Update()
	{
		if (Input.GetKeyDown("escape"))
			ActivityManager.getInstance().back();
	}
	
	public override bool init()
	{
		if (base.init())
		{
			setState = State.OPENED;
			return true;
		}
		else
			return false;
	}

	#region debugErrors

	void OnEnable() 
	{
		// The log handler is registered only in debug mode and removed again on disable.
		if (Main.IsDebugMode)
			Application.RegisterLogCallback(new Application.LogCallback(HandleLog));
	}

	void OnDisable() 
	{
		if (Main.IsDebugMode)
			Application.RegisterLogCallback(null);
	}

	void HandleLog(string logString, string stackTrace, LogType type)
	{
		string path = Application.persistentDataPath + "/logErrors.txt";

		// Only Error entries are written, appended to logErrors.txt under persistentDataPath.
		if (type == LogType.Error)
		{
			using (StreamWriter sw = new StreamWriter(path, true))
			{
				string messageLog = "[ LOG WELLELOR ] " + logString;
				messageLog += "[ LOG trace ] " + stackTrace;
				sw.WriteLine(messageLog);
			}
		}			
	}

	#endregion
}
