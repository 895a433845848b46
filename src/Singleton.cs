/*
 * Keeps one lazily created component per type T; the constructor stores each new instance, and
 * Instance refills the slot on the persistent SingletonManager object when empty.
 */
using System.Collections;

using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : class {

	protected static T _instance;
	public Singleton() {
		Singleton<T>._instance = this as T;
	}

	public static T Instance {
		get {
			// Casting to UnityEngine.Object uses Unity's overloaded equality, which also treats
			// destroyed components as null.
			if ((Singleton<T>._instance as Object) == null) {
				// Adds T to the one shared persistent object when none is registered or it was destroyed.
				Singleton<T>._instance = SingletonManager.gameObject.AddComponent (typeof(T))  as T;
			}
			return Singleton<T>._instance;
		}
	}
		
	public static void Instantiate() {

		Singleton<T>._instance = Singleton<T>.Instance;
	}

	public void ExecuteAfterCoroutine(IEnumerator coroutine, System.Action action) {
		StartCoroutine (ExecuteAfterCoroutineActual (coroutine, action));
	}

	public IEnumerator ExecuteAfterCoroutineActual(IEnumerator coroutine, System.Action action) {
		// The action runs only after this coroutine completes.
		yield return StartCoroutine(coroutine);
		action ();
	}
}
