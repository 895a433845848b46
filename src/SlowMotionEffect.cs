/*
 * Runs a slow-motion bullet camera: MakeAction spawns the bullet, sizes each camera stage and sets
 * the starting time scale, and FixedUpdate then steers the camera through the stages toward the
 * bullet. Stages advance by the bullet's covered distance or by real seconds elapsed, depending on
 * distanceBaseOrTimeBase. afterCollision switches FixedUpdate into an after-hit drift around the
 * impact point, unparents the camera, destroys the bullet and disables the camera two scaled
 * seconds later. State such as index, isHited and canStart is shared across these calls, so
 * MakeAction must run before FixedUpdate can read StepsOfCamera[index].
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

public class SlowMotionEffect : MonoBehaviour
{
    public enum afterHit {front,left,right,random };
    public GameObject Bullet;
    public Camera myCam;
    RaycastHit Hit;
    public float distance;
    public afterHit HitView;
    GameObject bull;
    /// <summary>
    /// Rate factor for the after-hit Lerp; at 2 with a 0.02 s delta, each tick closes about 4% of
    /// the remaining gap.
    /// </summary>
    float speedOfPose = 2f;
    bool canStart;
    public float coveredDistance;
    public float ind_Distance;
    public float ind_Speed;
    public GameObject target;
    public float ActionTime;
    public float totalSlowmMoTime;
    public float TotalTimeScale;
    public float TimeScale;
    public float GameTime;
    public float bulletTime;
    public float HitTime;

    public float _StartUpDelay = 1;

    bool isHited = false;
    float hitCamX, hitCamY, hitCamZ;
    public Vector3 cameraViewAfterHit;
    Vector3 viewAfterHit;
    public int index;
    int particlesIndex;

    public bool distanceBaseOrTimeBase;// true for distance , false for time;
    public float multiplierTimeScale = 0.2f;

    /// <summary>
    /// Ordered camera stages; index walks through them from 0 and never passes the last entry.
    /// </summary>
    public CameraSteps[] StepsOfCamera;

    [System.Serializable]
    public class CameraSteps
    {
        public string Name;
        public float Percentage,DistanceOfStep;
        public float ScaleOfTime;
        public float CameraSpeed, CameraFOV, CameraFOVSpeed, CameraLookSpeed;
        public Transform CameraPostion;
        public Quaternion CameraRotation;
        public ParticleSystem particles;
        public bool isFocusEffect;
        public bool isBlurEffect;
        public bool isParticles;

        public float getCameraSpeed()
        {
            return CameraSpeed;
        }
        //Look At
        public float getCameraLookSpeed()
        {
            return CameraLookSpeed;
        }
        public float getCameraFOVSpeed()
        {
            return CameraFOVSpeed;
        }
        public float getCameraFOV()
        {
            return CameraFOV;
        }
        public float getPercentage()
        {
            return Percentage;
        }
        public float getDistanceOfStep()
        {
            return DistanceOfStep;
        }
        public void setDistanceOfStep(float dis)
        {
            DistanceOfStep = dis;
        }
        public void setTimeScaleOfStep(float value)
        {
            ScaleOfTime = value;
        }
        public float getTimeScaleOfStep()
        {
            return ScaleOfTime;
        }
        public void setCameraPosition(Transform Pose)
        {
            CameraPostion = Pose;
        }

        /// <summary>
        /// Position and rotation are both read from the transform set by setCameraPosition, so that
        /// must be assigned before either getter runs.
        /// </summary>
        public Vector3 getCameraPosition()
        {
            return CameraPostion.position;
        }

        public Quaternion getCameraRotation()
        {
            return CameraPostion.rotation;
        }
    };

    public GameObject bloodEffect;
    public DepthOfField DepthEffect;
    public MotionBlur MotionBlurEffect;

    private void Start()
    {
        // Both effects sit on this object and start disabled; stage flags and the after-hit branch
        // switch them on later.
        DepthEffect = GetComponent<DepthOfField>();
        DepthEffect.enabled = false;
        MotionBlurEffect = GetComponent<MotionBlur>();
        MotionBlurEffect.enabled = false;
    }
    /// <summary>
    /// Thresholds are measured from the shot's start, so percentages work as cumulative marks: with
    /// 200 units and percentages 25, 60, 100 the stages end at 50, 120 and 200.
    /// </summary>
    void StepsDivisionsDistance(float totalDistance)
    {
        for (int i = 0; i < StepsOfCamera.Length; i++)
        {
            StepsOfCamera[i].setDistanceOfStep((totalDistance) * (StepsOfCamera[i].getPercentage() / 100));
        }
    }
    void StepsDivisionsTime(float hitTime)
    {
        // Slows time so the bullet's flight fills ActionTime: a HitTime of 0.5 s with ActionTime 5
        // gives a scale of 0.1.
        TotalTimeScale = hitTime / ActionTime;
        Time.timeScale = TotalTimeScale;
        for (int i = 0; i < StepsOfCamera.Length; i++)
        {
            StepsOfCamera[i].setDistanceOfStep((distance) * (StepsOfCamera[i].getPercentage() / 100));
        }
    }
    void setCameraPositions(SlomoBullet BulletObj)
    {
        for (int i = 0; i < StepsOfCamera.Length; i++)
        {
            // Stage i takes the bullet's follow point i, so followPoint needs at least as many
            // entries as StepsOfCamera.
            StepsOfCamera[i].setCameraPosition(BulletObj.followPoint[i]);
        }
    }
    public void MakeAction(GameObject _target, float _distance,Vector3 hitPoint ,Vector3 _position, Vector3 _direction)
    {
        // Resets time and stage counters so a new shot starts from stage 0; particlesIndex -1 lets
        // stage 0 spawn its particles.
        Time.timeScale = 1;
        index = 0;
        particlesIndex = -1;
        distance = _distance;
        myCam.enabled = true;
        target = _target;
        hitPOs = hitPoint;
        // Real time, unaffected by Time.timeScale, so the time-based stage thresholds count
        // wall-clock seconds.
        bulletTime = Time.realtimeSinceStartup;
        bull = Instantiate(Bullet, _position, Quaternion.LookRotation(_direction));
        // Seconds of flight at the bullet's speed, e.g. 300 units at 600 units/s gives 0.5 s; it
        // feeds the time-based scale and particle lifetime.
        HitTime = (distance / bull.GetComponent<SlomoBullet>().getSpeed());
        setCameraPositions(bull.GetComponent<SlomoBullet>());
        if (distanceBaseOrTimeBase)
        {
            StepsDivisionsDistance(distance);
        }
        else {             StepsDivisionsTime(HitTime);         }
        //Bullet setup
        bull.GetComponent<SlomoBullet>().Direction = _direction;
        bull.GetComponent<SlomoBullet>().CameraEffect = GetComponent<SlomoSniperX>();
        //camera setup
        myCam.gameObject.transform.position = bull.GetComponent<SlomoBullet>().StartSetupPoint.position;
        myCam.gameObject.transform.localRotation = bull.GetComponent<SlomoBullet>().StartSetupPoint.rotation;

        // Covered distance is total distance minus what remains to the target, so it starts near 0
        // and grows as the bullet flies.
        coveredDistance =distance- Vector3.Distance(bull.gameObject.transform.position, _target.transform.position);
        isHited = false;
        // Set last, after bullet, stages and camera are ready, since FixedUpdate reads all of them
        // once this is true.
        canStart = true;
    }
    void FixedUpdate()
    {
        if (isHited)
        {
            // Once hit, the stage-following block below is stopped for good until the next
            // MakeAction.
            canStart = false;
            float d = Vector3.Distance(myCam.transform.position, StepsOfCamera[index].getCameraPosition());
            if (tempTarget)
            {
                Vector3 motion = tempTarget.position - myCam.transform.position;
                Quaternion posRotation = Quaternion.LookRotation(motion);
                // The turn factor is time scale over distance to the current stage point, so the
                // camera turns faster as it nears that point.
                myCam.transform.rotation = Quaternion.Slerp(myCam.transform.rotation, posRotation, Time.timeScale / d);
                DepthEffect.focalTransform = tempTarget.transform;
                DepthEffect.enabled = true;
                MotionBlurEffect.enabled = true;
            }
            if (HitView == afterHit.front)
            {
                // hitCamZ is the camera z captured at impact, so the front view only slides along z
                // to that point plus the offset.
                float z = Mathf.Lerp(myCam.transform.position.z, hitCamZ + cameraViewAfterHit.z, Time.deltaTime * speedOfPose);
                myCam.transform.position = new Vector3(myCam.transform.position.x, myCam.transform.position.y, z);
            }
            else if (HitView == afterHit.left || HitView == afterHit.right)
            {
                // Here x and y move toward the rolled view as offsets from the impact point.
                float xx = Mathf.Lerp(myCam.transform.position.x, hitCamX + viewAfterHit.x, Time.deltaTime * speedOfPose);
                float yy = Mathf.Lerp(myCam.transform.position.y, hitCamY + viewAfterHit.y, Time.deltaTime * speedOfPose);
                myCam.transform.position = new Vector3(xx, yy, myCam.transform.position.z);
            }
            else if (HitView == afterHit.random)
            {
                float xx = Mathf.Lerp(myCam.transform.position.x, hitCamX + viewAfterHit.x, Time.deltaTime * speedOfPose);
                float yy = Mathf.Lerp(myCam.transform.position.y, hitCamY + viewAfterHit.y, Time.deltaTime * speedOfPose);
                float zz = Mathf.Lerp(myCam.transform.position.z, hitCamZ + viewAfterHit.z, Time.deltaTime * speedOfPose);
                myCam.transform.position = new Vector3(xx, yy, zz);
            }
        }
        if (canStart)
        {
            ind_Distance = Vector3.Distance(myCam.transform.position, StepsOfCamera[index].getCameraPosition());
            // Units to the stage point divided by the stage's ScaleOfTime: 10 units with
            // ScaleOfTime 2 gives 5, used as both the Slerp/Lerp factor and the MoveTowards step
            // per tick, so values of 1 or more snap rotation and FOV.
            ind_Speed = ind_Distance / StepsOfCamera[index].getTimeScaleOfStep();
            if (bull != null)
            {
                Vector3 motion = bull.transform.position - myCam.transform.position;
                Quaternion posRotation = Quaternion.LookRotation(motion);
                myCam.transform.rotation = Quaternion.Slerp(myCam.transform.rotation, posRotation, ind_Speed);
                if (myCam.fieldOfView != StepsOfCamera[index].getCameraFOV())
                {
                    myCam.fieldOfView = Mathf.Lerp(myCam.fieldOfView, StepsOfCamera[index].getCameraFOV(), ind_Speed);
                }
            }
            // Measured against the stored hit point, not the target object, so it tracks the
            // planned impact even if the target moves.
            coveredDistance = distance - Vector3.Distance(hitPOs, bull.transform.position);
            myCam.gameObject.transform.position = Vector3.MoveTowards(myCam.gameObject.transform.position, StepsOfCamera[index].getCameraPosition(), ind_Speed);
            if (StepsOfCamera[index].particles != null && StepsOfCamera[index].isParticles && particlesIndex < index)
            {
                GameObject Obj = Instantiate(StepsOfCamera[index].particles.gameObject, bull.transform.position, Quaternion.identity);
                Obj.transform.parent = null;
                // Lifetime is in scaled seconds, so under slow motion the particles last longer in
                // real time.
                Destroy(Obj, HitTime + 1);
                // Noted so the burst spawns once per stage of a shot instead of every physics tick.
                particlesIndex = index;
            }
            MotionBlurEffect.enabled = StepsOfCamera[index].isBlurEffect;
            if (StepsOfCamera[index].isFocusEffect)
            {
                DepthEffect.enabled = true;
                DepthEffect.focalTransform = bull.transform;
            }
            if(distanceBaseOrTimeBase)
            {
                // At most one stage is passed per physics tick, even if coveredDistance already
                // exceeds several thresholds.
                if (coveredDistance > StepsOfCamera[index].getDistanceOfStep())
                {
                    if (index < (StepsOfCamera.Length-1))
                        index += 1;
                }
            }
            else
            {
                // Compares the elapsed real seconds from the previous tick, since totalSlowmMoTime
                // is only refreshed after this check.
                if (totalSlowmMoTime > StepsOfCamera[index].getTimeScaleOfStep())
                {
                    if (index < (StepsOfCamera.Length-1))
                        index += 1;
                }
            }
            totalSlowmMoTime = Time.realtimeSinceStartup - bulletTime;
        }
        TimeScale = Time.timeScale;
        GameTime = Time.realtimeSinceStartup;
        // Scales the physics step with time so physics ticks per real second stay constant: at
        // scale 0.1 the step is 0.002 s.
        Time.fixedDeltaTime = 0.02F * Time.timeScale;
    }
    /// <summary>
    /// Each axis is drawn between 5 and its configured value into viewAfterHit, so every hit draws
    /// from cameraViewAfterHit as set.
    /// </summary>
    public void afterCollision()
    {
        if (HitView == afterHit.left)
        {
            viewAfterHit = new Vector3((Random.Range(5.0f, cameraViewAfterHit.x) * -1), Random.Range(5.0f, cameraViewAfterHit.y), Random.Range(5.0f, cameraViewAfterHit.z));
        }
        else if (HitView == afterHit.right)
        {
            viewAfterHit = new Vector3((Random.Range(5.0f, cameraViewAfterHit.x)), Random.Range(5.0f, cameraViewAfterHit.y), Random.Range(5.0f, cameraViewAfterHit.z));
        }
        else if (HitView == afterHit.random)
        {
            // Values 0 to 4 pick the negative side and 5 to 9 the positive, giving each sign an
            // even chance on x and z separately.
            int rand_X = Random.Range(0, 10);
            int rand_Z = Random.Range(0, 10);

            if (rand_X < 5)
            {
                viewAfterHit = new Vector3(Random.Range(5.0f, cameraViewAfterHit.x) * -1.0f, Random.Range(5.0f, cameraViewAfterHit.y), Random.Range(5.0f, cameraViewAfterHit.z));
            }
            else { viewAfterHit = new Vector3((Random.Range(5.0f, cameraViewAfterHit.x)), Random.Range(5.0f, cameraViewAfterHit.y), Random.Range(5.0f, cameraViewAfterHit.z)); }
            if (rand_Z < 5)
            {
                viewAfterHit = new Vector3(viewAfterHit.x, viewAfterHit.y, Random.Range(5.0f, cameraViewAfterHit.z) * -1.0f);
            }
            else { viewAfterHit = new Vector3(viewAfterHit.x, viewAfterHit.y, Random.Range(5.0f, cameraViewAfterHit.z)); }
        }
        // The impact position is kept as the base for the offsets in FixedUpdate.
        hitCamX = myCam.transform.position.x;
        hitCamY = myCam.transform.position.y;
        hitCamZ = myCam.transform.position.z;

        // Unparenting keeps the camera from following a moving or destroyed parent during the
        // after-hit drift.
        if (myCam.gameObject.transform.parent)
        {
            myCam.gameObject.transform.parent = null;
        }

        Destroy(bull, 2);
        isHited = true;
        // WaitForSeconds counts scaled time, so at a time scale of 0.1 the camera stays on for
        // about 20 real seconds.
        StartCoroutine(_disableCamera());
    }
    /// <summary>
    /// World-space impact point set by MakeAction; it is the reference for coveredDistance and
    /// where CallDeath places tempTarget.
    /// </summary>
    public Vector3 hitPOs;
    public Transform tempTarget;
    /// <summary>
    /// The passed object is not used; tempTarget is unparented first so its localPosition equals
    /// its world position, placing it exactly at hitPOs.
    /// </summary>
    public void CallDeath(GameObject Object)
    {
        tempTarget.parent = null;
        tempTarget.localPosition = hitPOs;
    }

    IEnumerator _disableCamera()
    {
        yield return new WaitForSeconds(2);
        myCam.enabled = false;
    }
}
