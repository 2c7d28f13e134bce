/*
 * Detects one-shot swipes in four directions from pointer input and raises a delegate for each.
 * Callers enable directions through SubscribeSwipe or SubscribeSwipeUpDown on the lazily created
 * singleton. Update records the pointer position on press and compares it with the position on
 * release, both normalized by screen width. A direction fires once and then disables itself, so it
 * must be subscribed again to fire again. The static helpers read presses, releases and positions
 * from the three mouse buttons and from touches.
 */
using UnityEngine;
using System;

public class InputBase : MonoBehaviour
{
	public enum Normalize
	{
		NO,
		ABSOLUTE,				//This means the position will be normalized by weight and height (all screen)
		ASPECT_RATIO_X_AXIS,	//This  means the position will be normalized by width
		ASPECT_RATIO_Y_AXIS,	//This means the position will be normalized by height
	}

	public enum SwipeType {
		UP,
		DOWN,
		LEFT,
		RIGHT,
	}

	public delegate void Delegate ();
	private static InputBase _instance;

	public Delegate SwipeUp, SwipeDown, SwipeRight, SwipeLeft;

	public static InputBase instance
	{
		// On first access this creates a GameObject carrying the component and returns that same
		// component afterwards. If that object has been destroyed, Unity's null comparison makes a
		// new one.
		get
		{
			if(_instance != null) return _instance;

			GameObject go = new GameObject("InputBase");
			_instance = go.AddComponent<InputBase>();
			return _instance;
		}
	}

	//Swipe detection
	public bool swipeDetect
	{
		// Reads true while any direction is enabled; setting it enables or disables all four at
		// once.
		get { return (SwipeDetectUp || SwipeDetectDown || SwipeDetectLeft || SwipeDetectRight); }
		set { SwipeDetectUp = value; SwipeDetectDown = value; SwipeDetectLeft = value; SwipeDetectRight = value; }
	}

	Vector2 startPosition;
	bool SwipeDetectUp = false, SwipeDetectDown = false, SwipeDetectLeft = false, SwipeDetectRight = false;
	/// <summary>
	/// The threshold is in screen-width units, is shared by every direction, and is overwritten by
	/// each subscribe call.
	/// </summary>
	float minSwipeDist = 0.1f;


	public InputBase()
	{
	}


	void Update () {
		
		// Both points use X-axis normalization, so the threshold means the same distance
		// horizontally and vertically. With a 1000-pixel-wide screen and a threshold of 0.1, a
		// press at (500,300) and a release at (520,450) give deltaX 0.02 and deltaY 0.15. That is
		// over the threshold and mostly vertical, so SwipeUp fires if enabled.
		if(swipeDetect){
			if(GetTouchPress()) {
				startPosition = GetTouchPosition(Normalize.ASPECT_RATIO_X_AXIS);
			}else if(GetTouchRelease()){
				float deltaX = GetTouchPosition(Normalize.ASPECT_RATIO_X_AXIS).x - startPosition.x;
				float deltaY = GetTouchPosition(Normalize.ASPECT_RATIO_X_AXIS).y - startPosition.y;
				
				if(Mathf.Abs(deltaY)>minSwipeDist || Mathf.Abs(deltaX)>minSwipeDist){
					// The larger displacement picks the axis, and an exact tie counts as
					// horizontal.
					if(Mathf.Abs(deltaX) < Mathf.Abs(deltaY)){
						if (deltaY > 0 && SwipeDetectUp){
							// Clearing the flag before invoking makes the subscription one-shot
							// and lets the callback subscribe again.
							SwipeDetectUp = false;
							if(SwipeUp!=null) SwipeUp();
						}
						else if (deltaY < 0 && SwipeDetectDown){
							SwipeDetectDown = false;
							if(SwipeDown!=null) SwipeDown();
						}
					}else{
						if (deltaX > 0 && SwipeDetectRight){
							SwipeDetectRight = false;
							if(SwipeRight!=null) SwipeRight();
						}
						else if (deltaX < 0 && SwipeDetectLeft){
							SwipeDetectLeft = false;
							if(SwipeLeft!=null) SwipeLeft();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Replaces the current up and down callbacks rather than adding to them, and sets the shared
	/// threshold.
	/// </summary>
	public void SubscribeSwipeUpDown(float minSwipeDistY, Delegate swipeUp, Delegate swipeDown){
		SwipeDetectUp = true;
		SwipeDetectDown = true;
		minSwipeDist = minSwipeDistY;

		SwipeUp = swipeUp;
		SwipeDown = swipeDown;
	}

	public void SubscribeSwipe(float minSwipeDistY, SwipeType type, Delegate swipeFunc){
		switch(type){
		case SwipeType.UP: SwipeDetectUp = true; SwipeUp = swipeFunc; break;
		case SwipeType.DOWN: SwipeDetectDown = true; SwipeDown = swipeFunc; break;
		case SwipeType.LEFT: SwipeDetectLeft = true; SwipeLeft = swipeFunc; break;
		case SwipeType.RIGHT: SwipeDetectRight = true; SwipeRight = swipeFunc; break;
		}
		minSwipeDist = minSwipeDistY;
	}

	/// <summary>
	/// NO leaves the pixel coordinates unchanged.
	/// </summary>
	private static void NormalizePosition( ref Vector2 pos, Normalize norm){
		switch(norm){
		case Normalize.ABSOLUTE: pos.x = pos.x/Screen.width; //Absolute by weigth
			pos.y = pos.y/Screen.height; //Absolute by height
			break;
		case Normalize.ASPECT_RATIO_X_AXIS: 
			pos.x = pos.x/(float)Screen.width; //X normalization by width
			pos.y = pos.y/(float)Screen.width; //Y normalization by width
			break;
		case Normalize.ASPECT_RATIO_Y_AXIS:
			pos.x = pos.x/(float)Screen.height; //X normalization by height
			pos.y = pos.y/(float)Screen.height; //Y normalization by height
			break;
		case Normalize.NO:
			break;
		}
	}

	//UTILS
	public static bool GetTouchPress(){
		return (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2));
	}

	public static bool GetTouchRelease(){
		return (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(2));
	}

	public static bool GetTouchHeld(){
		return (Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2));
	}

	/// <summary>
	/// Starts from the mouse position and overrides it with the first touch whenever any touch
	/// exists.
	/// </summary>
	public static Vector2 GetTouchPosition(Normalize norm = Normalize.ASPECT_RATIO_X_AXIS){
		Vector2 pos = Input.mousePosition;
		if(GetTouchHeld()){
			pos = Input.mousePosition;
		}
		
		if(Input.touchCount>0){
			pos = Input.GetTouch(0).position;
		}
		
		NormalizePosition(ref pos, norm);
		
		return pos;
	}
	
	/// <summary>
	/// Returns touch id while touches exist; with no touches, only id 0 falls back to the mouse and
	/// any other id gives (0,0).
	/// </summary>
	public static Vector2 GetTouchPosition(int id = 0, Normalize norm = Normalize.ASPECT_RATIO_X_AXIS){
		Vector2 pos = new Vector2();
		
		if(Input.touchCount>0){
			pos = Input.GetTouch(id).position;
		}else if(id == 0){
			pos = Input.mousePosition;
		}
		NormalizePosition(ref pos, norm);
		
		return pos;
	}



}
