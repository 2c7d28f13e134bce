using UnityEngine;
using System.Collections.Generic;

public class LabelActivity : Activity
{
	protected static LabelActivity _instance;
	
	public enum labelAligment{ALL, RIGHT, LEFT};
	private int labelCount = 0;
	private List<GameObject> rightLabels = new List<GameObject>();
	private List<GameObject> leftLabels = new List<GameObject>();

	private int lateralOffset;
	private int heightOffset;

	int currentHeigthOffsetRight;
	int currentHeigthOffsetLeft;
	int currentLateralOffset;

	int lateralPercentOffset = 15;
	int heigthPercentOffset = 20;

	int guiScreenWidth;
	int guiScreenHeight;

	public static LabelActivity getInstance()
	{
		if(_instance == null)
		{
			_instance = new GameObject("LabelActivity").gameObject.AddComponent<LabelActivity>();
			ActivityManager.getInstance().register(_instance);
			moveToActivitiesGroup(_instance);
			ActivityManager.getInstance().addActivityToExceptionList(_instance);
		}
		return _instance;
	}
	
	public override bool init()
	{		
		#if UNITY_ANDROID || UNITY_IOS
		guiScreenHeight = GameObject.Find("UI Root").GetComponent<UIRoot>().manualHeight;
		#else 
		guiScreenHeight = GameObject.Find("UI Root").GetComponent<UIRoot>().activeHeight;
		#endif
		guiScreenWidth = (int) ((float) Screen.width / (float) Screen.height * guiScreenHeight);
		Debug.LogWarning(Screen.width + "/" + Screen.height + "*" + guiScreenHeight + " = " + guiScreenWidth);
		
		base.init ();

		heightOffset = heigthPercentOffset * guiScreenHeight / 100;
		lateralOffset = lateralPercentOffset * guiScreenWidth / 100;

		currentHeigthOffsetRight = guiScreenHeight / 2 - heightOffset;
		currentHeigthOffsetLeft = currentHeigthOffsetRight;
		setState = State.OPENED;
		return true;
	}

	
	public override bool finish()
	{
		clearLabels ();
		setState = State.CLOSED;

		return true;
	}

	/*
     * Crea un nuevo label en el Canvas
     */
	public void newLabel(labelAligment alig, Color32 textCol, Color32 labelCol,
							string labelText, GameObject obj, Camera worldCamera)
	{
		labelCount++;
		
		GameObject go = Resources.Load ("FloatingLabel") as GameObject;
		go = NGUITools.AddChild(GameObject.Find("UI Root/Camera"), go);
		go.name = "[" + labelCount + "]" + "FloatingLabel_" + obj.name;
		
		FloatingLabel floatingLabel = go.GetComponent<FloatingLabel>();
		positionLabel (alig, go); 		

		floatingLabel.setFloatingLabel(obj, labelText, textCol,labelCol, alig, worldCamera);
	}
	
	/*
     * Activa o desactiva los labels
     */
	public void setActive(bool b, labelAligment alig = labelAligment.ALL)
	{
		if(alig == LabelActivity.labelAligment.RIGHT || alig == LabelActivity.labelAligment.ALL)
		{
			foreach(GameObject label in rightLabels)
			{label.SetActive(b);}
		}
		
		if(alig == LabelActivity.labelAligment.LEFT || alig == LabelActivity.labelAligment.ALL)
		{
			foreach(GameObject label in leftLabels)
			{label.SetActive(b);}
		}
	}

	public void setActiveAll(bool _active)
	{
		foreach (GameObject obj in rightLabels)
		{
			obj.SetActive(_active);
		}

		foreach (GameObject obj in leftLabels)
		{
			obj.SetActive(_active);
		}
	}
	
	/*
     * Actualiza el texto de la etiqueta
     */
	public void updateTextLabel(GameObject _label, string text)
	{
		if (_label != null)
		{
			FloatingLabel _floatingLabel = _label.GetComponent<FloatingLabel>();

			if (_floatingLabel != null)
			{
				_floatingLabel.textLabel.text = text;
			}
		}
	}

	/*
     * Limpia toda la lista de labels
     */
	public void clearLabels()
	{
		foreach(GameObject label in rightLabels)
		{
			Destroy(label);
		}
		foreach(GameObject label in leftLabels)
		{
			Destroy(label);
		}

		leftLabels = new List<GameObject>();
		rightLabels = new List<GameObject>();
	}

	/*
     * Posiciona el label en el lugar correspondiente
     */
	void positionLabel(labelAligment alig, GameObject label)
	{
		if(alig == labelAligment.RIGHT)
		{
			rightLabels.Add(label);
			label.transform.localPosition = new Vector3(guiScreenWidth/2 - lateralOffset, currentHeigthOffsetRight, 1);
			currentHeigthOffsetRight -= heightOffset;
		}

		if(alig == labelAligment.LEFT)
		{
			leftLabels.Add(label);
			label.transform.localPosition = new Vector3(-guiScreenWidth/2 + lateralOffset, currentHeigthOffsetLeft, 1);
			currentHeigthOffsetLeft -= heightOffset;
		}		
	}
}
