/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class Store : MonoBehaviour 
{
	void Start ()
	{
	}

	void Update ()
	{
	}
}
