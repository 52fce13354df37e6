/*
 * Attaches one EventInfo to a GameObject; the field is null until assigned.
 */
using UnityEngine;

public class EventInfoPack : MonoBehaviour
{
	public EventInfo	_EventInfo = null;
}
