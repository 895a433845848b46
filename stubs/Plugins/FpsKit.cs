// Plain stand-in of the Realistic FPS Prefab asset: components that only keep the state the game reads.
using UnityEngine;

/// <summary>
/// ApplyDamage only subtracts from hitPoints, and Awake finds or adds an Ironsights component, so
/// IronsightsComponent is never left null.
/// </summary>
public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100f;
	public bool restarting;
	public Ironsights IronsightsComponent;

	void Awake()
	{
		if (IronsightsComponent == null) IronsightsComponent = GetComponent<Ironsights>();
		if (IronsightsComponent == null) IronsightsComponent = gameObject.AddComponent<Ironsights>();
	}

	public void ApplyDamage(float damage, Transform attacker = null, bool isMeleeAttack = false) { hitPoints -= damage; }
}

public class Ironsights : MonoBehaviour { public bool reloading; }
public class FPSRigidBodyWalker : MonoBehaviour { public bool sprintActive; }
public class WeaponBehavior : MonoBehaviour { }
public class CameraControl : MonoBehaviour { }
public class SmoothMouseLook : MonoBehaviour { public float sensitivity = 1f; }

public class ExplosiveObject : MonoBehaviour
{
	public float hitPoints = 100f;
	public void ApplyDamage(float damage) { hitPoints -= damage; }
}
