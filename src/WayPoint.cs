/*
 * Trigger that reacts when an object tagged tagPlayer enters while activeWP is set: it either
 * sends waypointReached to its own ancestors, or tells the entering object StopEngine or
 * objWaypointReached.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour 
{
	public bool	notifyObject;
	public bool	notifyObjectToShutdown;
	GameObject obj;

	// Defaults
	public bool activeWP			= true;
	public string tagPlayer			= "Player";

	void OnTriggerEnter (Collider other) 
	{
		if (other.gameObject.tag == tagPlayer && activeWP)
		{
			obj = other.gameObject;
			reached();
		}
	}

	void reached()
	{
		// message 'waypointReached' to ancestors
		if (!notifyObject)					SendMessageUpwards ("waypointReached");
		else
		{
			// The entering object and its children get the message, not this waypoint.
			if	 (notifyObjectToShutdown)	obj.BroadcastMessage ("StopEngine");
			else							obj.BroadcastMessage ("objWaypointReached");
		}
	}
}
