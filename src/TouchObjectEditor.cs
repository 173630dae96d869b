/*
 * On start, also in edit mode, places this object in GUI-camera space: position is read in units
 * of the orthographic half-height, with x also scaled by aspect. If no object has the GUICamera
 * tag, nothing moves.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class TouchObjectEditor : MonoBehaviour 
{
	Camera 		guiCamera;
	public	GameObject	guiCam;
	Transform 	t;

	// Defaults
	public	Vector2	position	= Vector2.zero;
	
	void Start () 
	{
		guiCam = GameObject.FindGameObjectWithTag ( "GUICamera" );
		if (guiCam)
		{
			guiCamera = guiCam.camera;
			
			t = transform;
			
			t.localPosition = transformer(position.x, position.y, t.position.z);
		}
	}

	void Update ()
	{
	}
	
	/// <summary>
	/// E.g. orthographicSize 5 and aspect 1.5 turn (1, 0.5) into (7.5, 2.5); z passes through
	/// unchanged.
	/// </summary>
	public Vector3 transformer(float x, float y, float z) 
	{
		return (new Vector3(x * guiCamera.aspect * guiCamera.orthographicSize, y * guiCamera.orthographicSize, z));
	}
}
