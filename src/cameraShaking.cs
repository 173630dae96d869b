/*
 * After ShakeCamera, flips the viewport rect's x offset every frame between plus and minus a
 * magnitude that starts at maxMagnitude and shrinks by 1.1 each frame, then restores the
 * full-screen rect. The duration counts Update calls, not seconds.
 */
using UnityEngine;

public class cameraShaking : MonoBehaviour
{
	float magnitude=0;
	float maxMagnitude=0.005f;
	float counter = 0;
	float shakeDuration=0;
	bool	vib=false;
	
	void Update () 
	{
		// shacking perfomance
		if (counter < shakeDuration)
		{
			float shakeValue;
			
			if (vib == true)
			{
				shakeValue = magnitude;
				vib = false;
			}
			else
			{
				shakeValue = -magnitude;
				vib = true;
			}
			
			// Width shifts too; e.g. +0.005 gives x 0.005 and width 1.005.
			camera.rect = new Rect(0+shakeValue, 0, 1+shakeValue, 1);
		
			counter++;
			
    		magnitude = magnitude / 1.1f;
        }
		else
		{
			counter = 0;
			shakeDuration=0;
			
			camera.rect = new Rect(0, 0, 1, 1);
		}
	}
	
	/// <summary>
	/// Calling again mid-shake resets magnitude but not counter, so frames already counted use up
	/// the new duration.
	/// </summary>
	void ShakeCamera(float duration)
	{
		magnitude=maxMagnitude;
		shakeDuration=duration;
	}
}
