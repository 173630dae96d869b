/*
 * Acts as an on-screen control driven by touchDown, touchMove and touchUp messages, like those
 * TouchInput broadcasts. A press marks it down, moves drag it within limits around its start
 * position and update output, and release can snap it back and send TouchTap with this object's
 * name. While it is held and allowTapHold is set, FixedUpdate repeats TouchDown to
 * touchEventTarget.
 */
using UnityEngine;

public class TouchReceiver : MonoBehaviour 
{
	public bool allowDrag		= true;
	public bool DragXAxisAllow	= true;
	public bool DragYAxisAllow	= true;
	
	public bool allowTap				= false;
	public GameObject	touchEventTarget;
	
			int	tapMinTime			= 0;
	private	int	tapMaxTime			= 40;
	
	public bool allowTapHold			= false;
	public	int	tapHoldTime			= 100;
	
	public	float	sense		= 0.05f;
	
	public bool autoCenter 	= true;
	Transform	t;
	Vector3		orgPos;
	
	/// <summary>
	/// Offsets from the start position; an axis follows the drag only while the point is strictly
	/// inside them.
	/// </summary>
	public Vector2	travelLimitMax = new Vector2 (0.25f, 0.25f);
	public Vector2	travelLimitMin = new Vector2 (-0.25f, -0.25f);
	
	public Vector2	output = Vector2.zero;
	
	bool	down = false;
	int		counter=0;
	int		counterMax=1000;

	void Start () 
	{
		t = transform;
		orgPos = new Vector3(t.position.x, t.position.y, t.position.z);
	}

	void FixedUpdate () 
	{
		// counter counts FixedUpdate steps since the press or the last repeat, wrapping after
		// counterMax.
		counter++;
		if (counter > counterMax)	counter=0;
		
		// With tapHoldTime 100 and the default 0.02 s step, TouchDown repeats about every 2
		// seconds while held; touchEventTarget has to be set when this is on.
		if (down && counter > tapHoldTime && allowTapHold == true)
		{
			touchEventTarget.BroadcastMessage("TouchDown", name);
			counter = 0;
		}
	}
	
	void touchDown (Vector3 pos)
	{
		if (down == false)
		{
			down = true;
			counter = 0;
		}
	}
	
	void touchMove (Vector3 dest)
	{
		if (allowDrag && down)
		{
			float destX		= t.position.x;
			float destY		= t.position.y;
			float destZ		= t.position.z;
			
			// A point past a limit leaves that axis where it was rather than clamping it to the
			// edge.
			if (DragXAxisAllow && dest.x > travelLimitMin.x + orgPos.x && dest.x < travelLimitMax.x + orgPos.x)
				destX = dest.x;
			
			if (DragYAxisAllow && dest.y > travelLimitMin.y + orgPos.y && dest.y < travelLimitMax.y + orgPos.y)
				destY = dest.y;
			
			t.position = new Vector3(destX, destY, destZ);
			
			// Displacement is divided by the full range, so with ±0.25 limits output spans about
			// -0.5 to 0.5; e.g. 0.1 right gives 0.1 / 0.5 = 0.2.
			output = new Vector2((destX - orgPos.x) / Mathf.Abs(travelLimitMax.x-travelLimitMin.x), (destY - orgPos.y) / Mathf.Abs(travelLimitMax.y-travelLimitMin.y));
		}
	}
	
	void touchUp (Vector3 pos)
	{
		if (down)
		{
			if (autoCenter)
			{
				t.position = orgPos;
				output = Vector2.zero;
			}
			
			down = false;
			
			// Sent on every release while allowed, whatever the press length.
			if (allowTap)
			{
				if (touchEventTarget != null)
					touchEventTarget.BroadcastMessage("TouchTap", name, SendMessageOptions.DontRequireReceiver);
				
				// Also sent to this object and its children, so a tap handler on the same object
				// reacts.
				BroadcastMessage ( "TouchTap", name, SendMessageOptions.DontRequireReceiver );
			}
		}
	}
}
