/*
 * Drives the mission select screen from PlayerPrefs. Awake writes the demo and store flags, after
 * optionally wiping all saved data. Start toggles the store-specific objects, places the camera on
 * a mission, and unlocks the next mission after a recorded success. FixedUpdate then shows, for
 * each slot, a fly, locked or download button, depending on whether a mission_N_unlocked key
 * exists. Missions are numbered from 1, while button arrays are indexed from 0.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour {
	public bool DebugDeleteAllKey = false;
	public bool isDemoMode = true;
	public bool isAmazon = true;
	public bool isDisablePreorder = true;
	public CameraMover camMover;
	public GameObject[] lockedButtons;
	public GameObject[] flyButtons;
	public GameObject[] downloadButtons;
	public GameObject[] thingsToEnableWithAmazon;
	public GameObject[] thingsToDisableWithAmazon;
	public string lastPlayedMissionIndex_key = "lastPlayedMissionIndex";
	public string lastPlayedMissionSuccess_key = "lastPlayedMissionSuccess";
	
	void Awake() {
		// Awake runs before Start, so the wipe and both flags are in place when Start reads them.
		if (DebugDeleteAllKey) PlayerPrefs.DeleteAll();
		if (isDemoMode) PlayerPrefs.SetInt("isDemoMode", 1);
		else PlayerPrefs.DeleteKey("isDemoMode");
		if (isAmazon) PlayerPrefs.SetInt("isAmazon", 1);
		else PlayerPrefs.DeleteKey("isAmazon");
	}

	void Start () {
		// Either the saved flag or isDisablePreorder swaps the two object lists.
		if (PlayerPrefs.HasKey("isAmazon") || isDisablePreorder) {
			foreach (GameObject go in thingsToDisableWithAmazon) {
				go.SetActiveRecursively(false);
			}
			
			foreach (GameObject go in thingsToEnableWithAmazon) {
				go.SetActiveRecursively(true);
			}
		}
	
		if (Debug.isDebugBuild) {
		}
		
		if (PlayerPrefs.HasKey(lastPlayedMissionIndex_key)) {
			int idx = PlayerPrefs.GetInt(lastPlayedMissionIndex_key);
			
			// With a success flag of 1, index 2 moves the camera to 3, saves 3 and, outside demo
			// mode, unlocks mission 3; a flag of 0 keeps the camera at 2 for a replay.
			if (PlayerPrefs.HasKey(lastPlayedMissionSuccess_key)) {
				if (PlayerPrefs.GetInt(lastPlayedMissionSuccess_key) == 0) {
					camMover.SetCurrentPos(idx);
				}
				else {
					// set current pos to unlocked mission index
					camMover.SetCurrentPos(idx + 1);
					
					// save last played mission index
					PlayerPrefs.SetInt(lastPlayedMissionIndex_key, idx + 1);
					
					// check if playing demo, if yes don't unlock new mission
					if (!isDemoMode) unlockMission(idx + 1);
				}
				
				// don't remove lastPlayedMissionIndex_key key (only if success)
				PlayerPrefs.DeleteKey(lastPlayedMissionSuccess_key);
			}
			else {
				camMover.SetCurrentPos(idx);
			}
		}
		else {
			// With no saved mission, the camera starts at position 0 and mission 1 is unlocked.
			camMover.SetCurrentPos(0);
			unlockMission(1);
		}
	}
	
	void lockMission(int missionIndex) {
		PlayerPrefs.DeleteKey("mission_" + missionIndex + "_unlocked");
	}
	
	void unlockMission(int missionIndex) {
		PlayerPrefs.SetInt("mission_" + missionIndex + "_unlocked", 1);
	}
	
	/// <summary>
	/// Only the key's presence matters; its stored value is never read.
	/// </summary>
	bool isMissionLocked(int missionIndex) {
		if (PlayerPrefs.HasKey("mission_" + missionIndex + "_unlocked")) {
			return false;
		}
		else {
			return true;
		}
	}
	
	void FixedUpdate() {
		for (int idx = 0; idx < flyButtons.Length; idx++) {
			// Button idx controls mission idx + 1, so lockedButtons and downloadButtons need at
			// least as many entries as flyButtons; demo mode shows the download button instead of
			// the locked one.
			if (isMissionLocked(idx + 1)) {
				flyButtons[idx].SetActiveRecursively(false);

				if (isDemoMode) {
					lockedButtons[idx].SetActiveRecursively(false);
					downloadButtons[idx].SetActiveRecursively(true);
				}
				else {
					lockedButtons[idx].SetActiveRecursively(true);
					downloadButtons[idx].SetActiveRecursively(false);
				}
			}
			else {
				flyButtons[idx].SetActiveRecursively(true);
				lockedButtons[idx].SetActiveRecursively(false);
				downloadButtons[idx].SetActiveRecursively(false);
			}
		}
	}
}
