/*
 * Runs one of two timers each time the object is enabled. With InteractableChange set, it reveals
 * SkipBtn after WaitingTime seconds. Otherwise, after two seconds it toggles the Loading tween,
 * and a second later it deactivates its own object if closeObject is set. All waits use real time,
 * so they keep running when Time.timeScale is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraLoadingWait : MonoBehaviour {
	public EasyTween Loading;
	public bool InteractableChange;
	public Button SkipBtn;
	public bool closeObject = true;
	public float WaitingTime = 5f;
	// Use this for initialization
	void OnEnable () {
        Debug.Log("!$! CameraLoadingWait OnEnable ====================");
        if (InteractableChange)
        {

            StartCoroutine(OpenButton());
        }
        else
        {
            StartCoroutine(CameraLoadingEnd());
        }


	}
	
	// Update is called once per frame
	void Update () {
		
	}
	IEnumerator CameraLoadingEnd()
	{
		yield return new WaitForSecondsRealtime(2);
		Loading.OpenCloseObjectAnimation();
		StartCoroutine(End());
	}

	IEnumerator End()
	{
		
		yield return new WaitForSecondsRealtime(1);
		if (closeObject)
		{
			// Deactivating stops this object's coroutines, and enabling it again reruns OnEnable
			// from the start.
			gameObject.SetActive(false);
		}
		
	}
	IEnumerator OpenButton()
	{

		yield return new WaitForSecondsRealtime(WaitingTime);
		// Interactability, the Image and the child Text are all switched on, so a button hidden by
		// disabling those parts becomes both visible and clickable.
		SkipBtn.interactable = true;
		SkipBtn.gameObject.GetComponent<Image>().enabled = true;
		if(SkipBtn.GetComponentInChildren<Text>() != null)
		{
			SkipBtn.GetComponentInChildren<Text>().enabled = true;
			Debug.Log("!$! CameraLoadingWait OpenButton ==================" + SkipBtn.GetComponentInChildren<Text>().text);
		}

		
	}
}
