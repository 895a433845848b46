// Wildlife (jobs 20-21): the animals' walk, rest, flight and charge; the bullet camera's sequence.
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class WildlifeTests : HostTest
{
	/// <summary>
	/// Both are looked up by name once each round has started.
	/// </summary>
	Animal Deer, Bear;

	// A round started through the mission screen, with the first gun.
	void Round(string series = "rifle")
	{
		// The series is saved before launch, so the round reads it when it starts.
		Launch(() => PlayerPrefs.SetString("CurrentSeries", series));
		Game.Tap("MissionSelection", "PlayGame");
		Game.Wait(1);
		Game.Tap("GunSelection", "SelectGun", "Rifle M20");
		Game.Wait(0.5f);
		Deer = Get<Animal>("Deer"); Bear = Get<Animal>("Bear");
	}

	static bool Playing(Animal a, string clip) { return a.GetComponent<Animation>().IsPlaying(clip); }

	void WaitFor(System.Func<bool> done, float seconds)
	{
		// This steps one frame at a time until the condition holds or the time runs out; it never
		// fails by itself, so the asserts after it catch a timeout.
		for (float t = 0; t < seconds && !done(); t += Game.FrameTime) Game.Wait(Game.FrameTime);
	}

	[Fact]
	public void AnimalsWalkRestAndFleeWhenAlerted()
	{
		Round();
		// Waiting until the bear is over 5 units from its destination makes sure it has not just
		// arrived; one more frame lets the walk clip start.
		WaitFor(() => !Deer.isStop && !Bear.isStop && Bear.agent.remainingDistance > 5, 12);
		Game.Wait(Game.FrameTime);
		Assert.True(Playing(Deer, "walk") && Playing(Bear, "walk"));
		Assert.Equal(0.4f, Deer.agent.speed);
		Assert.Equal(1f, Bear.agent.speed);
		// A deer's walk target lies within 30.5 units of it.
		Assert.InRange(Vector3.Distance(Deer.currTarget, Deer.transform.position), 0, 30.5f);
		var dest = Bear.agent.destination;
		// The bear stops within 5 units of a destination at ground height 0, idles with speed 0,
		// and walks again within about a second after 4.8 s.
		WaitFor(() => Bear.isStop, 40);
		Assert.InRange(Vector3.Distance(Bear.transform.position, dest), 0, 5);
		Assert.Equal(0, dest.y);
		Game.Wait(4.8f);
		Assert.True(Playing(Bear, "idle") && Bear.agent.speed == 0);
		WaitFor(() => !Bear.isStop, 1);
		Game.Wait(Game.FrameTime);
		Assert.True(Playing(Bear, "walk") && Bear.agent.speed == 1);
		// One static flag makes every animal run; the deer runs at 2.5 to 3.5 and picks its next
		// flee point only within 2 units of the first.
		Animal.Alert = true;
		Game.Wait(0.1f);
		Assert.True(Playing(Deer, "run") && Playing(Bear, "run"));
		Assert.InRange(Deer.agent.speed, 2.5f, 3.5f);
		var first = Deer.agent.destination;
		WaitFor(() => Deer.agent.destination != first, 30);
		Assert.InRange(Vector3.Distance(Deer.transform.position, first), 0, 2);
	}

	[Fact]
	public void AShotAtTheDeerAlertsItAndTheBearChargesAndEndsTheRound()
	{
		Round();
		var player = GameObject.FindWithTag("Player").transform;
		// Five seconds after a shot at the deer both animals run, but the bear is not yet heading
		// for the player.
		Game.Shoot("Deer");
		Game.Wait(5);
		Assert.True(Playing(Deer, "run") && Playing(Bear, "run") && Bear.agent.destination != player.position);
		Assert.InRange(Deer.agent.speed, 2.5f, 3.5f);
		// Within 80 s the bear charges at 3 to 6 and stops to attack within 3 units; 2.5 s later
		// the round ends as Game Over.
		WaitFor(() => Bear.agent.destination == player.position, 80);
		Assert.InRange(Bear.agent.speed, 3, 6);
		WaitFor(() => Playing(Bear, "attack"), 40);
		Assert.InRange(Vector3.Distance(Bear.transform.position, player.position), 0, 3);
		Assert.Equal(0, Bear.agent.speed);
		Game.Wait(2.5f);
		Assert.Equal("Game Over", Text("LevelStatus"));
		Assert.Equal("GameOver", PlayerPrefs.GetString("GameStatus"));
	}

	[Fact]
	public void BulletCameraFollowsTheShotToTheTarget()
	{
		Round();
		var x = Get<SlomoSniperX>("Main Camera");
		var target = Game.Find("Target").transform;
		// The bullet is expected to spawn one unit ahead of the camera, aimed at the target, so d
		// is measured from there.
		var muzzle = x.transform.position + x.transform.forward;
		var dir = (target.position - muzzle).normalized;
		float d = Vector3.Distance(muzzle, target.position);
		Game.Shoot("Target");
		var b = Object.FindObjectOfType<SlomoBullet>();
		b.SetForceOnBullet(Vector3.zero);
		Assert.Equal(muzzle, b.transform.position);
		Assert.InRange((b.transform.forward - dir).magnitude, 0, 1e-3f);
		Assert.True(x.myCam.enabled);
		Assert.Equal(b.StartSetupPoint.position, x.myCam.transform.position);
		// The camera steps sit at 10% and 90% of d; for d = 200 they are 20 and 180.
		Assert.Equal(d * 0.1f, x.StepsOfCamera[0].DistanceOfStep, 3);
		Assert.Equal(d * 0.9f, x.StepsOfCamera[1].DistanceOfStep, 3);
		// Time slows to 0.008 until the bullet's speed reads 1, then to 0.05.
		Assert.Equal(0.008f, Time.timeScale);
		WaitFor(() => b.getSpeed() == 1, 20);
		float covered = Time.realtimeSinceStartup;
		Assert.Equal(0.05f, Time.timeScale);
		Assert.InRange(Vector3.Distance(x.myCam.transform.position, b.followPoint[0].position), 0, 5);
		WaitFor(() => x.index == 1, 5);
		// Moving from step 0 to step 1 takes 2.5 to 2.6 real seconds.
		Assert.InRange(Time.realtimeSinceStartup - covered, 2.5f, 2.6f);
		// The last step logs "Last Step" and restores a time scale of 1 with the bullet within d /
		// 10 of the target.
		WaitFor(() => Time.timeScale == 1, 120);
		Assert.Contains("Last Step", Out.ToString());
		Assert.InRange(Vector3.Distance(b.transform.position, target.position), 0, d / 10);
		// On impact the bullet is deactivated and the camera unparented; 0.1 s later it faces the
		// target, and after 3 s the camera is off and the bullet destroyed, so Unity's bool check
		// on it is false.
		Game.Tap(b.name, "OnCollisionEnter", "Target");
		Assert.False(b.gameObject.activeSelf);
		Assert.Null(x.myCam.transform.parent);
		Game.Wait(0.1f);
		Assert.InRange((x.myCam.transform.forward - (target.position - x.myCam.transform.position).normalized).magnitude, 0, 0.01f);
		Game.Wait(3);
		Assert.False(x.myCam.enabled);
		Assert.False(b);
	}

	[Fact]
	public void AfterEachHitTheCameraTakesItsViewBesideTheImpact()
	{
		Round();
		var x = Get<SlomoSniperX>("Main Camera");
		// With a view offset of (5, 5, 5), left moves the camera by (-5, 5, 0), and random keeps y
		// at 5 and only flips the signs of x and z.
		x.cameraViewAfterHit = new Vector3(5, 5, 5);
		foreach (var view in new[] { SlomoSniperX.afterHit.left, SlomoSniperX.afterHit.left, SlomoSniperX.afterHit.random })
		{
			x.HitView = view;
			Game.Shoot("Target");
			Game.Tap("SlomoBullet(Clone)", "OnCollisionEnter", "Target");
			var at = x.myCam.transform.position;
			Game.Wait(4);
			var d = x.myCam.transform.position - at;
			if (view == SlomoSniperX.afterHit.left) Assert.InRange((d - new Vector3(-5, 5, 0)).magnitude, 0, 0.01f);
			else Assert.InRange((new Vector3(Mathf.Abs(d.x), d.y, Mathf.Abs(d.z)) - new Vector3(5, 5, 5)).magnitude, 0, 0.01f);
		}
	}

	[Fact]
	public void SlowMotionEffectStepsByDistanceOrByTime()
	{
		Round();
		var s = Get<SlowMotionEffect>("Main Camera");
		s.StepsOfCamera[0].particles = new GameObject("Dust").AddComponent<ParticleSystem>();
		s.StepsOfCamera[0].isParticles = true;
		// Dust clones are counted to show one particle burst is spawned for each shot that passes
		// step 0.
		System.Func<GameObject[]> dust = () => Game.Active().Where(g => g.name == "Dust(Clone)").ToArray();
		float d = Vector3.Distance(s.transform.position + s.transform.forward, Game.Find("Target").transform.position);
		// In distance mode time is left at 1, step 0 sits at 30% of d and the index reaches 1
		// while the covered distance is between 30% and 70% of d.
		Game.Shoot("Target", "SlowMotionEffect");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(d * 0.3f, s.StepsOfCamera[0].DistanceOfStep, 3);
		WaitFor(() => s.index == 1, 2);
		Assert.InRange(s.coveredDistance, d * 0.3f, d * 0.7f);
		Assert.Equal(1f, Time.timeScale);
		s.distanceBaseOrTimeBase = false;
		var first = dust();
		Assert.Single(first);
		Game.Shoot("Target", "SlowMotionEffect");
		// In time mode the scale is d / 250 / ActionTime; for d = 100 and an ActionTime of 2 that
		// is 0.2.
		Assert.Equal(d / 250 / s.ActionTime, Time.timeScale, 4);
		Assert.Equal(0, s.index);
		// The index is still 0 at 0.9 s and 1 by 1.2 s.
		Game.Wait(0.9f);
		Assert.Single(dust().Except(first));
		Assert.Equal(0, s.index);
		Game.Wait(0.3f);
		Assert.Equal(1, s.index);
	}

	[Fact]
	public void ShotgunSeriesDrawsFarAnimalsTowardThePlayer()
	{
		Round("shotgun");
		var player = GameObject.FindWithTag("Player").transform.position;
		// In the shotgun series the bear's target is within 25 units of the player, and the deer's
		// near the point 20 right and 30 ahead of the player.
		Assert.InRange(Vector3.Distance(Bear.currTarget, player), 0, 25);
		Assert.InRange(Vector3.Distance(Deer.currTarget, player + new Vector3(20, 0, 30)), 0, 15.5f);
	}
}
