/*
 * Reports the Moon's entry into an eclipse zone when a collider tagged CelestBody enters. The moon
 * menu gets idEclipse and TypeEclipse, and the exercise gets TypeEclipse, each only while open.
 * FakeShadow is then shown or hidden according to EnableFakeShadow. On exit, only the moon menu is
 * told, and only the id is passed.
 */
using UnityEngine;

public class TriggerEclipsesMoon : MonoBehaviour {

    [Header("Eclipse properties")]
    public int idEclipse;
    public string TypeEclipse;
    public GameObject FakeShadow;
    public bool EnableFakeShadow;

    void OnTriggerEnter(Collider other) {
        if (other.tag == "CelestBody") {
            if (MenuMoonActivity.instance.state == Activity.State.OPENED)
                MenuMoonActivity.instance.OnMoonEclipseEnterTrigger(idEclipse, TypeEclipse);

            if (InteractiveExerciseActivity.instance.state == Activity.State.OPENED)
                InteractiveExerciseActivity.instance.SetEclipseKey(TypeEclipse);

            if (FakeShadow != null)
            {
                if (EnableFakeShadow)
                    FakeShadow.SetActive(true);
                else
                    FakeShadow.SetActive(false);
            } 
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.tag == "CelestBody") {
            if (MenuMoonActivity.instance.state == Activity.State.OPENED)
                MenuMoonActivity.instance.OnMoonEclipseEnterTriggerExit(idEclipse);
        }
    }

}
