/*
 * Full-screen loading overlay that spins an object while shown. show writes the localized text and
 * restarts the spin from no rotation. hide stops the spin, and Update turns the elapsed angle into
 * a z rotation.
 */
using UnityEngine;

public class LoadingScreenGUI : Gui {

    public GameObject RotateObject;
    public UILabel labelLoading;

    float zRotation;
    bool startRotation;

    protected override void Awake()
    {
        base.Awake();
        GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject).gameObject, 0, 0, 0, 0);
        hide();
    }

    public override void show()
    {
        base.show();

        labelLoading.text = Language.Get("loading_simple_text", "Launcher");

        zRotation = 0;
        RotateObject.transform.rotation = Quaternion.identity;
        startRotation = true;
    }

    public override void hide()
    {
        startRotation = false;
        base.hide();
        
    }

    public override void refresh()
    {
        base.refresh();
    }

    void Update()
    {
        if (startRotation)
        {
            zRotation += Time.deltaTime;
            // zRotation grows one radian per second: after 1 second it is about 57.3 degrees, so
            // one full turn takes about 6.28 seconds.
            RotateObject.transform.rotation = Quaternion.Euler(0, 0, zRotation * Mathf.Rad2Deg);
        }
    }
}
