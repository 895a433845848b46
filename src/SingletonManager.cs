/*
 * Lazily creates one GameObject kept across scene loads, recreating it once destroyed, to host
 * singleton components.
 */
using UnityEngine;

public class SingletonManager {

	static GameObject _gameObject=null;

	public static GameObject gameObject {
		get {
			if (_gameObject == null) {
				_gameObject = new GameObject ("-SingletonManager");
				GameObject.DontDestroyOnLoad (_gameObject);
			}

			return _gameObject;
		}
	}
}
