/*
 * Lays out the update prompt. refresh fills the version and the localised texts and, depending on
 * optional, decides whether Join or Quit is drawn in front. initButtons then points each button at
 * a target object and the method name to send. The three-argument form wires Quit as well, while
 * the two-argument form leaves Quit untouched.
 */
using UnityEngine;

public class UpdateWindowGUI : Gui {

    public GameObject button;
    public UILabel TitleLabel;
    public UILabel SubTitleLabel;

    public UILabel joinLabel;
    public UILabel updateLabel;
    public UILabel quitLabel;

    public UISprite joinFillSprite;
    public UISprite quitFillSprite;

    public UILabel versionLabel;

    public bool optional = true;
    private bool canQuit = true;
    // Use this for initialization

    protected override void Awake()
    {
        base.Awake();
    }

    public override void refresh()
    {
        base.refresh();

        // Written on every refresh, so a changed CurrentVersion appears on the next refresh.
        versionLabel.text = "V " + CommonData.instance.CurrentVersion;

        TitleLabel.text = Language.Get("update_title_txt", "Cloud");
        updateLabel.text = Language.Get("update_update_btn", "Cloud");

        if (optional)
        {
            SubTitleLabel.text = Language.Get("update_subtitle_optional_txt", "Cloud");
            joinLabel.text = Language.Get("update_continue_btn", "Cloud");
            // Depth sets the NGUI draw order. A depth of -15 pushes the Quit sprite and label
            // behind other widgets, while Join's sprite gets 5 and its label 6, so the text draws
            // over its button.
            transform.FindChildByName("QuitButton").GetComponent<UISprite>().depth = -15;
            quitLabel.depth = -15;
            transform.FindChildByName("JoinButton").GetComponent<UISprite>().depth = 5;
            joinLabel.depth = 6;
        }
        else
        {
            // A mandatory update sends Join behind with depth -15, so the player can only update,
            // or quit when canQuit is true.
            SubTitleLabel.text = Language.Get("update_subtitle_mandatory_txt", "Cloud");
            transform.FindChildByName("JoinButton").GetComponent<UISprite>().depth = -15;
            joinLabel.depth = -15;
            if (canQuit)
            {
                // Quit's text is set only on this branch; the optional branch leaves it as it was.
                quitLabel.text = Language.Get("update_quit_btn", "Cloud");

                transform.FindChildByName("QuitButton").GetComponent<UISprite>().depth = 5;
                quitLabel.depth = 6;
            }
            else
            {
                transform.FindChildByName("QuitButton").GetComponent<UISprite>().depth = -15;
                quitLabel.depth = -15;
                Vector3 newPos = transform.FindChildByName("UpdateButton").transform.position;
                // With Quit also hidden, Update moves to world x 0 and keeps its y and z.
                newPos.x = 0;
                transform.FindChildByName("UpdateButton").transform.position = newPos;

            }

        }


    }
    public void initButtons(GameObject target, string quitMessage, string updateMenuMessage, string joinMessage)
    {

        // Each lookup reuses the button field, so after this call it holds the Join button.
        button = transform.FindChildByName("QuitButton").gameObject;
        ButtonSendMessage bsm = button.GetComponent<ButtonSendMessage>();
        bsm.target = target;
        bsm.message = quitMessage;

        button = transform.FindChildByName("UpdateButton").gameObject;
        bsm = button.GetComponent<ButtonSendMessage>();
        bsm.target = target;
        bsm.message = updateMenuMessage;

        button = transform.FindChildByName("JoinButton").gameObject;
        bsm = button.GetComponent<ButtonSendMessage>();
        bsm.target = target;
        bsm.message = joinMessage;
    }

    public void initButtons(GameObject target, string updateMenuMessage, string joinMessage)
    {
        button = transform.FindChildByName("UpdateButton").gameObject;
        ButtonSendMessage bsm = button.GetComponent<ButtonSendMessage>();
        bsm.target = target;
        bsm.message = updateMenuMessage;
        button = transform.FindChildByName("JoinButton").gameObject;
        bsm = button.GetComponent<ButtonSendMessage>();
        bsm.target = target;
        bsm.message = joinMessage;
    }
}
