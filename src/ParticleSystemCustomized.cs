/*
 * Replays the attached particle system by real elapsed time since enabling, so it keeps animating
 * when Time.timeScale slows gameplay.
 */
using UnityEngine;

public class ParticleSystemCustomized : MonoBehaviour {
	float paticleStartTime;
	float paticleDeltaTime;
	ParticleSystem particleSys;
	void Awake () {
		particleSys = GetComponent<ParticleSystem>();	
	}
	void OnEnable()
	{
		paticleStartTime = Time.realtimeSinceStartup;
	}
	void Update()
	{
		paticleDeltaTime = Time.realtimeSinceStartup - paticleStartTime;
		particleSys.Simulate(paticleDeltaTime);
	}
}
