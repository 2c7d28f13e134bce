/*
 * Full-screen debug panel that is stretched to the UI root and hidden in Awake; every show turns
 * all three label backgrounds off.
 */
using UnityEngine;

public class DebugGUI : Gui {
    public GameObject Background0;
    public UILabel LabelDebug0;

    public GameObject Background1;
    public UILabel LabelDebug1;

    public GameObject Background2;
    public UILabel LabelDebug2;

    protected override void Awake()
    {
        base.Awake();
        // Zero offsets on every side make the panel's anchors fill the root object.
        GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject).gameObject, 0, 0, 0, 0);

        hide();
    }

    public override void show()
    {
        base.show();
        Background0.SetActive(false);
        Background1.SetActive(false);
        Background2.SetActive(false);
    }

    public override void hide()
    {
        base.hide();
    }
}
