/*
 * Checks the camera scripts against one small scene made by Build: a player tagged "Player" at
 * height 10 and a camera at (0, 15, -10). The follow tests turn the player and check that the
 * camera settles behind it along the new facing. SmoothFollow is checked to hold still until it
 * gets enableFollow. The orbit test switches RotateAround and SmoothFollowCS through the mode
 * messages, and the last test checks the shake offset and the per-layer cull distances.
 */
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
	/// <summary>
	/// Set by Build, which each test calls first; xUnit makes a new instance per test, so no state
	/// carries over.
	/// </summary>
	GameObject player, cam;

	void Build()
	{
		player = Obj("Player", null, 0, 10, 0);
		player.tag = "Player";
		cam = Obj("Camera", null, 0, 15, -10);
		cam.AddComponent<Camera>();
	}

	[Fact]
	public void FollowCamerasStayBehindTheTargetAlongItsYaw()
	{
		Build();
		cam.AddComponent<SmoothFollowCS>().targetTag = "Player";
		// A yaw of 90 turns the player's forward to +x, so "behind" is -x: the camera is expected
		// at x -10, with its height of 15 kept and z 0, looking roughly along +x.
		player.transform.eulerAngles = new Vector3(0, 90, 0);
		Host.Run(5);
		Assert.Equal(-10, cam.transform.position.x, 1);
		Assert.Equal(15, cam.transform.position.y, 1);
		Assert.Equal(0, cam.transform.position.z, 1);
		Assert.True(Vector3.Angle(cam.transform.forward, Vector3.right) < 30);

		GameObject cam2 = Obj("Camera 2", null, 0, 15, -10);
		SmoothFollow follow = cam2.AddComponent<SmoothFollow>();
		follow.targetTag = "Player";
		Host.Run(1);
		// After one second the SmoothFollow camera has not moved at all, because following stays
		// off until enableFollow is broadcast.
		Assert.Equal(new Vector3(0, 15, -10), cam2.transform.position);
		cam2.BroadcastMessage("enableFollow", true);
		Host.Run(5);
		Assert.Equal(-10, cam2.transform.position.x, 1);
	}

	[Fact]
	public void OrbitCameraCirclesThePlayerAndSwitchesWithTheFollowMode()
	{
		Build();
		RotateAround orbit = cam.AddComponent<RotateAround>();
		SmoothFollowCS follow = cam.AddComponent<SmoothFollowCS>();
		cam.BroadcastMessage("rotateAroundMode");
		Host.Run(1);
		Assert.False(follow.enabled);
		// After one second of orbiting, the camera is expected at height 10.75, 10 units from the
		// player's vertical axis, and 10 degrees round from -z.
		Assert.Equal(10.75f, cam.transform.position.y, 3);
		Assert.Equal(10, new Vector2(cam.transform.position.x, cam.transform.position.z).magnitude, 2);
		Assert.Equal(10, Vector3.Angle(-Vector3.forward, new Vector3(cam.transform.position.x, 0, cam.transform.position.z)), 1);
		cam.BroadcastMessage("smoothFollowMode");
		Assert.False(orbit.enabled);
		Assert.True(follow.enabled);
	}

	[Fact]
	public void ShakingFlipsTheViewportForTheGivenFramesAndCullDistancesAreSet()
	{
		Build();
		cam.AddComponent<cameraShaking>();
		T4MCamera t4m = cam.AddComponent<T4MCamera>();
		Host.Frame();
		cam.BroadcastMessage("ShakeCamera", 3f);
		Host.Frame();
		float first = cam.camera.rect.x;
		Host.Frame();
		// A negative product means the x offset changed sign between two frames in a row, which is
		// the flip.
		Assert.True(first * cam.camera.rect.x < 0);
		Host.Frame(); Host.Frame();
		// By the fourth frame after ShakeCamera(3f), the shaking has ended and the viewport offset
		// is back to 0.
		Assert.Equal(0, cam.camera.rect.x);
		// The range 28..32 excludes index 32, so layers 28 to 31 get 100, 300, 500 and 1000, while
		// layer 0 keeps 0.
		Assert.Equal(new[] { 100f, 300f, 500f, 1000f }, cam.camera.layerCullDistances[28..32]);
		Assert.Equal(0, cam.camera.layerCullDistances[0]);
	}
}
