/*
 * Awake and Update are empty, so the component adds no behaviour.
 */
using UnityEngine;

public class GUI_Init_Back : MonoBehaviour {
	void Awake()
    {

    }
    void Update()
    {

    }
}
