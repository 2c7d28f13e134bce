/*
 * Toggles the loading window by activating or deactivating its direct children, while the root
 * object stays active so GameObject.Find can still locate it by name.
 */
using UnityEngine;

public class LoadingWindowGUI : MonoBehaviour {

    public UILabel connectingLabel;

    void Start()
    {
        connectingLabel.text = Language.Get("loading_connecting_txt", "Cloud");
    }

    public void show()
	{
        for (int i = 0; i < transform.childCount; ++i) {
         
            transform.GetChild(i).gameObject.SetActive(true);
        }
	}

	public void hide()
    {
        for (int i = 0; i < transform.childCount; ++i) {
        
            transform.GetChild(i).gameObject.SetActive(false);
        }
	}

}
