/*
 * Turns each comet's object on and off on a repeating timer, keeping it visible for activeTime
 * seconds and hidden for inactiveTime seconds.
 */
using UnityEngine;

public class CometController : MonoBehaviour
{
    [System.Serializable]
    public class comet
    {
        public GameObject cometObject;
        public float activeTime = 6.0f;
        public float inactiveTime = 12.0f;
        [HideInInspector]
        public float nextTrigerTimer;
        [HideInInspector]
        public bool isActive = true;
    }
    public comet[] cometss = new comet[2];

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        foreach (CometController.comet curComet in cometss)
        {
            // nextTrigerTimer starts at 0 with isActive true, so the first Update with Time.time
            // above zero hides each comet. With the defaults, it then reappears 12 seconds later
            // and stays for 6.
            if (Time.time > curComet.nextTrigerTimer)
            {
                if (curComet.isActive)
                {
                    curComet.nextTrigerTimer = Time.time + curComet.inactiveTime;
                }
                else
                {
                    curComet.nextTrigerTimer = Time.time + curComet.activeTime;
                }
                curComet.cometObject.SetActive(!curComet.isActive);
                curComet.isActive = !curComet.isActive;
            }
        }
    }
}
