// The host's part, played in place of Unity: registers the menu and Mission 1 as levels, built in code
// as their scenes would hold them with the game's real scripts on them, loads the menu, runs the engine
// stand-in's frame loop, feeds the touches a player would make and prints what the player would see.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	static string radio = "";

	static GameObject Obj(string name, GameObject parent, Vector3 position)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = position;
		return go;
	}

	static void Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
	}

	// Runs frames and prints each radio message as NaviText1 draws it (the last label of its outline).
	static bool Frames(float seconds)
	{
		bool drawn = false;
		for (int i = 0; i < seconds / Host.frameDelta; i++)
		{
			Host.Frame();
			string text = GUI.drawn.Where(d => d.text != null).Select(d => d.text).LastOrDefault() ?? "";
			if (text.Trim() != "" && text != radio) Console.WriteLine("[{0,5:F1}s] radio: {1}", Time.time, text.Replace("\n", "/").Trim());
			radio = text;
			drawn |= text != "";
		}
		return drawn;
	}

	static void UntilRadioQuiet()
	{
		bool spoke = false;
		while (Frames(Host.frameDelta) || !spoke) spoke |= radio != "";
	}

	static void Touch(Vector2 position, TouchPhase phase)
	{
		Input.touches = new[] { new Touch { fingerId = 0, position = position, phase = phase } };
		Frames(Host.frameDelta);
	}

	static void Status(string when, HeliSimScript heli)
	{
		Console.WriteLine("[{0,5:F1}s] {1}: engine {2:F0} rpm (governor {3:F0}), height {4:F1}", Time.time, when, heli.engineRPM, heli.govEngineRPM, heli.transform.position.y);
	}

	// What the player does in the level just loaded; each level's builder sets it.
	static Action play;

	// A finger pressed and lifted on the button, as the camera shows it.
	static void Tap(Camera cam, GameObject button)
	{
		Console.WriteLine("[{0,5:F1}s] tap {1}", Time.time, button.name);
		Vector3 at = cam.WorldToScreenPoint(button.transform.position);
		Touch(at, TouchPhase.Began);
		Touch(at, TouchPhase.Ended);
	}

	static void Main()
	{
		Host.levels["Menu"] = Menu;
		Host.levels["Mission1"] = Mission1;
		Console.WriteLine("== Menu, first run");
		Application.LoadLevel("Menu");
		Host.Frame();
		play();
		Console.WriteLine("== Mission 1");
		play();
		Console.WriteLine("== Menu again");
		play();
	}

	static GameObject Button(string name, Vector3 position)
	{
		GameObject button = Obj(name, null, position);
		Box(button, new Vector3(4, 2, 1), false);
		button.AddComponent<TouchReceiver>().allowTap = true;
		return button;
	}

	// The menu: one page a mission behind the splash; a new player taps the splash, then flies Mission 1.
	static void Menu()
	{
		GameObject menuCam = Obj("Menu Camera", null, Vector3.zero);
		menuCam.tag = "MainCamera";
		Camera cam = menuCam.AddComponent<Camera>();
		menuCam.AddComponent<TouchInput>().RayLen = 20;
		CameraMover pages = menuCam.AddComponent<CameraMover>();
		pages.positions = Enumerable.Range(0, 6).Select(i => new Vector3(i * 20, 0, 0)).ToArray();
		MissionManager manager = Obj("Mission Manager", null, Vector3.zero).AddComponent<MissionManager>();
		manager.camMover = pages;
		GameObject splash = Button("Splash", new Vector3(0, 0, 5));
		splash.AddComponent<MissionSelectSplashScreen>();
		Func<string, GameObject[]> buttons = kind => Enumerable.Range(1, 5).Select(i => Button(kind + i, new Vector3(i * 20, 0, 5))).ToArray();
		manager.flyButtons = buttons("btnFly");
		manager.lockedButtons = buttons("btnLocked");
		manager.downloadButtons = buttons("btnDownload");
		TapLoadLevel fly1 = manager.flyButtons[0].AddComponent<TapLoadLevel>();
		fly1.missionIndex = 1;
		fly1.levelName = "Mission1";
		play = () =>
		{
			Frames(0.1f);
			Console.WriteLine("Menu page {0}; buttons on: {1}", pages.GetCurrentPos(),
				string.Join(", ", manager.flyButtons.Concat(manager.lockedButtons).Concat(manager.downloadButtons).Where(b => b.active).Select(b => b.name)));
			Console.WriteLine("Saved PlayerPrefs: " + string.Join(", ", PlayerPrefs.All().Select(p => p.Key + "=" + p.Value)));
			if (pages.GetCurrentPos() != 0) return;
			Tap(cam, splash);
			Console.WriteLine("Menu page {0}", pages.GetCurrentPos());
			Tap(cam, manager.flyButtons[0]);
		};
	}

	static void Mission1()
	{
		Texture2D blank = new Texture2D(1, 1);

		GameObject mission = Obj("Mission1", null, Vector3.zero);
		Box(Obj("Ship deck", null, new Vector3(0, -0.5f, 0)), new Vector3(40, 1, 40), false);
		Box(Obj("Airbase", null, new Vector3(300, -0.5f, 300)), new Vector3(40, 1, 40), false);

		GameObject guiCam = Obj("GUI Camera", null, new Vector3(1000, 0, -10));
		guiCam.tag = "GUICamera";
		guiCam.AddComponent<Camera>().orthographic = true;
		guiCam.AddComponent<TouchInput>().RayLen = 20;
		guiCam.AddComponent<CameraMover>().positions = new[] { new Vector3(1000, 0, -10), new Vector3(1100, 0, -10), new Vector3(1200, 0, -10), new Vector3(1300, 0, -10) };
		GameObject throttleObj = Obj("joyThrottle", guiCam, new Vector3(997, -1, 0));
		Box(throttleObj, new Vector3(0.6f, 0.6f, 0.1f), false);
		TouchReceiver throttle = throttleObj.AddComponent<TouchReceiver>();
		throttle.DragXAxisAllow = false;
		GameObject rudderObj = Obj("joyRudder", guiCam, new Vector3(1003, -1, 0));
		Box(rudderObj, new Vector3(0.6f, 0.6f, 0.1f), false);
		TouchReceiver rudder = rudderObj.AddComponent<TouchReceiver>();
		rudder.DragYAxisAllow = false;

		GameObject chase = Obj("Chase Camera", null, new Vector3(0, 5, -15));
		chase.tag = "MainCamera";
		chase.AddComponent<Camera>();
		chase.AddComponent<CameraSwitch>();
		chase.AddComponent<RotateAround>();
		chase.AddComponent<SmoothFollowCS>().targetTag = "Player";

		GameObject text = Obj("NaviText", mission, Vector3.zero);
		text.AddComponent<AudioSource>();
		text.AddComponent<NaviText1>();

		GameObject heliObj = Obj("CH34", mission, new Vector3(0, 1, 0));
		heliObj.tag = "Player";
		Box(heliObj, new Vector3(2, 2, 4), false);
		heliObj.AddComponent<Rigidbody>().drag = 0.5f;
		HeliSimScript heli = heliObj.AddComponent<HeliSimScript>();
		heli.joyThrottle = throttle;
		heli.joyRudder = rudder;
		HeliControlAnimation controls = heliObj.AddComponent<HeliControlAnimation>();
		controls.joyThrottle = throttle;
		controls.joyRudder = rudder;
		controls.collectiveObj = Obj("Collective", heliObj, Vector3.zero);
		controls.pedalObj = Obj("Pedal", heliObj, Vector3.zero);
		controls.pedalReversedObj = Obj("Pedal reversed", heliObj, Vector3.zero);
		controls.stick_Obj_1 = Obj("Stick", heliObj, Vector3.zero);
		controls.stick_Obj_2 = Obj("Stick 2", heliObj, Vector3.zero);
		GameObject cockpit = Obj("Cockpit Camera", heliObj, new Vector3(0, 1.5f, 1));
		cockpit.AddComponent<Camera>();
		cockpit.AddComponent<CameraSwitch>();
		LifeControl life = heliObj.AddComponent<LifeControl>();
		life.missionControl = mission;
		life.endGameWhenDestroyed = true;

		// Waypoints: up from the deck, out to the airbase, landing there, and back to the ship.
		Vector3[] route = {
			new Vector3(0, 20, 0), new Vector3(0, 30, 100), new Vector3(-80, 30, 150), new Vector3(100, 25, 250), new Vector3(300, 2, 300),
			new Vector3(300, 30, 200), new Vector3(150, 60, 100), new Vector3(50, 30, 50), new Vector3(30, 25, 30), new Vector3(15, 15, 15), new Vector3(0, 2, 0) };
		WayPoint[] waypoints = new WayPoint[route.Length];
		for (int i = 0; i < route.Length; i++)
		{
			GameObject wp = Obj("WayPoint" + (i + 1), mission, route[i]);
			Box(wp, new Vector3(10, 10, 10), true);
			waypoints[i] = wp.AddComponent<WayPoint>();
			wp.SetActiveRecursively(false);
		}

		Mission1 mission1 = mission.AddComponent<Mission1>();
		mission1.text = text;
		mission1.waypoints = waypoints;
		mission1.ch34HeliSim = heli;
		mission1.tutorialTextures = new Texture[] { blank, blank, blank, blank };
		MissionGeneric generic = mission.AddComponent<MissionGeneric>();
		generic.guiCamera = guiCam;
		generic.chaseCamera = chase;
		generic.text = text;
		generic.cockPitCameras = new[] { cockpit };
		PauseMenu pause = mission.AddComponent<PauseMenu>();
		pause.guiCamera = guiCam;
		pause.dynamics = mission;

		// The end screen, the GUI camera's third page, holds the button back to the menu.
		GameObject menuButton = Button("btnMenu", new Vector3(1200, 0, 0));
		menuButton.AddComponent<TapLoadLevel>().levelName = "Menu";

		play = () =>
		{
			Frames(4);
			Status("engine spun up", heli);
			UntilRadioQuiet();

			// Throttle up: press the throttle knob and drag it up a few pixels, then hold it there.
			Vector3 knob = guiCam.camera.WorldToScreenPoint(throttleObj.transform.position);
			Touch(knob, TouchPhase.Began);
			Touch(new Vector2(knob.x, knob.y + 7), TouchPhase.Moved);
			Console.WriteLine("[{0,5:F1}s] throttle at {1:F2}", Time.time, throttle.output.y);
			for (int i = 0; i < 4; i++) { Frames(1); Status("take-off", heli); }
			Touch(new Vector2(knob.x, knob.y + 7), TouchPhase.Ended);
			UntilRadioQuiet();

			for (int i = 1; i < waypoints.Length; i++)
			{
				// The player flies to the active waypoint; here the helicopter is brought there.
				heliObj.transform.position = i == 4 ? route[i] + Vector3.down : route[i];
				heliObj.rigidbody.velocity = Vector3.zero;
				if (i == 4) for (int s = 0; s < 5; s++) { Frames(s == 0 ? 1 : 6); Status("landed at the airbase", heli); }
				UntilRadioQuiet();
			}
			Frames(6);
			Console.WriteLine("Saved PlayerPrefs: " + string.Join(", ", PlayerPrefs.All().Select(p => p.Key + "=" + p.Value)));
			Tap(guiCam.camera, menuButton);
		};
	}
}
