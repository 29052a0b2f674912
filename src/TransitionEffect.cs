/*
 * Removes its own object one second after Start.
 */
using UnityEngine;
using System.Collections;

public class TransitionEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(destroyEffect());
	}
	
	
	IEnumerator destroyEffect()
	{
		yield return new WaitForSeconds(1.0f);
		Destroy(gameObject);
	}
}
