/*
 * Shows a loading backdrop and loads AppScene asynchronously, keeping the GAv3 and CommonData
 * objects alive across the scene switch.
 */
using UnityEngine;
using System.Collections;

public class LoadMainScene : MonoBehaviour {

    public Launcher_LoadAd adLoaderScene;

    public UnityEngine.UI.Text textLabel, textLabelNoAd;
    private int progress;
    public int indexLevel = 1;

    public UnityEngine.UI.Image imageBG;
    private Sprite spriteBG;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        if (CommonData.instance != null && CommonData.instance.loadSceneBGSprite != null)
        {
            spriteBG = CommonData.instance.loadSceneBGSprite;
            imageBG.sprite = spriteBG;
        }
        // The coroutine's first wait is half a second, so the DontDestroyOnLoad calls below run
        // before the load starts.
        StartCoroutine(LoadScene());

        DontDestroyOnLoad(GameObject.Find("GAv3"));
        DontDestroyOnLoad(GameObject.Find("CommonData"));
    }

    IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(0.5f);
        AsyncOperation async = Application.LoadLevelAsync("AppScene");
        yield return new WaitForSeconds(0.1f);
        while (!async.isDone)
        {
            // Turns the load progress into a whole percentage; for example, async.progress 0.42
            // gives 42.
            progress = (int)(async.progress * 100);
            yield return null;
        }
    }
}
