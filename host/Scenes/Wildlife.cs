// The gameplay scene's wildlife (a deer and a bear) and the bullet camera (SlomoSniperX and
// SlowMotionEffect on the main camera, their bullet prefab and a Target in front).
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace Host
{
	static partial class Scenes
	{
		/// <summary>
		/// Places the animals relative to the player and fits the bullet camera onto the main
		/// camera.
		/// </summary>
		static partial void RoundWildlife(Round r)
		{
			var p = r.Player.transform.position;
			// With the player at the origin, the deer stands at (20, 0, 30) and the bear at (-25,
			// 0, 35).
			WildlifeAnimal("Deer", Animal.Animals.Deer, p + new Vector3(20, 0, 30));
			var bear = WildlifeAnimal("Bear", Animal.Animals.Bear, p + new Vector3(-25, 0, 35));
			// The assignment inside the call sets attackAnim to "attack" and adds the clip under
			// that same name.
			bear.GetComponent<Animation>().AddClip(new AnimationClip(), bear.attackAnim = "attack");
			var cam = r.Camera.gameObject;
			cam.AddComponent<DepthOfField>();
			cam.AddComponent<MotionBlur>();
			var bc = Go("BulletCamera", cam);
			var myCam = bc.AddComponent<Camera>();
			// The bullet camera starts disabled; SlomoSniperX and SlowMotionEffect share it,
			// together with the same bullet prefab and sound.
			myCam.enabled = false;
			var sound = bc.AddComponent<AudioSource>();
			var bullet = WildlifeBullet();
			var x = cam.AddComponent<SlomoSniperX>();
			x.myCam = myCam; x.BulletSound = sound; x.Bullet = bullet;
			x.BulletHitsound = Clip("BulletHit"); x.AssaultBulletsound = Clip("AssaultBullet");
			x.cameraViewAfterHit = new Vector3(0, 2, -5);
			// The step percentages add up to 100: 10 + 90 here, 30 + 70 below.
			x.StepsOfCamera = new[]
			{
				new SlomoSniperX.CameraSteps { Name = "Barrel", Percentage = 10, CameraSpeed = 1, CameraFOV = 40, CameraFOVSpeed = 1, CameraLookSpeed = 1 },
				new SlomoSniperX.CameraSteps { Name = "Flight", Percentage = 90, CameraSpeed = 5, CameraFOV = 60, CameraFOVSpeed = 1, CameraLookSpeed = 1 },
			};
			var s = cam.AddComponent<SlowMotionEffect>();
			s.myCam = myCam; s.Bullet = bullet; s.ActionTime = 4; s.distanceBaseOrTimeBase = true;
			s.cameraViewAfterHit = new Vector3(0, 2, -5);
			s.StepsOfCamera = new[]
			{
				new SlowMotionEffect.CameraSteps { Name = "Barrel", Percentage = 30, ScaleOfTime = 1, CameraSpeed = 1, CameraFOV = 40, CameraFOVSpeed = 1, isBlurEffect = true },
				new SlowMotionEffect.CameraSteps { Name = "Flight", Percentage = 70, ScaleOfTime = 3, CameraSpeed = 5, CameraFOV = 60, CameraFOVSpeed = 1, isFocusEffect = true },
			};
			// What the shots aim at, 200 ahead of the camera.
			Go("Target").transform.position = r.Camera.transform.position + r.Camera.transform.forward * 200;
		}

		/// <summary>
		/// Builds an animal at a world point with empty walk, run and idle clips whose names match
		/// its animation arrays.
		/// </summary>
		static Animal WildlifeAnimal(string name, Animal.Animals type, Vector3 at)
		{
			var go = Go(name);
			go.transform.position = at;
			go.AddComponent<NavMeshAgent>();
			var anim = go.AddComponent<Animation>();
			foreach (var c in new[] { "walk", "run", "idle" }) anim.AddClip(new AnimationClip(), c);
			var a = go.AddComponent<Animal>();
			a.TypeOfAnimal = type;
			a.isStop = true; // stands until its first move, 5 s in
			a.walkAnim = new[] { "walk" }; a.runAnim = new[] { "run" }; a.idleAnim = new[] { "idle" };
			a.Skin = Go("Body", go).AddComponent<SkinnedMeshRenderer>();
			// Two named materials, for example DeerBrown and DeerGrey; the skin starts with the
			// first.
			a.Mats = new[] { new Material { name = name + "Brown" }, new Material { name = name + "Grey" } };
			a.Skin.material = a.Mats[0];
			return a;
		}

		// The bullet: it flies on its Rigidbody, pushed by its ConstantForce, with the camera's
		// start point and follow points, its model and effects as children.
		static GameObject WildlifeBullet()
		{
			return Prefab("SlomoBullet", go =>
			{
				go.AddComponent<Rigidbody>();
				// The force acts along the bullet's own z axis, 625, so it pushes the bullet the
				// way it faces.
				go.AddComponent<ConstantForce>().relativeForce = new Vector3(0, 0, 625);
				var b = go.AddComponent<SlomoBullet>();
				b.StartSetupPoint = Go("StartSetupPoint", go).transform;
				// The start point is 3 behind and 0.5 above the bullet, in its local space.
				b.StartSetupPoint.localPosition = new Vector3(0, 0.5f, -3);
				b.followPoint = new[] { Go("FollowPoint0", go).transform, Go("FollowPoint1", go).transform };
				b.followPoint[0].localPosition = new Vector3(1, 0.3f, -2);
				b.followPoint[1].localPosition = new Vector3(0, 0.2f, -1.5f);
				b.BulletModel = Go("BulletModel", go).transform;
				b.BulletMesh = b.BulletModel.gameObject.AddComponent<MeshRenderer>();
				b.BulletBackEffect = Go("BulletBackEffect", go);
				// The speed-up effect and the three assault bullets start inactive, while the back
				// effect starts active.
				b.BulletSpeedUpEffect = Go("BulletSpeedUpEffect", go, false);
				b.AssualtBullets = new GameObject[3];
				for (int i = 0; i < 3; i++) b.AssualtBullets[i] = Go("AssualtBullet" + i, go, false);
			});
		}
	}
}
