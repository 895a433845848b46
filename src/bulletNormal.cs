/*
 * Moves a projectile along its own forward axis every frame and destroys it LifeTime seconds after
 * Start. On its first collision it damages a tagged player or an explosive object, then
 * deactivates itself.
 */
using UnityEngine;

public class bulletNormal : MonoBehaviour
{
    
    [HideInInspector]
    public Transform target;
    private Quaternion targetRotation;
    public float LifeTime = 2f;
    [HideInInspector]
    public float Damage = 5;
    // Speed in m/s
    public float speed = 100;
    public float homingTrackingSpeed = 3;

    void Start()
    {
        Move();
        Destroy(gameObject, LifeTime);
    }
    public void SetTarget(Transform Target)
    {
        target = Target;
    }
    void Update()
    {
        Move();
    }
    void Move()
    {

        // Translate works in local space by default, so the bullet follows its own rotation; for
        // example, a speed of 100 over a 0.02 s frame moves it 2 units.
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
     
    }
    void OnCollisionEnter(Collision other)
    {
        // Damaging a player needs both the Player tag and an FPSPlayer component, while an
        // explosive needs only its component.
        if (other.gameObject.tag == "Player" && other.gameObject.GetComponent<FPSPlayer>())
        {
            other.gameObject.GetComponent<FPSPlayer>().ApplyDamage(Damage, null, false);
        }
        if (other.gameObject.GetComponent<ExplosiveObject>())
        {
            other.gameObject.GetComponent<ExplosiveObject>().ApplyDamage(Damage);
        }
        gameObject.SetActive(false);

    }
}
