/*
 * A full-screen loading panel that stores itself as the static instance in Awake, anchors to the
 * NGUI root with zero offsets, and starts hidden.
 */
using UnityEngine;

public class LoadingScreenAppGUI : Gui
{
    public UILabel loading_text;
    public UITexture loading_texture;

    static LoadingScreenAppGUI _instance;

    protected override void Awake()
    {
        _instance = this;

        GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), 0, 0, 0, 0);
        hide();
    }

    public static LoadingScreenAppGUI instance
    {
        get { return _instance; }
    }

    public override void show()
    {
        base.show();
    }
}
