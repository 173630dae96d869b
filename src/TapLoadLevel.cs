using UnityEngine;

/// <summary>
/// A fly button, or the end screen's menu button: a tap on its own object records the mission about
/// to be flown, when it has one, for the menu to read on return, and loads its level.
/// </summary>
public class TapLoadLevel : MonoBehaviour 
{
	public	int		missionIndex = 0;		// 0: no mission (the menu button)
	public	string	levelName;
	public	string	lastPlayedMissionIndex_key = "lastPlayedMissionIndex";
	
	void TouchTap(string	name)
	{
		if (name == gameObject.name)
		{
			if (missionIndex > 0)	PlayerPrefs.SetInt ( lastPlayedMissionIndex_key, missionIndex );
			Application.LoadLevel ( levelName );
		}
	}
}
