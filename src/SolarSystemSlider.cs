/*
 * Turns a UI slider value into a translation speed for the SolarSystemController found at Start:
 * setTraslationSpeed computes it, UpdateSlider passes it on and getTraslationSpeed labels it in
 * whole millions.
 */
using UnityEngine;

public class SolarSystemSlider : MonoBehaviour 
{
    private SolarSystemController _solarSystemController;
    private UISlider _slider;
	private float incrementFactor;
	private long traslationSpeed;
	
	// Use this for initialization
	void Start () 
    {
        _solarSystemController = GameObject.Find("/Systems").transform.FindChildByName("SolarSystem").GetComponent<SolarSystemController>();
        _slider = this.gameObject.GetComponent<UISlider>();
    }
	
	//Descripcion: Establece la velocidad de tralcion de los planetas en el sistema solar
	public void setTraslationSpeed(){
		incrementFactor = 0.00000002f;
		if (_slider.value == 0) {
			traslationSpeed = 1;
		}else{
			// Speed is the value divided by 2e-8, e.g. 0.5 gives about 25,000,000, labelled 25; a
			// value of 0 gives 1, though resetAll sets 0.
			traslationSpeed = (long)(_slider.value/incrementFactor);
		}
	}

	public void resetAll(){
		traslationSpeed = 0;
		_slider.value = 0;
	}

	public void UpdateSlider(){
		_solarSystemController.setMultiplier(traslationSpeed);
	}
	
	public void onPressSystemSlider(){
	}
	
	public void onReleaseSystemSlider(){
	}
	
	public void getTraslationSpeed(UILabel label){
		int x = (int) traslationSpeed/1000000;
		label.text =x.ToString();
	}
	
}
