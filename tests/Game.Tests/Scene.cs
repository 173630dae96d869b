using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test builds its scene from nothing, with no saved settings, on the engine stand-in.
public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
	}

	protected static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	protected static BoxCollider Box(GameObject go, float size = 1, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = Vector3.one * size;
		box.isTrigger = trigger;
		return box;
	}

	/// A button as the GUI holds it: a TouchReceiver that passes taps to the target.
	protected static TouchReceiver Button(string name, GameObject target, GameObject parent = null)
	{
		TouchReceiver r = Obj(name, parent).AddComponent<TouchReceiver>();
		r.allowTap = true;
		r.touchEventTarget = target;
		return r;
	}

	/// A finger pressed and lifted on the object, as TouchInput reports it.
	protected static void Tap(Component button)
	{
		Host.Frame();
		button.BroadcastMessage("touchDown", button.transform.position);
		button.BroadcastMessage("touchUp", button.transform.position);
	}

	protected static string[] Labels() { return GUI.drawn.Where(d => d.text != null).Select(d => d.text).ToArray(); }
}

/// A mission scene as the game holds it: the mission root with MissionGeneric and PauseMenu, the
/// radio text, the player's helicopter and the waypoints under it; the GUI and chase cameras beside it.
public abstract class MissionTest : SceneTest
{
	protected GameObject root, text, guiCam, chase, cockpit, heliObj;
	protected HeliSimScript heli;
	protected CameraMover guiPages;
	protected WayPoint[] waypoints;
	protected List<string> radio = new List<string>();

	protected void BuildMission(int waypointCount)
	{
		root = Obj("Mission");
		guiCam = Obj("GUI Camera", null, 1000);
		guiCam.AddComponent<Camera>().orthographic = true;
		guiPages = guiCam.AddComponent<CameraMover>();
		guiPages.positions = new[] { new Vector3(1000, 0, 0), new Vector3(1100, 0, 0), new Vector3(1200, 0, 0), new Vector3(1300, 0, 0) };
		chase = Obj("Chase Camera", null, 0, 5, -10);
		chase.tag = "MainCamera";
		chase.AddComponent<Camera>();
		chase.AddComponent<CameraSwitch>();
		chase.AddComponent<RotateAround>();
		chase.AddComponent<SmoothFollowCS>().targetTag = "Player";
		text = Obj("Text", root);
		text.AddComponent<AudioSource>();
		text.AddComponent<NaviText1>();
		heliObj = Obj("Heli", root, 0, 1);
		heliObj.tag = "Player";
		Box(heliObj, 2);
		heliObj.AddComponent<Rigidbody>();
		heli = heliObj.AddComponent<HeliSimScript>();
		heli.joyThrottle = Obj("joyThrottle", guiCam).AddComponent<TouchReceiver>();
		heli.joyRudder = Obj("joyRudder", guiCam).AddComponent<TouchReceiver>();
		cockpit = Obj("Cockpit Camera", heliObj);
		cockpit.AddComponent<Camera>();
		cockpit.AddComponent<CameraSwitch>();
		waypoints = new WayPoint[waypointCount];
		for (int i = 0; i < waypointCount; i++)
		{
			waypoints[i] = Obj("WayPoint" + (i + 1), root, 100 * (i + 1), 50).AddComponent<WayPoint>();
			Box(waypoints[i].gameObject, 10, true);
			waypoints[i].gameObject.SetActiveRecursively(false);
		}
		MissionGeneric generic = root.AddComponent<MissionGeneric>();
		generic.guiCamera = guiCam;
		generic.chaseCamera = chase;
		generic.text = text;
		generic.cockPitCameras = new[] { cockpit };
		PauseMenu pause = root.AddComponent<PauseMenu>();
		pause.guiCamera = guiCam;
		pause.dynamics = root;
	}

	/// Runs the frame loop and notes each radio message as it is first drawn.
	protected void Run(float seconds)
	{
		for (int i = 0; i < seconds / Host.frameDelta; i++)
		{
			Host.Frame();
			string[] labels = Labels();
			if (labels.Length > 0 && (radio.Count == 0 || radio[radio.Count - 1] != labels[labels.Length - 1])) radio.Add(labels[labels.Length - 1]);
		}
	}

	/// Runs until the radio has spoken and gone quiet.
	protected void RunUntilQuiet()
	{
		bool spoke = false;
		for (int i = 0; i < 10000 && !(spoke && Labels().Length == 0); i++)
		{
			Run(Host.frameDelta);
			spoke |= Labels().Length > 0;
		}
	}

	/// The player's helicopter flies into the active waypoint.
	protected void Reach(int index)
	{
		heliObj.transform.position = Vector3.up * 1000;
		Run(Host.frameDelta);
		heliObj.transform.position = waypoints[index].transform.position;
		heliObj.rigidbody.velocity = Vector3.zero;
		Run(0.1f);
	}
}
