/*
 * Turns mouse input in the editor, and up to two finger touches on devices, into touchDown,
 * touchMove and touchUp messages. For each event it stores the screen point and its world point on
 * the near clip plane, then casts a short ray from this object's camera. The first object hit
 * while a touch has no receiver becomes that touch's receiver and gets each later event until the
 * touch lifts. Messages are broadcast to the receiver and its children, with the world point as
 * the argument.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour
{
	public struct TouchPoint {
	    public Vector2 pos2pre;
		public Vector2 pos2;
		public Vector3 pos3;
		public Vector3 pos3pre;
		
		public bool active;
	};
	
	/// <summary>
	/// touchPoints and receivers are indexed by finger id, so only ids 0 and 1 are tracked.
	/// </summary>
	const int touchLimit = 2;
	TouchPoint[] touchPoints = new TouchPoint[touchLimit];
	GameObject[] receivers = new GameObject[touchLimit];
	
	public float RayLen = 1.0f;
	
	bool mouseDrag = false;

	void Start ()
	{
	}

	void Update ()
	{
		if (Application.isEditor)
		{
			// The mouse acts as finger 0; mouseDrag makes touchMove fire every frame while the
			// button is held, even with no motion.
			if (Input.GetMouseButtonDown (0) && !mouseDrag)  // Mouse Down 이벤트 발생
			{
				touchDown (0, Input.mousePosition);
				mouseDrag = true;
			}
			
			if (mouseDrag)	// Mouse Move 이벤트 발생
			{
				touchMove (0, Input.mousePosition);
			}

			// On the release frame, touchMove has already been sent this frame before touchUp.
			if (Input.GetMouseButtonUp (0))	// Mouse Up 이벤트 발생
			{
				touchUp (0, Input.mousePosition);
				
				mouseDrag = false;
			}
		}
		else
		{
			foreach (Touch touch in Input.touches) {
			    // Finger ids at or above touchLimit are dropped because the arrays hold two slots.
			    // Stationary phases send nothing; a cancelled touch ends as a lifted one.
			    if (touch.fingerId < touchLimit ) {
			        switch (touch.phase) {
			            case TouchPhase.Began:	touchDown (touch.fingerId, touch.position);	break;
			            case TouchPhase.Moved:	touchMove (touch.fingerId, touch.position);	break;
			            case TouchPhase.Ended:	touchUp	  (touch.fingerId, touch.position);	break;
			            case TouchPhase.Canceled:	touchUp	  (touch.fingerId, touch.position);	break;
			        }
			    }
			}
		}
	}

	void touchDown (int touch_id, Vector2 position)
	{
		updateTouch (touch_id, true, position, "touchDown");
	}
	
	void touchMove (int touch_id, Vector2 position)
	{
		updateTouch (touch_id, true, position, "touchMove");
	}

	void touchUp (int touch_id, Vector2 position)
	{
		updateTouch (touch_id, false, position, "touchUp");
		// Cleared after the message, so the next press raycasts for a new receiver.
		receivers[touch_id] = null;
	}

	void updateTouch (int touch_id, bool active, Vector2 pos2, string strEvent)
	{
		touchPoints[touch_id].active = active;
		
		touchPoints[touch_id].pos2 = pos2;
		// The world point on the near clip plane is what receivers are sent.
		touchPoints[touch_id].pos3 = camera.ScreenToWorldPoint(new Vector3(pos2.x, pos2.y, camera.nearClipPlane));
		
		rayCast (touch_id, touchPoints[touch_id], strEvent);
		
		// The previous-position fields are copied after the raycast, so during it they still hold
		// the previous event's values.
		touchPoints[touch_id].pos2pre = touchPoints[touch_id].pos2;
		touchPoints[touch_id].pos3pre = touchPoints[touch_id].pos3;
	}
	
	void rayCast (int touch_id, TouchPoint tp, string strEvent)
	{
		// rayEvent
		if (receivers[touch_id] == null)
		{
			// The ray is only RayLen long, 1 by default, so only objects that near the camera can
			// be hit.
			Ray ray = camera.ScreenPointToRay(new Vector3(tp.pos2.x, tp.pos2.y, camera.nearClipPlane));	Debug.DrawRay (ray.origin, ray.direction * RayLen, Color.yellow);
			
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, RayLen))
			{
				receivers[touch_id] = hit.transform.gameObject;
			}
		}
		
		// adding receiver firing event routine
		if (receivers[touch_id] != null)
			receivers[touch_id].BroadcastMessage (strEvent, tp.pos3, SendMessageOptions.DontRequireReceiver);
	}

	
	void OnDrawGizmos() {
		foreach (TouchPoint tp in touchPoints) {
			if( tp.active ) {
		  		Gizmos.color = Color.red;
		  		Gizmos.DrawSphere(tp.pos3, 0.1f );
			}
		}
	}
}
