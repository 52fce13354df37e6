// Replacement for NGUI's UICamera (the camera sending touch events to the interface), written for this
// project from its callers: currentTouch and its `current` object (the widget under the touch).
// NGUIHost.Tap sets currentTouch while it delivers a click.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		// The object under the touch (null: the touch is not on the interface).
		public GameObject current;
	}

	// The touch being processed; null outside event processing.
	public static MouseOrTouch currentTouch;
}
