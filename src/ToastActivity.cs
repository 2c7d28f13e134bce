/*
 * Shows a timed toast through the scene's ToastGUI object. One lazily created instance registers
 * with ActivityManager. init restarts the timer coroutine, so calling it again gives a fresh full
 * duration. When the time runs out, the coroutine calls finish, which hides the GUI and marks the
 * activity closed only if the base finish returns true.
 */
using UnityEngine;
using System.Collections;

public class ToastActivity : Activity 
{
  #region Constants
  protected static ToastActivity _instance;
  
  private ToastGUI Toast_GUI;
  
  public static readonly float LENGHT_SHORT = 2f;
  public static readonly float LENGHT_LONG = 4f;

  /// <summary>
  /// Duration in seconds, read once when each timer coroutine starts; LENGHT_SHORT is 2 and
  /// LENGHT_LONG is 4.
  /// </summary>
  public float duration = LENGHT_SHORT;
    #endregion
  
    #region public methods 
  public string text
  {  
	get { return Toast_GUI.text; }
	set { Toast_GUI.text = value; }  
  }
  
  public static new ToastActivity getInstance()
  {
    if(_instance == null) 
    {
      // AddComponent runs Awake at once, so Toast_GUI is found before the instance is registered.
      _instance = new GameObject("ToastActivity").AddComponent<ToastActivity>();
      ActivityManager.getInstance().register(_instance);
      Activity.moveToActivitiesGroup(_instance);
    }
    return _instance;
  }
  
  public override bool init()
  {
    // Stopping earlier timers keeps an older toast's countdown from closing this one early.
    StopAllCoroutines();
    
    Toast_GUI.show();
    
    StartCoroutine(finishCoroutine());
    
    setState = State.OPENED;
    
    return false;
  }
  
  public override bool finish()
  {
    if(!base.finish()) return false;
    
    Toast_GUI.hide();
    
    setState = State.CLOSED;
    
    return true;
  }
  
  public IEnumerator finishCoroutine()
  {
	float co_time = 0;
	float co_duration = duration;
	
    while (co_time < co_duration)
    {
      yield return new WaitForEndOfFrame();
      co_time += Time.deltaTime;
    }
    
    this.finish();
    yield break;
  }
  
    #endregion
  
    #region Unity callbacks
  void Awake()
  {
    // A scene object named "ToastGUI" must exist when the instance is first created.
    Toast_GUI = GameObject.Find("ToastGUI").GetComponent<ToastGUI>();
  }
    #endregion
}
