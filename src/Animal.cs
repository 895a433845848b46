/*
 * Moves a wild animal around a NavMesh by picking random destinations and plays Animation clips
 * that match its state. Start sets the wander radius from the "CurrentSeries" preference, caches
 * components, can give a deer a random material, and starts the move coroutine. The move coroutine
 * gets a target from getPos, picks random idle, walk and run clip indexes, waits, then clears
 * isStop. Update reads the shared Alert flag and isStop each frame to idle, walk or run. When
 * alerted, bears and rhinos later chase the player and start game over at close range, while other
 * animals keep running to new points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Animal : MonoBehaviour
{
    /// <summary>
    /// Static, so one value is shared by every Animal, and each instance's Start resets it to
    /// false.
    /// </summary>
    public static bool Alert;
    public Animals TypeOfAnimal;
    private Animation anim;
    public bool isStop;
    public string[] walkAnim;
    public string[] runAnim;
    public string[] idleAnim;
    public string attackAnim;
    public Vector3 currTarget;
    public NavMeshAgent agent;
    private NavMeshPath path;
    public Material[] Mats;
    public SkinnedMeshRenderer Skin;
    public float walkRadius = 5f;
    public GameObject player;
    private GamePlayController GPC;
    private int indexOfWalk;
    private int indexOfRun;
    private int indexOfIdle;
    /// <summary>
    /// Set by searchingForShooterDelay and never cleared here; once true, a bear or rhino chases
    /// the player instead of running to random points.
    /// </summary>
    private bool isDirectAlert;

    public enum Animals
    {
        Deer,
        Bear,
        Rhino,
        Rabit
    }

    private void Start()
    {
        GPC = FindObjectOfType<GamePlayController>();
        // With "rifle" the radius is 30 and with "shotgun" it is 15; any other value keeps the
        // serialized walkRadius.
        if (PlayerPrefs.GetString("CurrentSeries") == "rifle")
        {
            walkRadius = 30f;
        }
        else if (PlayerPrefs.GetString("CurrentSeries") == "shotgun")
        {
            walkRadius = 15f;
        }
        agent = gameObject.GetComponent<NavMeshAgent>();
        agent.updateRotation = true;
        Alert = false;
        path = agent.path;
        player = GameObject.FindWithTag("Player");
        anim = GetComponent<Animation>();
        // Only deer get a random material, written into slot 0 of a copy of the materials array
        // that is then assigned back.
        if (TypeOfAnimal.Equals(Animals.Deer))
        {
            Material[] mats = Skin.materials;
            mats[0] = Mats[UnityEngine.Random.Range(0, Mats.Length)];
            Skin.materials = mats;
        }
        StartCoroutine(move());
    }

    public Vector3 getPos()
    {
        NavMeshHit navHit;
        // The offset is scaled by walkRadius before the shotgun branch changes it, so a new radius
        // only affects the next call's offset and this call's sampling distance.
        Vector3 finalPos = UnityEngine.Random.insideUnitSphere * walkRadius;
        if (PlayerPrefs.GetString("CurrentSeries") == "rifle")
        {
            finalPos += transform.position;
        }
        else if (PlayerPrefs.GetString("CurrentSeries") == "shotgun")
        {
            print("Distance : " + Vector3.Distance(player.transform.position, transform.position));
            // Shotgun example: with the player 50 units away and the radius at 15, the point is up
            // to 15 units from the player and is sampled within 25 units.
            if (Vector3.Distance(player.transform.position, transform.position) > 40f)
            {
                walkRadius = 25f;
                finalPos += player.transform.position;
            }
            else
            {
                walkRadius = 15f;
                finalPos += transform.position;
            }
        }
        // Area mask 1 keeps sampling to the first NavMesh area. With a series other than rifle or
        // shotgun, finalPos is not offset, so the search is centred on the world origin.
        NavMesh.SamplePosition(finalPos, out navHit, walkRadius, 1);
        Vector3 finalPosition = navHit.position;
        print("Getting pos again ");
        return finalPosition;
    }

    /// <summary>
    /// With Alert set, it waits 2 seconds and then retargets. Otherwise it re-rolls the clips,
    /// walks for 5 seconds and then sets isStop.
    /// </summary>
    private IEnumerator LetsChange()
    {
        if (Alert)
        {
            yield return new WaitForSeconds(2f);
            currTarget = getPos();
            agent.SetDestination(currTarget);
        }
        else
        {
            indexOfIdle = UnityEngine.Random.Range(0, idleAnim.Length);
            indexOfWalk = UnityEngine.Random.Range(0, walkAnim.Length);
            indexOfRun = UnityEngine.Random.Range(0, runAnim.Length);
            isStop = false;
            currTarget = getPos();
            agent.SetDestination(currTarget);
            yield return new WaitForSeconds(5f);
            isStop = true;
        }
    }

    private IEnumerator move()
    {
        path = new NavMeshPath();
        currTarget = getPos();
        // A point with x at positive infinity is treated as no valid NavMesh point.
        if (currTarget.x != float.PositiveInfinity)
        {
            agent.SetDestination(currTarget);
            indexOfIdle = UnityEngine.Random.Range(0, idleAnim.Length);
            indexOfWalk = UnityEngine.Random.Range(0, walkAnim.Length);
            indexOfRun = UnityEngine.Random.Range(0, runAnim.Length);
            // While alerted it waits only 0.1 seconds before moving. Otherwise Update has already
            // set isStop, so the animal idles for 5 seconds before walking.
            if (Alert)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(5f);
            }
            isStop = false;
        }
        else
        {
            // Retries with a fresh random point in the next frame.
            yield return null;
            StartCoroutine(move());
        }
    }

    private void OnAlertReaction()
    {
    }

    private IEnumerator searchingForShooterDelay()
    {
        // The int overload excludes the maximum, so the delay is a whole number from 5 to 14
        // seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(5,15));
        isDirectAlert = true;
    }

    private void Update()
    {
        if (Alert)
        {
            if (TypeOfAnimal.Equals(Animals.Bear) || TypeOfAnimal.Equals(Animals.Rhino))
            {
                agent.acceleration = 2f;
                // The speed is re-rolled every frame while alerted, which keeps it somewhere
                // between 3 and 6.
                agent.speed = UnityEngine.Random.Range(3f, 6f);
                if (!isDirectAlert)
                {
                    // Each time the run clip restarts, another delay coroutine begins.
                    if (!anim.IsPlaying(runAnim[indexOfRun]))
                    {
                        anim.clip = anim.GetClip(runAnim[indexOfRun]);
                        anim.CrossFade(runAnim[indexOfRun]);
                        StartCoroutine(searchingForShooterDelay());
                    }
                    if (agent.remainingDistance < 2f)
                    {
                        StartCoroutine(move());
                    }
                }
                else
                {
                    agent.SetDestination(player.transform.position);
                    // Within 3 units the animal stops sharply and attacks. Game over starts
                    // whenever the attack clip is not already playing.
                    if(Vector3.Distance(this.gameObject.transform.position, player.transform.position) < 3)
                    {
                        agent.acceleration = 60;
                        agent.speed = 0f;
                        if (!anim.IsPlaying(attackAnim))
                        {
                            anim.CrossFade(attackAnim);
                            StartCoroutine(GPC.OnGameOver());
                        }
                    }
                }
            }
            else
            {
                // Deer and rabbits get a new speed only when their run clip starts. Other types
                // keep their current speed.
                if (!anim.IsPlaying(runAnim[indexOfRun]))
                {
                    anim.clip = anim.GetClip(runAnim[indexOfRun]);
                    anim.CrossFade(runAnim[indexOfRun]);
                    agent.acceleration = 2f;
                    if (TypeOfAnimal.Equals(Animals.Deer))
                    {
                        agent.speed = UnityEngine.Random.Range(2.5f, 3.5f);
                    }
                    else if (TypeOfAnimal.Equals(Animals.Rabit))
                    {
                        agent.speed = UnityEngine.Random.Range(0.5f, 1.5f);
                    }
                }
                // Getting within 2 units of the target starts a new leg toward a fresh point.
                if (agent.remainingDistance < 2f)
                {
                    StartCoroutine(move());
                }
            }
        }
        else
        {
            if (isStop)
            {
                if (!anim.IsPlaying(idleAnim[indexOfIdle]))
                {
                    anim.clip = anim.GetClip(idleAnim[indexOfIdle]);
                    anim.CrossFade(idleAnim[indexOfIdle]);
                }
                // A high acceleration with zero speed brings the agent to a quick stop while
                // idling.
                agent.acceleration = 60f;
                agent.speed = 0f;
            }
            else
            {
                if (!anim.IsPlaying(walkAnim[indexOfWalk]))
                {
                    anim.clip = anim.GetClip(walkAnim[indexOfWalk]);
                    anim.CrossFade(walkAnim[indexOfWalk]);
                }
                agent.acceleration = 2f;
                if (TypeOfAnimal.Equals(Animals.Bear))
                {
                    agent.speed = 1f;
                }
                else if (TypeOfAnimal.Equals(Animals.Rhino))
                {
                    agent.speed = 1f;
                }
                else if (TypeOfAnimal.Equals(Animals.Deer))
                {
                    agent.speed = 0.4f;
                }
                else if (TypeOfAnimal.Equals(Animals.Rabit))
                {
                    agent.speed = 0.35f;
                }
                // At 5 units the animal stops and starts move, which holds it idle for 5 seconds
                // before walking to the next point.
                if (agent.remainingDistance < 5f)
                {
                    isStop = true;
                    StartCoroutine(move());
                }
            }
        }
    }
}
