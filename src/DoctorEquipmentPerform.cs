using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Drives the Animation clip AnimName from the operate button. MRIScan plays it forward until
/// AnimationComplete marks it done, and in reverse after that; Stop freezes it. AnimationComplete
/// freezes the clip and locks the button for three seconds. AnimationCompleteEnd, once done, and
/// XRAYDone both lock the button, toggle Loading and start WaitLoading. WaitLoading toggles Loading
/// back after two seconds and fires Next_Mission. HumanAnimationPlay and HumanAnimationEnd set
/// "Work" on the given Animator.
/// </summary>
public class DoctorEquipmentPerform : MonoBehaviour {
    [SerializeField]
    public TriggerEvent Next_Mission = null;
    public new Animation animation;
    public string AnimName = "MRIMove";
    bool DoneMRI;
    public Button operate;
    public EasyTween Loading;
	// Use this for initialization
	void Start () {
        animation = GetComponent<Animation>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
	public void MRIScan()
	{
		if(!DoneMRI)
		{
			animation.CrossFade(AnimName);
			// CrossFade leaves the state's speed as it was, so this undoes a 0 left by Stop.
			animation[AnimName].speed = 1;
		}else
		{
			// Once done, the clip is not cross-faded again. A speed of -1 runs the already playing
			// state backward from where it froze.
			animation[AnimName].speed = -1;
		}
	}

	public void Stop()
	{
		animation[AnimName].speed = 0;
	}
	public void AnimationComplete()
	{
		print("Hello");
		if (!DoneMRI)
		{
			DoneMRI = true;
			operate.interactable = false;
			// Turning off raycastTarget as well stops the image from receiving pointer events
			// while locked.
			operate.GetComponent<Image>().raycastTarget = false;
			animation[AnimName].speed = 0;
			StartCoroutine(OperateWait());
		}
		
	}
	public void AnimationCompleteEnd(){
		if(DoneMRI)
		{
			animation[AnimName].speed = 0;
			operate.interactable = false;
			operate.GetComponent<Image>().raycastTarget = false;

			if (Loading != null)
			{

				Loading.OpenCloseObjectAnimation();
			}
			// DoneMRI is never reset, so a later call here repeats the lock and the loading
			// sequence.
			StartCoroutine(WaitLoading());

		}
	}
	IEnumerator OperateWait()
	{
		yield return new WaitForSeconds(3);


		operate.interactable = true;
		operate.GetComponent<Image>().raycastTarget = true;

	}

	public void XRAYDone()
	{
		animation[AnimName].speed = 0;
		operate.interactable = false;
		operate.GetComponent<Image>().raycastTarget = false;

		if (Loading != null)
		{

			Loading.OpenCloseObjectAnimation();
		}
		StartCoroutine(WaitLoading());
		
	}
	IEnumerator WaitLoading()
	{
		yield return new WaitForSeconds(2);


		if (Loading != null)
		{

			Loading.OpenCloseObjectAnimation();
		}
		Next_Mission.Invoke();
	}

	public void HumanAnimationPlay(GameObject obj)
	{
		obj.GetComponent<Animator>().SetBool("Work",true);
	}
	public void HumanAnimationEnd(GameObject obj)
	{
		obj.GetComponent<Animator>().SetBool("Work",false);
	}
        [System.Serializable]
    public class TriggerEvent : UnityEvent
    {

    }
}
