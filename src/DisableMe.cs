/*
 * Blinks this object's Image once enabled. After the first delay (time, 0.5 by default) the image
 * hides for one second. It then shows for 0.05 seconds, and the cycle repeats because the
 * coroutine restarts itself. The changed time value carries over to later enables.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DisableMe : MonoBehaviour {
	public bool destroy;
	public float time = 0.5f;

	// Use this for initialization
	void Start () {
		
	}
	void OnEnable(){StartCoroutine(Disable());}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator Disable()
	{
		yield return new WaitForSeconds(time);
		if(gameObject.GetComponent<Image>().enabled){
			time = 1f;
			gameObject.GetComponent<Image>().enabled = false;
			}else if(!gameObject.GetComponent<Image>().enabled)
			{
			
			gameObject.GetComponent<Image>().enabled = true;
			time = 0.05f;
			}
		StartCoroutine(Disable());
	}
}
