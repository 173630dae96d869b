/*
 * Checks the mission-select menu. BuildMenu makes a CameraMover with five pages and a
 * MissionManager with three button slots and the isAmazon object lists. The PlayerPrefs keys for
 * the last mission index and result and the mission unlocks decide which page shows and which
 * buttons are on. Host.levels lets Application.LoadLevel rebuild a named scene, so a trip from the
 * menu to a mission and back can be driven by taps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	CameraMover pages;
	MissionManager manager;

	void StartMenu()
	{
		BuildMenu(true);
		Host.Run(0.1f);
	}

	void BuildMenu(bool demo)
	{
		GameObject cam = Obj("Menu Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		pages = cam.AddComponent<CameraMover>();
		// Page n sits at x 20n, so page 2 is at (40, 0, 0) and page 4 is at (80, 0, 0).
		pages.positions = Enumerable.Range(0, 5).Select(i => new Vector3(i * 20, 0, 0)).ToArray();
		manager = Obj("Manager").AddComponent<MissionManager>();
		manager.camMover = pages;
		manager.flyButtons = new[] { Obj("fly1"), Obj("fly2"), Obj("fly3") };
		manager.lockedButtons = new[] { Obj("locked1"), Obj("locked2"), Obj("locked3") };
		manager.downloadButtons = new[] { Obj("download1"), Obj("download2"), Obj("download3") };
		manager.thingsToDisableWithAmazon = new[] { Obj("preorder") };
		manager.thingsToEnableWithAmazon = new[] { Obj("amazonOnly") };
		manager.thingsToEnableWithAmazon[0].active = false;
		// With isDemoMode on, a success moves the menu on but does not unlock the next mission.
		manager.isDemoMode = demo;
	}

	string[] ButtonsOn()
	{
		// Names of the active buttons, listed fly first, then locked, then download. The order of
		// the expected arrays depends on it.
		return manager.flyButtons.Concat(manager.lockedButtons).Concat(manager.downloadButtons).Where(b => b.active).Select(b => b.name).ToArray();
	}

	[Fact]
	public void FirstRunShowsThePageOfMissionOneAndUnlocksIt()
	{
		StartMenu();
		Assert.Equal(0, pages.GetCurrentPos());
		Assert.Equal(Vector3.zero, pages.transform.position);
		Assert.True(PlayerPrefs.HasKey("mission_1_unlocked"));
		// On first run, mission 1 is unlocked and flyable, and slots 2 and 3 show download
		// buttons. The object to disable is off and the one to enable is on.
		Assert.Equal(new[] { "fly1", "download2", "download3" }, ButtonsOn());
		Assert.False(manager.thingsToDisableWithAmazon[0].active);
		Assert.True(manager.thingsToEnableWithAmazon[0].active);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AFlyButtonRecordsItsMissionAndAFlownSuccessMovesTheMenuOn(bool demo)
	{
		TouchReceiver menuButton = null;
		Host.levels["Menu"] = () => BuildMenu(demo);
		// Mission1 holds only a menu button that loads Menu back.
		Host.levels["Mission1"] = () => (menuButton = Button("btnMenu", null)).gameObject.AddComponent<TapLoadLevel>().levelName = "Menu";
		Application.LoadLevel("Menu");
		Host.Run(0.1f);
		TouchReceiver fly = manager.flyButtons[0].AddComponent<TouchReceiver>();
		fly.allowTap = true;
		TapLoadLevel load = fly.gameObject.AddComponent<TapLoadLevel>();
		load.missionIndex = 1;
		load.levelName = "Mission1";

		Tap(fly);
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("lastPlayedMissionIndex"));
		// Tapping the fly button saves index 1 and loads Mission1, which replaces the menu, so the
		// old manager is gone.
		Assert.False(manager);
		PlayerPrefs.SetInt("lastPlayedMissionSuccess", 1);  // as the mission's EndGame saves it
		Tap(menuButton);
		Host.Run(0.1f);
		// A success at index 1 moves to page 2 and saves index 2, and the success key is deleted.
		// Mission 2 is unlocked only outside demo mode, which shows slot 2 as fly and slot 3 as
		// locked.
		Assert.Equal(2, pages.GetCurrentPos());
		Assert.Equal(new Vector3(40, 0, 0), pages.transform.position);
		Assert.Equal(2, PlayerPrefs.GetInt("lastPlayedMissionIndex"));
		Assert.False(PlayerPrefs.HasKey("lastPlayedMissionSuccess"));
		Assert.Equal(!demo, PlayerPrefs.HasKey("mission_2_unlocked"));
		Assert.Equal(demo ? new[] { "fly1", "download2", "download3" } : new[] { "fly1", "fly2", "locked3" }, ButtonsOn());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AFailureOrNoResultStaysOnThePageOfTheMissionFlown(bool failed)
	{
		PlayerPrefs.SetInt("lastPlayedMissionIndex", 3);
		if (failed) PlayerPrefs.SetInt("lastPlayedMissionSuccess", 0);
		StartMenu();
		// Both a failure and a missing result stay on page 3 and keep index 3. Either way the
		// result key is cleared, and the first-run unlock of mission 1 does not happen.
		Assert.Equal(3, pages.GetCurrentPos());
		Assert.Equal(3, PlayerPrefs.GetInt("lastPlayedMissionIndex"));
		Assert.False(PlayerPrefs.HasKey("lastPlayedMissionSuccess"));
		Assert.False(PlayerPrefs.HasKey("mission_1_unlocked"));
	}

	[Fact]
	public void MenuButtonsMoveTheCameraBetweenPages()
	{
		StartMenu();
		GameObject controller = Obj("Controller");
		controller.AddComponent<MissionSelectScreenController>();
		TouchReceiver back = Button("btnBack", controller), forward = Button("btnForward", controller);
		TouchReceiver online = Button("btnGunshipOnline", controller), other = Button("btnOther", controller);

		// Forward twice goes from 0 to 2. Back stops at page 0, and btnGunshipOnline jumps
		// straight to the last page, 4.
		Tap(forward); Tap(forward);
		Assert.Equal(2, pages.GetCurrentPos());
		Tap(back);
		Assert.Equal(1, pages.GetCurrentPos());
		Tap(back); Tap(back);
		Assert.Equal(0, pages.GetCurrentPos());
		Tap(online);
		Assert.Equal(4, pages.GetCurrentPos());
		Assert.Equal(new Vector3(80, 0, 0), pages.transform.position);
		// Forward on the last page and an unknown name both leave the page at 4.
		Tap(forward); Tap(other);
		Assert.Equal(4, pages.GetCurrentPos());
	}

	[Fact]
	public void AnyTapOnTheSplashScreenMovesToTheNextPage()
	{
		StartMenu();
		GameObject splash = Obj("Splash");
		splash.AddComponent<MissionSelectSplashScreen>();
		// A button of any name moves the splash screen on one page, without logging an error.
		Tap(Button("anything", splash));
		Assert.Equal(1, pages.GetCurrentPos());
		Assert.Empty(Debug.errors);
	}
}
