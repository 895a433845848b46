/*
 * Runs a slow-motion bullet camera for a single shot. MakeAction spawns a bullet prefab, splits
 * the shot distance into camera steps and slows Time.timeScale. FixedUpdate then carries the
 * camera through those steps as the bullet closes on hitPos: at index 0 it holds near the bullet
 * at a nearly frozen time scale, and after a real-time pause furtherDivision speeds the bullet up
 * while index 1 chases it. Near the end the hit sound plays and time returns to normal.
 * afterCollision then detaches the camera, picks an offset view and sets isHited, which hands
 * FixedUpdate to its after-hit branch. The two methods share distance, index, canStart, isHited
 * and Time.timeScale, so MakeAction must run before anything else.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;
using System;

public class SlomoSniperX : MonoBehaviour
{
    public Rigidbody Enemy;                       
    public AudioSource BulletSound;
    public AudioClip BulletHitsound;
    public AudioClip AssaultBulletsound;


    /// <summary>
    /// Prefab cloned once per shot; it must carry a SlomoBullet component, which MakeAction and
    /// FixedUpdate read repeatedly.
    /// </summary>
    public GameObject Bullet;
    public GameObject[] AssualtBullets;
    public Camera myCam;


    RaycastHit Hit;
    
    /// <summary>
    /// Chooses the camera offset after the hit; right uses cameraViewAfterHit as it is, while left
    /// and random draw randomized offsets in afterCollision.
    /// </summary>
    public enum afterHit
    {
        front,
        left, 
        right, 
        random,
    }

    public afterHit HitView;

    public GameObject target;
    public float distance;
    /// <summary>
    /// Bullet instance of the current shot; FixedUpdate reads it every tick while canStart is set,
    /// and afterCollision destroys it.
    /// </summary>
    private GameObject bull;

    /// <summary>
    /// Set by MakeAction; cleared at the 90% threshold or once isHited, and it gates the
    /// bullet-following branch of FixedUpdate.
    /// </summary>
    private bool canStart;
    /// <summary>
    /// Distance minus the bullet's remaining gap to hitPos. Because furtherDivision shrinks
    /// distance, the value is measured from the start of the second leg after that call.
    /// </summary>
    public float coveredDistance;
    public float ind_Distance;
    public float ind_Speed;
    public float ActionTime;
    public float totalSlowmMoTime;
    public float TotalTimeScale;
    public float TimeScale;
    public float GameTime;
    public float bulletTime;
    public float HitTime;
    public bool isHited;
    
    /// <summary>
    /// Camera world position captured in afterCollision.
    /// </summary>
    float hitCamX;
    float hitCamY;
    float hitCamZ;

    /// <summary>
    /// Inspector offset; the random components in afterCollision are drawn between 5 and each of
    /// these values.
    /// </summary>
    public Vector3 cameraViewAfterHit;
    Vector3 viewAfterHit;
    /// <summary>
    /// 0 while the camera holds near the bullet, 1 after furtherDivision; the after-hit branch also
    /// uses it to pick the target FOV.
    /// </summary>
    public int index;
    public bool distanceBaseOrTimeBase;

    /// <summary>
    /// One Inspector-configured camera stage. Percentage is its share of the total shot distance,
    /// and CameraPostion is replaced per shot with a point on the bullet.
    /// </summary>
    [System.Serializable]
    public class CameraSteps
    {
        public string Name;
        public float Percentage;
        public float DistanceOfStep;
        public float ScaleOfTime;
        public float CameraSpeed;
        public float CameraFOV;
        public float CameraFOVSpeed;
        public float CameraLookSpeed;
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

        /// <summary>
        /// Keeps a reference to the transform, so the position and rotation getters return its live
        /// pose and follow the moving bullet.
        /// </summary>
        public void setCameraPosition(Transform Pose)
        {
            CameraPostion = Pose;
        }

        public Vector3 getCameraPosition()
        {
            return CameraPostion.position;
        }


        public Quaternion getCameraRotation()
        {
            return CameraPostion.rotation; 
        }
    }

    /// <summary>
    /// As a Lerp t the value 2 is clamped to 1, so rotations using it land on the target at once;
    /// multiplied by deltaTime it gives a gradual ease.
    /// </summary>
    float speedOfPose = 2;
    
    public float Step_Velocity = 1250;
    /// <summary>
    /// Step_TimeScale is applied by MakeAction; Step2_TimeScale is applied by furtherDivision, and
    /// a value above 1 speeds time up.
    /// </summary>
    public float Step_TimeScale = 0.008f;    
    public float Step2_TimeScale = 5;
    public float Step_Distance = 10;
    public float afterFastSpeed = 50;

    /// <summary>
    /// Needs at least two entries because FixedUpdate reads index 0 and 1, and the bullet's
    /// followPoint array needs at least as many entries as this one.
    /// </summary>
    public CameraSteps[] StepsOfCamera;

    public DepthOfField DepthEffect;
    public MotionBlur MotionBlurEffect;

    private Vector3 _dirForTarget;

    public Vector3 LastCamPositionOffset;
    public Vector3 SpecialActionCameraPos;

    private Transform LookAtTarget;

    public Vector3 hitPos;

    public float Step_CoveredDistance;
    /// <summary>
    /// Set by furtherDivision so that the 2.5 s branch can trigger it only once per shot.
    /// </summary>
    bool canFast = false;
    /// <summary>
    /// Real-time stamp taken when the bullet drops to speed 1 at the end of step 0; the 2 s and 2.5
    /// s thresholds are measured from it.
    /// </summary>
    float stayTime;
    public GameObject tempTarget;
    public Transform tempTransform;
    /// <summary>
    /// Requires DepthOfField and MotionBlur on this object; both start disabled.
    /// </summary>
    void Start()
    {
        DepthEffect = GetComponent<DepthOfField>();
        DepthEffect.enabled = false;

        MotionBlurEffect = GetComponent<MotionBlur>();
        MotionBlurEffect.enabled = false;
    }

    /// <summary>
    /// Converts percentages to units, for example 30% of 200 gives 60.
    /// </summary>
    void StepsDivisionsDistance(float totalDistance)
    {
        for (int a = 0; a < StepsOfCamera.Length; a++)
        {
            StepsOfCamera[a].setDistanceOfStep(totalDistance * (StepsOfCamera[a].getPercentage() / 100));
        }
    }

    /// <summary>
    /// Pairs step a with followPoint[a], so the camera anchors move with the bullet.
    /// </summary>
    void setCameraPositions(SlomoBullet BulletObj)
    {
        for (int a = 0; a < StepsOfCamera.Length; a++)
            StepsOfCamera[a].setCameraPosition(BulletObj.followPoint[a]);
    }
    /// <summary>
    /// MakeAction plays whatever clip is set, so after a hit the clip stays BulletHitsound until
    /// this method swaps it.
    /// </summary>
    public void PlayAssualtSound()
    {
        BulletSound.clip = AssaultBulletsound;
        BulletSound.Play();
    }
    /// <summary>
    /// _distance is the full shot length and hitPoint is where coveredDistance is measured against;
    /// index 0 and the step distances are reset for the new shot.
    /// </summary>
    public void MakeAction(GameObject _target, float _distance, Vector3 hitPoint,Vector3 _position,Vector3 _direction)
    {
        BulletSound.Play();
        LookAtTarget = _target.transform;
        _dirForTarget = _direction;
        index = 0;
        distance = _distance;

        StepsDivisionsDistance(distance);

        myCam.enabled = true;
        target = _target;
        hitPos = hitPoint;

        // Real-time start of the shot, read by totalSlowmMoTime.
        bulletTime = Time.realtimeSinceStartup;
        bull = Instantiate(Bullet, _position, Quaternion.LookRotation(_direction));
        bull.GetComponent<SlomoBullet>().BulletBackEffect.SetActive(true);
        bull.GetComponent<SlomoBullet>().BulletSpeedUpEffect.SetActive(false);

        setCameraPositions(bull.GetComponent<SlomoBullet>());
        bull.GetComponent<SlomoBullet>().Direction = _direction;

        // Back-reference so the bullet can reach this component.
        bull.GetComponent<SlomoBullet>().CameraEffect = GetComponent<SlomoSniperX>();

        myCam.gameObject.transform.position = bull.GetComponent<SlomoBullet>().StartSetupPoint.position;
        myCam.gameObject.transform.localRotation = bull.GetComponent<SlomoBullet>().StartSetupPoint.rotation;

        // Starts near 0 when _position is distance away from the target.
        coveredDistance = distance - Vector3.Distance(bull.gameObject.transform.position, _target.transform.position);
        // Slow first leg, for example a step-0 distance of 60 gives speed 12.
        bull.GetComponent<SlomoBullet>().setSpeed(StepsOfCamera[0].getDistanceOfStep() / 5);
        Time.timeScale = Step_TimeScale;
        isHited = false;
        canStart = true;
        canFast = false;
    }


    /// <summary>
    /// Second leg: with distance 200 and step 0 at 60, distance becomes 140 and the bullet speed is
    /// set to 140.
    /// </summary>
    void furtherDivision()
    {
        canFast = true;
        Step_Distance = StepsOfCamera[0].getDistanceOfStep();
        distance = distance - Step_Distance;

        HitTime = distance;
        if (HitTime > 0)
        {
            Time.timeScale = Step2_TimeScale;
        }

        bull.GetComponent<SlomoBullet>().setSpeed(distance);
    }

    /// <summary>
    /// The bookkeeping at the end runs every tick except the one in which furtherDivision returns
    /// early.
    /// </summary>
    void FixedUpdate()
    {
        if (isHited)
        {
            canStart = false;
            // Using the time scale as t eases back to 1, for example 0.5 becomes 0.75 and then
            // 0.9375; very small scales climb slowly at first.
            Time.timeScale = Mathf.Lerp(Time.timeScale, 1, Time.timeScale);

            if (tempTarget != null)
            {
                myCam.transform.LookAt(tempTarget.transform);
                Vector3 relativePos = tempTarget.transform.position - myCam.transform.position;
                Quaternion rotation = Quaternion.LookRotation(relativePos);
                myCam.transform.rotation = Quaternion.Slerp(myCam.transform.rotation, rotation, ind_Speed);
                // With t clamped to 1 this lands exactly on the look rotation, so the camera faces
                // tempTarget after each tick.
                myCam.transform.rotation = Quaternion.Lerp(myCam.transform.rotation, rotation, speedOfPose);

                DepthEffect.enabled = false;
                DepthEffect.focalTransform = tempTarget.transform;
                MotionBlurEffect.enabled = false;

                if (myCam.fieldOfView != StepsOfCamera[index].getCameraFOV())
                {
                    myCam.fieldOfView = Mathf.Lerp(myCam.fieldOfView, StepsOfCamera[index].getCameraFOV(), Time.timeScale * StepsOfCamera[index].getCameraFOVSpeed());
                }

            }


             // Every view offsets from the camera position saved in afterCollision; left and
             // right keep the current z.
             if(HitView == afterHit.front)
            {
                float z;
                // Inside FixedUpdate deltaTime equals fixedDeltaTime (0.02 × timeScale), so at
                // scale 1 the camera closes 4% of the gap per tick.
                float y = Mathf.Lerp(myCam.transform.position.y, hitCamY + cameraViewAfterHit.y, Time.deltaTime * speedOfPose);
                float x = Mathf.Lerp(myCam.transform.position.x, hitCamX + cameraViewAfterHit.x, Time.deltaTime * speedOfPose);

                z = Mathf.Lerp(myCam.transform.position.z, hitCamZ + cameraViewAfterHit.z, Time.deltaTime * speedOfPose);

                myCam.transform.position = new Vector3(x, y, z);
            }
            else if (HitView == afterHit.left || HitView == afterHit.right)
            {
                float x = Mathf.Lerp(myCam.transform.position.x, hitCamX + viewAfterHit.x, Time.deltaTime * speedOfPose);
                float y = Mathf.Lerp(myCam.transform.position.y, hitCamY + viewAfterHit.y, Time.deltaTime * speedOfPose);
                myCam.transform.position = new Vector3(x, y, myCam.transform.position.z);
            }
            else if (HitView == afterHit.random)
            {
                float x = Mathf.Lerp(myCam.transform.position.x, hitCamX + viewAfterHit.x, Time.deltaTime * speedOfPose);
                float y = Mathf.Lerp(myCam.transform.position.y, hitCamY + viewAfterHit.y, Time.deltaTime * speedOfPose);
                float z = Mathf.Lerp(myCam.transform.position.z, hitCamZ +viewAfterHit.z, Time.deltaTime * speedOfPose);
                myCam.transform.position = new Vector3(x, y, z);
            }
        }

        if (canStart)
        {
            // Recomputed every tick because the bullet moves.
            coveredDistance = distance - Vector3.Distance(hitPos, bull.transform.position);

            if (index == 0)
            {
                if (coveredDistance >= StepsOfCamera[0].getDistanceOfStep())
                {
                    // Speed is not 1 only on the first tick past step 0, so stayTime is stamped
                    // once.
                    if (bull.GetComponent<SlomoBullet>().getSpeed() != 1)
                    {
                        bull.GetComponent<SlomoBullet>().setSpeed(1);
                        stayTime = Time.realtimeSinceStartup;
                    }

                    // After 2.5 real seconds the bullet switches effects and starts the fast leg;
                    // the return skips this tick's fixedDeltaTime update.
                    if ((Time.realtimeSinceStartup - stayTime >= 2.5f) && !canFast)
                    {
                        bull.GetComponent<SlomoBullet>().BulletBackEffect.SetActive(false);
                        bull.GetComponent<SlomoBullet>().BulletSpeedUpEffect.SetActive(true);                        
                        furtherDivision();
                        index = 1;
                        return;
                    }
                    else if(Time.realtimeSinceStartup - stayTime > 2)
                    {
                        // Between 2 and 2.5 s the camera drifts toward step 1's point ahead of the
                        // switch.
                        myCam.transform.position = Vector3.Lerp(myCam.gameObject.transform.position, StepsOfCamera[1].getCameraPosition(), Time.timeScale);
                    }
                    else
                    {
                        myCam.transform.position = Vector3.Lerp(myCam.gameObject.transform.position, StepsOfCamera[0].getCameraPosition(), Time.timeScale);                    
                    }
                }
                else
                {
                    // Bullet still short of step 0: it shrinks toward 0.4 scale while time runs at
                    // 0.05, which replaces Step_TimeScale after the first tick.
                    if (bull.GetComponent<SlomoBullet>().BulletModel.gameObject.transform.localScale.x != .4f)
                    {
                        bull.GetComponent<SlomoBullet>().BulletModel.gameObject.transform.localScale = Vector3.Lerp(bull.GetComponent<SlomoBullet>().BulletModel.gameObject.transform.localScale, new Vector3(.4f, .4f, .4f), Time.timeScale);
                    }
                    myCam.transform.position = Vector3.Lerp(myCam.gameObject.transform.position, StepsOfCamera[0].getCameraPosition(), Time.timeScale);
                    Step_CoveredDistance = coveredDistance;
                    Time.timeScale = 0.05f;
                }


                // Keeps the camera aimed at the bullet during step 0.
                if(bull != null)
                {
                    Vector3 relativePos = bull.transform.position - myCam.transform.position;
                    Quaternion rotation = Quaternion.LookRotation(relativePos);
                    myCam.transform.rotation = Quaternion.Lerp(myCam.transform.rotation, rotation, speedOfPose);

                }
            }
            else
            {
                // Early part of the second leg, for example up to 35 units when distance is 140:
                // time drops to 0.01 and the camera approaches the bullet ten times slower.
                if (coveredDistance <= 0.25f * distance)
                {
                    myCam.fieldOfView = 60;
                    Time.timeScale = 0.01f;
                    bull.GetComponent<SlomoBullet>().setSpeed(StepsOfCamera[1].getDistanceOfStep() / 3);
                    myCam.transform.position = Vector3.Lerp(myCam.gameObject.transform.position, bull.transform.position, Time.timeScale * (StepsOfCamera[index].getCameraSpeed()) / 10);
                }
                else
                {
                    bull.GetComponent<SlomoBullet>().setSpeed(StepsOfCamera[1].getDistanceOfStep());
                    myCam.transform.position = Vector3.Lerp(myCam.gameObject.transform.position, bull.transform.position, Time.timeScale * (StepsOfCamera[index].getCameraSpeed()));
                    // Past that quarter, time eases back toward 1.
                    Time.timeScale = Mathf.Lerp(Time.timeScale, 1, Time.deltaTime * 2);
                }
            }

            // Fires at 90% of the remaining distance, for example 126 of 140; clearing canStart
            // makes it fire once.
            if (coveredDistance >= distance - (distance / 10) && !isHited && canStart)
            {
                myCam.fieldOfView = Mathf.Lerp(myCam.fieldOfView, 80, Time.timeScale * 5);

                BulletSound.clip = BulletHitsound;
                BulletSound.Play();
                canStart = false;
                StartCoroutine(LastView());
            }
        }

        TimeScale = Time.timeScale;
        GameTime = Time.realtimeSinceStartup;
        // Scaling the step keeps 50 physics ticks per real second; at scale 0.05 each tick covers
        // 0.001 game seconds.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        // Real seconds since MakeAction.
        totalSlowmMoTime = Time.realtimeSinceStartup - bulletTime;
    }

    /// <summary>
    /// Restores normal time at the hit threshold.
    /// </summary>
    IEnumerator LastView()
    {
        Time.timeScale = 1;
        Debug.Log("Last Step");
        yield return new WaitForSeconds(0.075f);
    }

    //provide unique view after collision*******
    public void afterCollision()
    {
        // Picks viewAfterHit, records the camera anchor and starts the after-hit phase; right
        // keeps cameraViewAfterHit as the offset.
        BulletSound.Stop();
        Debug.Log("Hit View = " + HitView);
        viewAfterHit = cameraViewAfterHit;
        if (HitView == afterHit.left)
        {
            // Left always puts the camera on negative x.
            float x = UnityEngine.Random.Range(5, cameraViewAfterHit.x) * -1;
            float y = UnityEngine.Random.Range(5, cameraViewAfterHit.y);
            float z = UnityEngine.Random.Range(5, cameraViewAfterHit.z);

            viewAfterHit = new Vector3(x, y, z);
        }
        else if (HitView == afterHit.front)
        {
            cameraViewAfterHit = new Vector3(cameraViewAfterHit.x, cameraViewAfterHit.y, cameraViewAfterHit.z);
        }
        else if (HitView == afterHit.random)
    {
            // Range(0, 10) gives 0 to 9, so each roll below 5 is a 50% chance.
            int r1 = UnityEngine.Random.Range(0, 10);
            int r2 = UnityEngine.Random.Range(0, 10);
            if(r1 < 5 )
            {
                float x = UnityEngine.Random.Range(5, cameraViewAfterHit.x) * -1;
                float y = UnityEngine.Random.Range(5, cameraViewAfterHit.y);
                float z = UnityEngine.Random.Range(5, cameraViewAfterHit.z);
                viewAfterHit = new Vector3(x, y, z);
                
            }
            else
            {
                float x = UnityEngine.Random.Range(5, cameraViewAfterHit.x);
                float y = UnityEngine.Random.Range(5, cameraViewAfterHit.y);
                float z = UnityEngine.Random.Range(5, cameraViewAfterHit.z);
                viewAfterHit = new Vector3(x, y, z);
            }

            // The second roll keeps the x and y of the first and can flip z negative.
            if (r2 < 5)
            {
                float x = viewAfterHit.x;
                float y = viewAfterHit.y;
                float z = UnityEngine.Random.Range(5, cameraViewAfterHit.z) * -1;
                viewAfterHit = new Vector3(x, y, z);

            }
            else
            {
                float x = viewAfterHit.x;
                float y = viewAfterHit.y;
                float z = UnityEngine.Random.Range(5, cameraViewAfterHit.z);
                viewAfterHit = new Vector3(x, y, z);
            }
        }
        // These are the anchor values for the view offsets in FixedUpdate.
        hitCamX = myCam.transform.position.x;
        hitCamY = myCam.transform.position.y;
        hitCamZ = myCam.transform.position.z;

        // Detaching keeps the camera from moving with its former parent.
        if (myCam.gameObject.transform.parent)
            myCam.gameObject.transform.parent = null;

        // The bullet survives 2 scaled seconds for the after-hit view.
        Destroy(bull, 2);
        isHited = true;

        StartCoroutine(_disableCamera());
    }

    
    /// <summary>
    /// Unparents the target so it stays in world space while the camera turns toward it.
    /// </summary>
    public void setTarget(GameObject t)
    {
        tempTarget = t;
        tempTarget.transform.parent = null;
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the 3 seconds stretch in real time while time is slowed.
    /// </summary>
    IEnumerator _disableCamera()
    {
        yield return new WaitForSeconds(3f);
        myCam.enabled = false;
    }

    IEnumerator _BarrelCamera()
    {
        // A single Lerp before the wait, so the camera moves toward the offset (+25, +2, +10.81)
        // only once.
        myCam.transform.position = Vector3.Lerp(myCam.gameObject.transform.position, new Vector3(myCam.gameObject.transform.position.x + 25, myCam.gameObject.transform.position.y + 2, myCam.gameObject.transform.position.z + 10.81f), Time.timeScale * StepsOfCamera[index].getCameraSpeed());
        yield return new WaitForSeconds(3f);
        myCam.enabled = false;
    }
}
