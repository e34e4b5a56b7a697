/*
 * Runs a timed fade sequence each time the object is enabled: it plays the fade animation, waits
 * two seconds, plays it again, fires Final_Trigger, then deactivates itself so the next enable
 * repeats the cycle.
 */
using UnityEngine;
using System.Collections;

public class WaitforObject : MonoBehaviour {
	#region Variable
	[System.Serializable]
	public class TriggerEvent : UnityEngine.Events.UnityEvent
	{
		
	}
	[SerializeField]
	public TriggerEvent Final_Trigger;
	public EasyTween FadeImage;
	#endregion

	#region Inbulit_Methods
	private void OnEnable()
	{
		if(FadeImage)
			FadeImage.OpenCloseObjectAnimation();
		StartCoroutine(ImageWait());
	}
	#endregion

	#region Coroutine
	//------ Coroutine function for wait---
	IEnumerator ImageWait()
	{
		yield return new WaitForSeconds(2f);
		if(FadeImage)
			FadeImage.OpenCloseObjectAnimation();
		Final_Trigger.Invoke();
		Debug.Log("dev--WaitforObject--ImgWait");
		gameObject.SetActive(false);
	}
	#endregion
}
