/*
 * Finds the slider on the Progress child in Awake and sets its value through UpdateProgress.
 */
using UnityEngine;

public class GUI_Update : MonoBehaviour 
{
	public UISlider _Slider_Update;
		
	// Use this for initialization
	void Awake () 
	{	
		GameObject  FindObj = Helper.FindChildGameObject(gameObject, "Progress");
		_Slider_Update = FindObj.GetComponent<UISlider>();
	}

	public void UpdateProgress(float Value)
	{
		_Slider_Update.value = Value; 
	}	
	
}
