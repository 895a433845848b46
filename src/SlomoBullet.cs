/*
 * Drives a bullet by Rigidbody velocity and ConstantForce, spins its model every physics step, and
 * on collision passes the hit object to a SlomoSniperX camera effect and deactivates itself; Start
 * schedules its destruction after destrotTime seconds.
 */
using UnityEngine;
using System.Collections;

public class SlomoBullet : MonoBehaviour
{
	public Vector3 Direction;
	public Rigidbody rig;
	public bool Projectile;
	public float speed = 250;
	public float destrotTime = 2;
	public float rotationSpeed=10;
	public float Curr_rotationSpeed=10;
	public Transform StartSetupPoint;
	public Transform[] followPoint;
	public Transform BulletModel;
	public SlomoSniperX CameraEffect;
	public GameObject BulletBackEffect;
	public GameObject BulletSpeedUpEffect;
	ConstantForce ForceComponent;
	public GameObject[] AssualtBullets;
	public MeshRenderer BulletMesh;



    void Start ()
	{
		rig = GetComponent<Rigidbody> ();
		ForceComponent=GetComponent<ConstantForce>();
		Destroy (this.gameObject, destrotTime);
	}

	IEnumerator SpawnShell ()
	{
		yield return new WaitForSeconds(0.025f);
        Debug.LogError("SpawnShell");
		AssualtBullets[1].SetActive(true);
        CameraEffect.BulletSound.Play();
        yield return new WaitForSeconds(0.025f);
        AssualtBullets[2].SetActive(true);
        CameraEffect.BulletSound.Play();
    }


    public void SetForceOnBullet(Vector3 Force )
    {
        // This can run before Start caches the component, so it is fetched here on demand.
        if (ForceComponent == null)
            ForceComponent = GetComponent<ConstantForce>();
        ForceComponent.force=Force;


    }
	void FixedUpdate ()
	{
        if (Curr_rotationSpeed!=2){
		// The Lerp factor is timeScale times rotationSpeed, clamped to 1; with defaults 1*10 the
		// spin snaps straight to 2, while at timeScale 0.05 it moves half way each step.
		Curr_rotationSpeed=Mathf.Lerp(Curr_rotationSpeed,2,Time.timeScale*rotationSpeed);

        }
        BulletModel.Rotate (Vector3.forward * Curr_rotationSpeed);
    }

	public void setRotationSpeed (float Value)
	{
		rotationSpeed = Value;
	}

	public void setSpeed(float value)
	{ 
		speed = value;
		
		// rig is only cached in Start, so a setSpeed call made earlier reads the component
		// directly.
		if (rig != null)
			rig.velocity = Direction * value;
		else
			GetComponent<Rigidbody> ().velocity = Direction * value;

	}
		
	public float getSpeed()
	{
		return this.speed;
	}

	void OnCollisionEnter (Collision Other)
	{

        print("Collider Obj : " + Other.gameObject.name);


        CameraEffect.afterCollision();
        CameraEffect.setTarget(Other.gameObject);
        this.gameObject.SetActive(false);
    }

}
