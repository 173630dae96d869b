/*
 * On a TouchTap naming this object, opens a store page picked by platform, by demo mode and, on
 * Android, by a second PlayerPrefs key; other platforms open nothing.
 */
using UnityEngine;

public class TapOpenURL : MonoBehaviour 
{
	public	bool isDemoMode = true;
	
	void TouchTap(string	name)
	{
		// Reread on every message, so the Inspector value is always overwritten: true only when
		// the isDemoMode key exists, whatever value it holds.
		isDemoMode = PlayerPrefs.HasKey ( "isDemoMode" );
		
		if (name == gameObject.name)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if (isDemoMode)		Application.OpenURL ( "http://itunes.apple.com/us/app/gunship3d-lite/id464214601?mt=8" );
				else				Application.OpenURL ( "http://itunes.apple.com/us/app/gunship-3d/id438100630?mt=8" );
			}
			
			// The iPhone and Android checks are separate ifs, but a player runs on one platform,
			// so at most one URL opens per tap.
			if (Application.platform == RuntimePlatform.Android)
			{
				if (PlayerPrefs.HasKey ( "isAmazon" ))
				{
					if (isDemoMode)		Application.OpenURL ( "http://www.amazon.com/gp/mas/dl/android?p=com.valnelin.gunshipIIdemo" );
					else				Application.OpenURL ( "http://www.amazon.com/gp/mas/dl/android?p=com.valnelin.gunship3d_android" );
				}
				else
				{
					if (isDemoMode)		Application.OpenURL ( "market://details?id=com.valnelin.gunshipIIdemo" );
					else				Application.OpenURL ( "market://details?id=com.valnelin.gunship3d_android" );
				}
			}
		}
	}
}
