/*
 * Destroys its own GameObject eight seconds of scaled time after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyItem : MonoBehaviour {

	void Start(){
		StartCoroutine(DestroyWait());
	}
	IEnumerator DestroyWait(){
		yield return new WaitForSeconds(8);
		Destroy(gameObject);

	}
}
