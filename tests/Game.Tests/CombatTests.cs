/*
 * Checks the weapons and damage scripts by counting tagged objects in the scene. Prefab makes a
 * tagged template and, unless body is false, gives it a gravity-free Rigidbody. Count then counts
 * the live copies by that tag, which is how the tests see shots and spawns. The weapons are driven
 * by TouchDown and TouchTap messages naming btnFire or btnFire2, broadcast through a
 * PlayerFireWeapon parent. Further tests cover how gunners pick a target and use line of sight,
 * the stages of LifeControl damage, and what a crash does depending on the ground layer.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : SceneTest
{
	static GameObject Prefab(string tag, bool body = true)
	{
		GameObject p = Host.Prefab(tag);
		p.tag = tag;
		// The explosion and splash templates pass body false, so they get no Rigidbody.
		if (body) p.AddComponent<Rigidbody>().useGravity = false;
		return p;
	}

	static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	[Fact]
	public void TheGunFiresAtItsRateCountsItsClipAndReloads()
	{
		GameObject weapons = Obj("Weapons");
		weapons.AddComponent<PlayerFireWeapon>();
		MachineGun gun = Obj("Gun", weapons).AddComponent<MachineGun>();
		gun.projectile = Prefab("Bullet").rigidbody;
		gun.bulletsPerClip = 5; gun.clips = 1; gun.fireRate = 0.1f;
		Host.Frame();
		// TouchDown fires at once, so one bullet exists before any frame has run.
		weapons.BroadcastMessage("TouchDown", "btnFire");
		Assert.Equal(1, Count("Bullet"));
		for (int i = 0; i < 15; i++) { weapons.BroadcastMessage("TouchTap", "btnFire"); Host.Frame(); }
		// Fifteen frames of taps at fireRate 0.1 are expected to give only 3 or 4 bullets, so taps
		// that come faster than the rate add nothing.
		Assert.InRange(Count("Bullet"), 3, 4);
		for (int i = 0; i < 150; i++) { weapons.BroadcastMessage("TouchTap", "btnFire"); Host.Frame(); }
		// 5 bullets per clip plus 1 spare clip make 10 shots in all. After that, both the bullets
		// left and the clips are 0, and the next 150 taps spawn nothing.
		Assert.Equal(10, Count("Bullet"));
		Assert.Equal(0, gun.GetBulletsLeft());
		Assert.Equal(0, gun.clips);
	}

	[Fact]
	public void TheLauncherFiresOncePerFiftyStepsAndSmokesForASecond()
	{
		GameObject weapons = Obj("Weapons");
		weapons.AddComponent<PlayerFireWeapon>();
		MissileLauncher launcher = Obj("Launcher", weapons).AddComponent<MissileLauncher>();
		launcher.missilePrefab = Prefab("Missile");
		launcher.smokeGameObject = Obj("Smoke");
		Host.Run(0.5f);
		weapons.BroadcastMessage("TouchTap", "btnFire2");
		// At 0.5 s the launcher is not ready yet. After 0.6 s more, the first tap launches and a
		// second tap in the same frame does not.
		Assert.Equal(0, Count("Missile"));
		Host.Run(0.6f);
		weapons.BroadcastMessage("TouchTap", "btnFire2");
		weapons.BroadcastMessage("TouchTap", "btnFire2");
		Assert.Equal(1, Count("Missile"));
		Assert.True(launcher.smokeGameObject.active);
		// The smoke stays on for about a second after the launch and then goes off, and by then
		// the next tap launches again.
		Host.Run(1.02f);
		Assert.False(launcher.smokeGameObject.active);
		weapons.BroadcastMessage("TouchTap", "btnFire2");
		Assert.Equal(2, Count("Missile"));
	}

	[Fact]
	public void GunnersFireOnTheNearestTargetInSightAndDropTheirTagOutOfSight()
	{
		// near is 20 units away and far is 25, so near is the one expected as the target. Only
		// near gets a box.
		GameObject near = Obj("near", null, 0, 0, 20), far = Obj("far", null, 0, 0, -25);
		near.tag = far.tag = "FriendlyAimSpot";
		Box(near);
		GameObject gunnerObj = Obj("Gunner", null, 0, 0, 0), sentryObj = Obj("Sentry", null, 5, 0, 0);
		Gunner gunner = gunnerObj.AddComponent<Gunner>();
		SentryGun sentry = sentryObj.AddComponent<SentryGun>();
		gunner.mainObject = gunnerObj;
		sentry.mainObject = sentryObj;
		gunnerObj.AddComponent<MachineGun>().projectile = Prefab("Bullet").rigidbody;
		sentryObj.AddComponent<MachineGun>().projectile = Prefab("Shell").rigidbody;
		Host.Run(0.5f);
		Assert.Equal(near.transform, gunner.target);
		// The gunner has turned to face +z, toward near.
		Assert.True(Vector3.Angle(gunnerObj.transform.forward, Vector3.forward) < 1);
		Assert.True(Count("Bullet") > 0 && Count("Shell") > 0);
		// Both shooters carry the "Enemy" tag while they have a target in sight.
		Assert.Equal("Enemy", gunnerObj.tag);
		Assert.Equal("Enemy", sentryObj.tag);

		Object.Destroy(far);
		near.transform.position = new Vector3(0, 0, 25);
		// A box of size 10 at z 12 blocks the view to near at z 25. After that, no new bullets
		// appear and both tags drop to "Untagged".
		GameObject wall = Obj("wall", null, 0, 0, 12);
		Box(wall, 10);
		Host.Run(0.1f);
		int shots = Count("Bullet");
		Host.Run(0.5f);
		Assert.Equal(shots, Count("Bullet"));
		Assert.Equal("Untagged", gunnerObj.tag);
		Assert.Equal("Untagged", sentryObj.tag);
		Object.Destroy(wall);
		Host.Run(0.2f);
		// With the wall gone, the tags come back within 0.2 s.
		Assert.Equal("Enemy", gunnerObj.tag);
		Assert.Equal("Enemy", sentryObj.tag);
		near.transform.position = new Vector3(0, 0, 60);
		// At 60 units the tag drops even with a clear view.
		Host.Run(0.2f);
		Assert.Equal("Untagged", gunnerObj.tag);
	}

	/// <summary>
	/// The bar's x scale tracks health over 100. LifeControl starts at 100, as the 95 after a
	/// 5-point hit in EffectTests shows.
	/// </summary>
	[Fact]
	public void HitsLowerHealthAndTheBarThenTheFireStageStartsSmokeAndAlarm()
	{
		GameObject cam = Obj("Camera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<cameraShaking>();
		GameObject player = Obj("Player");
		player.tag = "Player";
		LifeControl life = player.AddComponent<LifeControl>();
		life.missionControl = Obj("Mission");
		life.lifeBar = Obj("Bar");
		life.lifeBar.AddComponent<LifeBar>().theBar = Obj("Fill", life.lifeBar);
		life.smokeParticle = Obj("Smoke");
		life.soundAlarmOnFire = player.AddComponent<AudioSource>();
		Host.Frame();
		Assert.False(life.smokeParticle.active);
		player.BroadcastMessage("Damage", 50f);
		Host.Frame();
		// A hit of 50 leaves 50 health, so the bar is at 0.5. The same hit also shakes the camera
		// and counts one vibration.
		Assert.Equal(0.5f, life.lifeBar.GetComponent<LifeBar>().theBar.transform.localScale.x);
		Assert.NotEqual(0, cam.camera.rect.x);
		Assert.Equal(1, iPhoneUtils.vibrations);
		// The alarm is still silent at 50 health. A further 35 leaves 15, which starts the smoke
		// and a looping alarm.
		Assert.False(life.soundAlarmOnFire.isPlaying);
		player.BroadcastMessage("Damage", 35f);
		Host.Frame();
		Assert.True(life.smokeParticle.active);
		Assert.True(life.soundAlarmOnFire.isPlaying && life.soundAlarmOnFire.loop);
		player.BroadcastMessage("Damage", 20f);
		Host.Frame();
		// A further 20 takes health below zero, yet the bar is left at 0.15, the value for 15
		// health.
		Assert.Equal(0.15f, life.lifeBar.GetComponent<LifeBar>().theBar.transform.localScale.x, 3);
		// The death broadcasts Destroyed, and nothing in this scene receives it. No such error is
		// expected for EndGameDeath.
		Assert.Contains("BroadcastMessage Destroyed has no receiver!", Debug.errors);
		Assert.DoesNotContain("BroadcastMessage EndGameDeath has no receiver!", Debug.errors);
	}

	[Fact]
	public void CrashesOnLayerNineOrFourExplodeOrSplashAndRemoveTheObject()
	{
		GameObject mission = Obj("Mission");
		mission.AddComponent<MissionGeneric>().text = Obj("Text", mission);
		mission.GetComponent<MissionGeneric>().text.AddComponent<NaviText1>().gameObject.AddComponent<AudioSource>();
		LifeControl[] crafts = new LifeControl[3];
		for (int i = 0; i < 3; i++)
		{
			// There are three grounds at x 0, 20 and 40, on layers 9, 4 and 0, and each craft
			// drops from height 5 onto its own ground.
			GameObject ground = Obj("Ground" + i, null, 20 * i, -0.5f, 0);
			ground.layer = new[] { 9, 4, 0 }[i];
			Box(ground, 10).size = new Vector3(10, 1, 10);
			GameObject craft = Obj("Craft" + i, mission, 20 * i, 5, 0);
			Box(craft, 1);
			craft.AddComponent<Rigidbody>();
			crafts[i] = craft.AddComponent<LifeControl>();
			crafts[i].explosionPrefab = Prefab("Explosion", false);
			crafts[i].waterSplashPrefab = Prefab("Splash", false);
			crafts[i].sendMessageWhenDestroyed = true;
		}
		Host.Run(2);
		// The craft on layer 9 explodes and the one on layer 4 splashes, and both are removed. The
		// craft on layer 0 survives.
		Assert.False(crafts[0] || crafts[1]);
		Assert.True(crafts[2]);
		Assert.Equal(1, Count("Explosion"));
		Assert.Equal(1, Count("Splash"));
		// The explosion is placed at ground level, y 0 to whole units.
		Assert.Equal(0, GameObject.FindWithTag("Explosion").transform.position.y, 0);
		// The destroyed crafts report to the mission, and its text shows one of these four lines.
		Assert.Contains(GUI.drawn.Last().text, new[] { "Burn, baby burn!!", "Target eliminated!", "Boom!!", "Bingo!!" });
	}
}
