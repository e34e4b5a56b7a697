/*
 * Runs a timed sequence every time the object is enabled. GameBegin_Trigger fires at once and
 * GameBetween_Trigger after one second. After TimerToCam more seconds the Loading tween is
 * toggled, and one second later it is toggled back and GameFinish_Trigger fires. OnEnable and
 * Update force Time.timeScale to 1, so the scaled waits run at normal speed. PlayTween enables the
 * TweenRotation on each object in Tyres.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CameraAnimation : MonoBehaviour {
	[SerializeField]
    public TriggerEvent GameBegin_Trigger = null;
	[SerializeField]
    public TriggerEvent GameFinish_Trigger = null;
    [SerializeField]
    public TriggerEvent GameBetween_Trigger = null;
	public EasyTween Loading;
	public GameObject[] Tyres;
	public float TimerToCam = 8;

	// Use this for initialization
	void OnEnable () {
        Time.timeScale = 1;

        GameBegin_Trigger.Invoke();
		StartCoroutine(CameraWait());

	}
	
	// Update is called once per frame
	void Update () {
        Time.timeScale = 1;

    }

	IEnumerator CameraWait()
	{
		yield return new WaitForSeconds(1);
        GameBetween_Trigger.Invoke();

        StartCoroutine(CameraEnd());
    }
	IEnumerator CameraEnd()
	{
		// With the default TimerToCam of 8, GameFinish_Trigger fires 1 + 8 + 1 = 10 seconds after
		// enabling.
		yield return new WaitForSeconds(TimerToCam);

		if(Loading != null)
		{
			Loading.OpenCloseObjectAnimation();
		}
		StartCoroutine(LoadingEnd());
	}

	IEnumerator LoadingEnd()
	{
		yield return new WaitForSeconds(1);
		if(Loading != null)
		{
			Loading.OpenCloseObjectAnimation();
		}
        GameFinish_Trigger.Invoke();
    }

    public void PlayTween()
	{
		foreach(GameObject child in Tyres)
		{
			child.GetComponent<TweenRotation>().enabled = true;
		}
	}


    [System.Serializable]
    public class TriggerEvent : UnityEvent
    {

    }
}
