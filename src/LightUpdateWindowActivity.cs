/*
 * Runs the update prompt. On Awake it shows the UpdateWindowGUI, wires its buttons to send
 * quitCode, updateCode and joinCode to this object, and picks the store address for the current
 * platform. The update button opens that address, the join button hides the prompt and finishes
 * the activity, and the quit button closes the application.
 */
using UnityEngine;

public class LightUpdateWindowActivity : Activity
{

    protected static Activity _instance;
    UpdateWindowGUI updateWindowGUI_Control;
    WWW _downloaded_Web;
    string URL_UPDATE = "https://apps.example/artist/store-publisher/id0000000000?l=es";

    private bool canQuit = true;

    public static LightUpdateWindowActivity instance
    {
        // Resolved by name through Activity.getInstanceFromParent and cached in _instance.
        get { return (LightUpdateWindowActivity)Activity.getInstanceFromParent("LightUpdateWindowActivity", ref _instance); }
    }

    void Awake()
    {
        ActivityManager.getInstance().addActivityToExceptionList(this);
        updateWindowGUI_Control = GameObject.Find("UpdateWindowGUI").GetComponent<UpdateWindowGUI>();
        updateWindowGUI_Control.show();
        // The message strings are the names of this class's methods; when canQuit is true, the
        // Quit button is wired as well.
        if (canQuit)
            updateWindowGUI_Control.initButtons(this.gameObject, "quitCode", "updateCode", "joinCode");
        else
            updateWindowGUI_Control.initButtons(this.gameObject, "updateCode", "joinCode");
        // Platforms not listed keep the address the field starts with; on Android, the school
        // store address is used when IsSchoolVersion is set.
        switch (CommonData.instance.platform)
        {
            case CommonData.platform_Types.ANDROID:
                if (CommonData.instance.IsSchoolVersion)
                    URL_UPDATE = CommonData.instance.androidStoreSchool_URL;
                else
                    URL_UPDATE = CommonData.instance.androidStore_URL;
                break;
            case CommonData.platform_Types.IOS:
                URL_UPDATE = CommonData.instance.appStore_URL;
                break;
            case CommonData.platform_Types.WINDOWS_STORE:
                URL_UPDATE = CommonData.instance.windowsStore_URL;
                break;
        }
    }

    public override bool init()
    {
        if (!base.init())
            return false;

        updateWindowGUI_Control.show();

        Debug.Log("PANTALLA DE ACTUALIZAR ABIERTA");

        return true;

    }

    public override bool finish()
    {
        if (!base.finish())
            return false;

        updateWindowGUI_Control.hide();

        return true;
    }

    void updateCode()
    {
        Debug.Log("CARGAR PAGINA ITUNES/GOOGLE PLAY/MS STORE");
        //Descargar actualización 
        Application.OpenURL(URL_UPDATE);

    }
    void joinCode()
    {
        Debug.Log("CARGAR PANTALLA PRINCIPAL");
        // Shows the loading window before setPlatformBehaviour runs, then hides the prompt; finish
        // hides it again through the same call.
        CommonData.instance.ShowLoading();
        
        CommonData.instance.setPlatformBehaviour();
        updateWindowGUI_Control.hide();

        finish();
    }
    void quitCode()
    {
        Debug.Log("SALIR DE LA APP");
        Application.Quit();
    }
}
