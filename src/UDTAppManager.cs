using UnityEngine;

/// <summary>
/// 	The AppManager class is the main controller class of our UserDefinedTargets app.
///     It is responsible of initializing the application.
/// </summary>
public class UDTAppManager : AppManager
{
    private MyUserDefinedTargetEventHandler mTargetHandler;
    
    public override void InitManager ()
    {
        base.InitManager();
        //the main purpose of this class is to initialize the UDTEventHandler.
        //the UDTEventHandler manages and controls the functionality of the AR camera
        mTargetHandler = FindObjectOfType(typeof(MyUserDefinedTargetEventHandler)) as MyUserDefinedTargetEventHandler;
        mTargetHandler.Init();
    }
    
    public override void UpdateManager()
    {
        base.UpdateManager();
    }
}
