using UnityEngine;

/// <summary>
/// SoundInitializer will be placed at first scene and will initilize the Sound Manager object
/// </summary>
public class SoundInitializer : MonoBehaviour {

	
	public GameObject soundManagerPrefab;
	
	
	void Awake () {
		
		// Instantiate appends "(Clone)", so the rename lets this Find match on later loads and
		// stops a second SoundManager.
		if (!GameObject.Find ("SoundManager")) {
			GameObject prefab = Instantiate(soundManagerPrefab) as GameObject;
			prefab.name = "SoundManager";
		}
	}

// Update is called once per frame
	void Update () {

	}
}
