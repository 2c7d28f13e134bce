/*
 * Runs the licence-key entry window. At start it fills the game title and icon from CommonData,
 * and refresh writes every localised text from the Cloud table. Its buttons only send messages:
 * each one calls the target object and method name that a controller passes to initButtons. So the
 * controller's own methods run on Enter, on contact and on accepting the popup.
 */
using UnityEngine;
using ArabicSupport;

public class KeyCodeWindowGUI : Gui
{
    public UILabel titleGame;

    public GameObject button;
    public UIInput keyCodeInput;
    public Color caretColor;
    public UILabel enterButtonLabel;
    public GameObject popUp;
    public UILabel popUpTitle;
    public UILabel popUpButton;
    public UIPopupList languagePopUpList;
    public UILabel languageLabel;
    public UILabel licenseTextDesc;
    public UITexture uitexture;
    public ButtonSendMessage buttonContactUs;

    private UILabel labelPassword;

    public UILabel labelLink;

    protected override void Awake()
    {
        base.Awake();

        keyCodeInput.caretColor = caretColor;
    }

    private void Start()
    {
        titleGame.text = CommonData.instance.ApplicationName.ToUpper();
        uitexture.mainTexture = CommonData.instance.icon144x;
        // Caches the input's first child label, so the input must keep that label at child index
        // 0.
        labelPassword = keyCodeInput.transform.GetChild(0).GetComponent<UILabel>();

    }

    void Update()
    {
    }

    public void initButtons(GameObject target, string enterkeyCode, string buyCode, string acceptButton)
    {

        // The button field is reused here, so after this method it holds the popup button, not the
        // Enter button.
        button = transform.FindChildByName("EnterButton").gameObject;
        ButtonSendMessage bsm = button.GetComponent<ButtonSendMessage>();
        bsm.target = target;
        bsm.message = enterkeyCode;
        buttonContactUs.target = target;
        buttonContactUs.message = buyCode;

        button = transform.FindChildByName("PopUpSprite").FindChildByName("PopUpButtonSprite").gameObject;
        bsm = button.GetComponent<ButtonSendMessage>();
        bsm.target = target;
        bsm.message = acceptButton;
    }

    public override void refresh()
    {
        languageLabel.text = Language.Get("main_language_txt", "Cloud");

        keyCodeInput.value = Language.Get("keyCodePCMAC_keyCode_txt", "Cloud");
        enterButtonLabel.text = Language.Get("keyCodePCMAC_enter_btn", "Cloud");
        licenseTextDesc.text = Language.Get("keyCodePCMAC_description_txt", "Cloud");

        // ForceFix runs after the description text is assigned, so it acts on the new language's
        // text.
        licenseTextDesc.GetComponent<ArabianThingie>().ForceFix();
        // This looks up the child label again instead of using labelPassword, so it works even if
        // refresh is called before Start.
        keyCodeInput.transform.GetChild(0).GetComponent<UILabel>().text = Language.Get("keyCodePCMAC_keyCode_txt", "Cloud");

        labelLink.text = Language.Get("keyCodePCMAC_clickHere", "Cloud");
    }
}
