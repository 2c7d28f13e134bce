/*
 * Finds the LoadingWindowGUI by name in Awake. In Start it hands that window's show and hide to
 * CommonData's ShowLoading and HideLoading delegates, so other code can toggle the loading window
 * without holding a reference to it.
 */
using UnityEngine;

public class LightLauncherGUIController : MonoBehaviour
{
    LoadingWindowGUI _loadingWindowGUI_Control;

    void Awake()
    {
        _loadingWindowGUI_Control = GameObject.Find("LoadingWindowGUI").GetComponent<LoadingWindowGUI>();
    }

    void Start()
    {
        CommonData.instance.ShowLoading = ShowLoading;
        CommonData.instance.HideLoading = HideLoading;
    }

    void ShowLoading()
    {
        _loadingWindowGUI_Control.show();
    }

    void HideLoading()
    {
        if (_loadingWindowGUI_Control != null)
            _loadingWindowGUI_Control.hide();
    }
}
