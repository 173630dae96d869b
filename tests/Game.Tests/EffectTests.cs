/*
 * Checks the projectile and effect scripts by running short stretches of time and reading health,
 * positions and which objects still exist. LifeControl health, starting at 100, is the damage
 * gauge in both tests.
 */
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest
{
	static GameObject Prefab(string tag) { GameObject p = Host.Prefab(tag); p.tag = tag; return p; }

	[Fact]
	public void TracersAndBombsDamageWhatTheyHitAndGo()
	{
		GameObject target = Obj("Target", null, 0, 0, 10);
		Box(target, 2);
		target.layer = 9;
		LifeControl life = target.AddComponent<LifeControl>();
		GameObject tracer = Obj("Tracer");
		Box(tracer, 0.2f, true);
		tracer.AddComponent<Rigidbody>().useGravity = false;
		tracer.rigidbody.velocity = new Vector3(0, 0, 50);
		// At 50 units a second, the tracer reaches the target 10 units away well within 0.5 s. It
		// takes 5 off health and leaves exactly one splash.
		TracerDestructor t = tracer.AddComponent<TracerDestructor>();
		t.damage = 5;
		t.splash = Prefab("Splash");
		Host.Run(0.5f);
		Assert.False(tracer);
		Assert.Equal(95, life.myHealth);
		Assert.Single(GameObject.FindGameObjectsWithTag("Splash"));

		BombScript[] bombs = new BombScript[2];
		for (int i = 0; i < 2; i++)
		{
			// i 0 puts a bomb over the target at z 10, and i 1 puts one over Field at z -10, which
			// has no LifeControl.
			GameObject bomb = Obj("Bomb", null, 0, 5, 10 - 20 * i);
			Box(bomb, 0.5f);
			bomb.AddComponent<Rigidbody>();
			bombs[i] = bomb.AddComponent<BombScript>();
			bombs[i].Damage = 10;
			bombs[i].damageRadius = 5;
			bombs[i].explosion = Prefab("Explosion");
		}
		Box(Obj("Field", null, 0, -1, -10), 2);
		Host.Run(2);
		// Only the bomb over the target is removed. Health goes from 95 to 75 and exactly one
		// explosion is left.
		Assert.False(bombs[0]);
		Assert.True(bombs[1]);
		Assert.Equal(75, life.myHealth);
		Assert.Single(GameObject.FindGameObjectsWithTag("Explosion"));
		GameObject idle = Obj("Idle tracer");
		idle.AddComponent<TracerDestructor>();
		// A tracer that hits nothing is removed a little after 2 s: it still exists at 1.98 s and
		// is gone by 2.04 s.
		Host.Run(1.98f);
		Assert.True(idle);
		Host.Run(0.06f);
		Assert.False(idle);
	}

	[Fact]
	public void ExplosionsPushFragmentsFlyBulletsEndAndLightsFade()
	{
		// The Explosion sits at the origin. The body 2 units along x loses 40 health and is pushed
		// along +x and upward.
		GameObject body = Obj("Body", null, 2, 0, 0);
		Box(body);
		body.AddComponent<Rigidbody>().useGravity = false;
		LifeControl life = body.AddComponent<LifeControl>();
		Obj("Blast").AddComponent<Explosion>();
		GameObject broken = Obj("Broken", null, 10, 0, 0);
		Obj("Piece", broken, 10.3f, 0, 0);
		// FragmentScript gives each child a Rigidbody with mass from 0.1 to 1 and a BoxCollider,
		// and flings it outward along +x.
		broken.AddComponent<FragmentScript>();
		SimpleBullet bullet = Obj("Bullet", null, 0, 0, 20).AddComponent<SimpleBullet>();
		TimedObjectDestructor timed = Obj("Timed", null, 0, 0, 30).AddComponent<TimedObjectDestructor>();
		timed.detachChildren = true;
		GameObject left = Obj("Left", timed.gameObject);
		Light lamp = Obj("Lamp").AddComponent<Light>();
		lamp.intensity = 8;
		FadeLight fade = lamp.gameObject.AddComponent<FadeLight>();
		fade.delay = 0.5f;
		fade.fadeTime = 2;
		FadeLight unlit = Obj("Unlit").AddComponent<FadeLight>();
		Host.Run(0.2f);
		Assert.True(body.rigidbody.velocity.x > 0 && body.rigidbody.velocity.y > 0);
		Assert.Equal(60, life.myHealth);
		Rigidbody piece = broken.transform.Find("Piece").rigidbody;
		Assert.InRange(piece.mass, 0.1f, 1);
		Assert.NotNull(piece.GetComponent<BoxCollider>());
		Assert.True(piece.velocity.x > 0);
		// The bullet covers 2 units in 0.2 s, so it moves 10 units a second along +z, and it is
		// gone by 0.6 s.
		Assert.Equal(22, bullet.transform.position.z, 1);
		// A FadeLight on an object with no Light removes that object.
		Assert.False(unlit);
		Host.Run(0.4f);
		Assert.False(bullet);
		Host.Run(0.9f);
		// At 1.5 s the fade has run 1 s of its 2 s after the 0.5 s delay, so intensity has dropped
		// from 8 to half, 4.
		Assert.Equal(4, lamp.intensity, 1);
		Assert.False(timed.gameObject);
		// The timed object is gone by 1.5 s, but detachChildren unparents its child first, so the
		// child survives at the root.
		Assert.True(left && left.transform.parent == null);
	}
}
