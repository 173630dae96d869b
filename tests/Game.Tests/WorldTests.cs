/*
 * Checks world components after single frames: the gun sight, shadow and HUD markers against the
 * main camera, terrain tiles growing trees from map textures and loading meshes, aerodynamic
 * forces, and the wheel brake and UV swap at start. Tests build objects with Obj and Tagged, then
 * compare positions, flags and drawn GUI items.
 */
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
	static GameObject Tagged(string name, string tag, float x, float z)
	{
		GameObject go = Obj(name, null, x, 0, z);
		go.tag = tag;
		return go;
	}

	[Fact]
	public void SightShadowAndHUDFollowWhatTheCameraSees()
	{
		GameObject cam = Tagged("Camera", "MainCamera", 0, -5);
		cam.AddComponent<Camera>();
		Gunsight sight = Obj("Gun", null, 0, 0, 10).AddComponent<Gunsight>();
		sight.gunsight = Obj("Sight");
		GameObject ground = Obj("Ground", null, 0, -10, 0);
		Box(ground, 1).size = new Vector3(10, 1, 10);
		ShadowProjector shadow = Obj("Heli", null, 0, 5, 0).AddComponent<ShadowProjector>();
		shadow.shadowGameObject = Obj("Shadow");
		shadow.shadowGameObject.AddComponent<Renderer>();
		Tagged("Player", "Player", 0, 0);
		GameObject tank = Tagged("Tank", "Enemy", -15, 5);
		Tagged("Hut", "Neutral", 0, 10);
		HUDScript hud = Obj("HUD").AddComponent<HUDScript>();
		hud.leftArrowTexture = Obj("Left").AddComponent<GUITexture>();
		hud.rightArrowTexture = Obj("Right").AddComponent<GUITexture>();
		hud.neutralTexture = Obj("Marker").AddComponent<GUITexture>();
		Host.Frame();
		// The gun 10 units straight ahead of the camera maps to the viewport centre.
		Assert.Equal(new Vector3(0.5f, 0.5f, 0), sight.gunsight.transform.position);
		// The ground box is centred at y -10 with height 1, so its top is at -9.5. The shadow from
		// the helicopter at y 5 lands 0.01 above it, at -9.49.
		Assert.Equal(new Vector3(0, -9.49f, 0), shadow.shadowGameObject.transform.position);
		Assert.True(shadow.shadowGameObject.renderer.enabled);
		// At x -15 the tank is outside the view, and its red label is drawn at x 0.
		Assert.Equal(new[] { "Tank", "100m", "100m", "100m", "100m", "100m" }, Labels());
		Assert.Equal(0, GUI.drawn[0].rect.x);
		Assert.Equal(Color.red, GUI.drawn[0].color);
		Assert.True(hud.neutralTexture.enabled);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0), hud.neutralTexture.transform.position);

		// At x 20 the helicopter is past the ground box's 5-unit half width, so the shadow hides.
		// Moving the tank to x 15 puts the label at 460 with the right arrow.
		shadow.transform.position = new Vector3(20, 5, 0);
		tank.transform.position = new Vector3(15, 0, 5);
		GameObject.FindWithTag("Neutral").tag = "Untagged";
		Host.Frame();
		Assert.False(hud.neutralTexture.enabled);
		Assert.False(shadow.shadowGameObject.renderer.enabled);
		Assert.Equal(460, GUI.drawn[0].rect.x);
		Assert.True(hud.rightArrowTexture.enabled && !hud.leftArrowTexture.enabled);
		tank.transform.position = new Vector3(-15, 0, 5);
		Host.Frame();
		Assert.True(hud.leftArrowTexture.enabled && !hud.rightArrowTexture.enabled);
		// At x -50 the left arrow turns off.
		tank.transform.position = new Vector3(-50, 0, 5);
		Host.Frame();
		Assert.False(hud.leftArrowTexture.enabled);
	}

	[Fact]
	public void TilesGrowTreesOnTheirMapsGreenSpotsAndLoadTheirMesh()
	{
		// The map is 4×4 and the ground mesh spans 40 units, so each pixel covers 10 units. The
		// green pixels (1,2) and (3,3) give trees at (10,0,20) and (30,0,30).
		Texture2D map = new Texture2D(4, 4);
		map.SetPixel(1, 2, Color.green);
		map.SetPixel(3, 3, Color.green);
		Resources.Register("Terrain/Maps/map_x0_y0", map);
		GameObject prefab = Host.Prefab("mesh_x0_y0_r8");
		Obj("TerrainMesh", prefab).AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(10, 20, 0) } };
		Resources.Register("Terrain/Meshes/mesh_x0_y0_r8", prefab);
		GameObject cam = Tagged("Camera", "MainCamera", 0, 0);
		cam.AddComponent<Camera>();
		TerrainTileParent parent = Obj("Terrain").AddComponent<TerrainTileParent>();
		parent.useLowOnly = true;
		parent.tooFarDistance = 100;
		parent.treePrefab = Host.Prefab("Tree");
		parent.treePrefab.tag = "Tree";
		GameObject tile = Obj("Tile", parent.gameObject);
		GameObject ground = Obj("TerrainMesh", Obj("mesh__x0_y0_1024(Clone)", tile));
		ground.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(40, 0, 40) } };
		ground.AddComponent<Renderer>();
		ground.AddComponent<MeshCollider>();
		TerrainTile t = tile.AddComponent<TerrainTile>();
		// The tile with no mesh child must not raise errors.
		Obj("Tile without mesh", parent.gameObject).AddComponent<TerrainTile>();
		Host.Frame();
		Assert.Empty(Debug.errors);
		GameObject[] trees = GameObject.FindGameObjectsWithTag("Tree");
		Assert.Equal(new Vector3(10, 0, 20), trees[0].transform.position);
		Assert.Equal(new Vector3(30, 0, 30), trees[1].transform.position);
		Assert.Equal(28, trees[0].layer);

		// loadDummy instantiates the registered prefab under the tile, turned 270 degrees about x,
		// with a collider and new UVs. The second vertex is expected at (-1, 1).
		t.loadDummy();
		Transform loaded = tile.transform.Find("mesh_x0_y0_r8(Clone)/TerrainMesh");
		Assert.Equal(new Vector2(-1, 1), (Vector2)(Vector3)loaded.GetComponent<MeshFilter>().mesh.uv[1]);
		Assert.NotNull(loaded.GetComponent<MeshCollider>());
		Assert.Equal(270, loaded.parent.eulerAngles.x, 1);
		// At 500 units up, the camera is beyond tooFarDistance 100, so the trees are removed.
		cam.transform.position = new Vector3(0, 500, 0);
		Host.Frame();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Tree"));
		// cleanDummy leaves the tile with no children, including the mesh that was there first.
		t.cleanDummy();
		Assert.Equal(0, tile.transform.childCount);
	}

	[Fact]
	public void AerodynamicsFollowVelocityAndControls()
	{
		GameObject plane = Obj("Plane");
		Rigidbody body = plane.AddComponent<Rigidbody>();
		body.mass = 1000;
		body.useGravity = false;
		// At velocity (0,-5,50) the angle is atan2(5,50) ≈ 0.0997 rad, giving lift ≈ 0.0997·2·2525
		// ≈ 504 and drag ≈ 0.0997²·5·2525 ≈ 125.
		body.velocity = new Vector3(0, -5, 50);
		SimAerodynamic aero = plane.AddComponent<SimAerodynamic>();
		plane.BroadcastMessage("update_ctrlThrottle", 1f);
		plane.BroadcastMessage("update_ctrlPitch", 0.5f);
		plane.BroadcastMessage("update_ctrlRoll", 0.5f);
		plane.BroadcastMessage("update_ctrlYaw", -1f);
		Rigidbody glider = Obj("Glider").AddComponent<Rigidbody>();
		glider.useGravity = false;
		// The glider faces +x with a -5 sideways velocity. The test expects x to hold at 50 while
		// z grows more negative.
		glider.transform.rotation = Quaternion.Euler(0, 90, 0);
		glider.velocity = new Vector3(50, 0, -5);
		glider.gameObject.AddComponent<SimAerodynamic>();
		Host.Frame();
		Assert.Equal(50, glider.velocity.x, 3);
		Assert.True(glider.velocity.z < -5);
		Assert.Equal(Mathf.Atan2(5, 50) * 2 * 2525, aero.liftForce, 0);
		Assert.Equal(Mathf.Atan2(5, 50) * Mathf.Atan2(5, 50) * 5 * 2525, aero.dragForce, 0);
		Assert.Equal(10000, aero.thurstForce);
		// Pitch 0.5, roll 0.5 and yaw -1 are expected to give torques of -1875, 3750 and 30000.
		Assert.Equal(new[] { -1875f, 3750f, 30000f }, new[] { aero.PitchTorque, aero.RollTorque, aero.YawTorque });
		Assert.True(body.velocity.z > 50 && body.angularVelocity != Vector3.zero);
	}

	[Fact]
	public void WheelsKeepTheirBrakeAndSwapUVsMovesTheSecondSet()
	{
		GameObject wheel = Obj("Wheel");
		wheel.AddComponent<WheelCollider>();
		// The brake value reaches the collider's brakeTorque after one frame.
		wheel.AddComponent<WheelScript>().brake = 50;
		// SwapUVs copies uv1 into the instance mesh's uv, and the shared asset's uv stays empty.
		Mesh asset = new Mesh { vertices = new Vector3[2], uv1 = new[] { new Vector2(1, 2), new Vector2(3, 4) } };
		GameObject decal = Obj("Decal");
		decal.AddComponent<MeshFilter>().sharedMesh = asset;
		decal.AddComponent<SwapUVs>();
		Host.Frame();
		Assert.Equal(50, ((WheelCollider)wheel.collider).brakeTorque);
		Assert.Equal(asset.uv1, decal.GetComponent<MeshFilter>().mesh.uv);
		Assert.Empty(asset.uv);
	}
}
