/*
 * When a TouchTap message names this object, opens the full version's store page: one link on
 * iPhone, and on Android a link chosen by whether a PlayerPrefs key exists. Other platforms do
 * nothing.
 */
using UnityEngine;

public class TapOpenFullVersion : MonoBehaviour 
{
	private void TouchTap(string	name)
	{
		// TouchTap can reach several objects, so only the one whose name matches acts.
		if (name == gameObject.name)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
				Application.OpenURL ( "http://itunes.apple.com/us/app/gunship-3d/id438100630?mt=8" );
			
			if (Application.platform == RuntimePlatform.Android)
			{
				if (PlayerPrefs.HasKey ( "isAmazon" ))					Application.OpenURL ( "http://www.amazon.com/gp/mas/dl/android?p=com.valnelin.gunship3d_android" );
				else													Application.OpenURL ( "market://details?id=com.valnelin.gunship3d_android" );
			}
		}
	}
}
