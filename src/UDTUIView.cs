/*
 * Stores a camera focus mode and exposes a TappedToClose event that OnTappedToClose raises.
 * LoadView, UnLoadView and UpdateUI have no effect.
 */
using System;
using Vuforia;
using UnityEngine;


/// <summary>
/// 	The UDTUIView class handles our UI logics of our UserDefinedTargets app.
/// </summary>
public class UDTUIView : MonoBehaviour
{
    public event Action TappedToClose;

    private CameraDevice.FocusMode mFocusMode;

    public CameraDevice.FocusMode FocusMode
    {
        get
        {
            return mFocusMode;
        }
        set
        {
            mFocusMode = value;
        }
    }

    public void LoadView()
    {
    }

    public void UnLoadView()
    {
    }

    public void UpdateUI(bool tf)
    {
        if (!tf)
            return;
    }
    
    public void OnTappedToClose()
    {
        // The null check keeps OnTappedToClose from throwing when nothing has subscribed.
        if (TappedToClose != null)
            TappedToClose();
    }
}
