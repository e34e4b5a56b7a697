/*
 * Runs a timed push mini-game. A fill bar sweeps from empty to full and back without stopping.
 * Each push plays this object's animation and locks the button for one second, and the third push
 * fires MissionComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class Shocks : MonoBehaviour
{

    public float LValue = 0.45f;

    public float UValue = 0.75f;

	[SerializeField]
	public TriggerEvent MissionComplete;

	public Button Push;

	public Image FillingBar,limitbar;

    private bool GoingDown;

    private bool GoingUp;

    public int count;

    public GameObject Patient;

    void Start()
    {
        count = 0;
        GoingDown = true;
        GoingUp = false;
    }

    void Update()
    {
        if (GoingDown)
        {
            // At 0.5 per second each sweep takes two seconds, so a full cycle lasts about four
            // seconds.
            if (FillingBar.fillAmount < 1)
            {
                FillingBar.fillAmount += 0.5f * Time.deltaTime;
            }
            else
            {
                GoingUp = true;
                GoingDown = false;
            }
        }
        else
        {
            if (FillingBar.fillAmount > 0)
            {
                FillingBar.fillAmount -= 0.5f * Time.deltaTime;
            }
            else
            {
                GoingUp = false;
                GoingDown = true;
            }
        }

    }

	public void PushEvent(){
		
	
		// The button stays locked until PushWait re-enables it a second later, so pushes come at
		// most once per second.
		Push.interactable = false;
		gameObject.GetComponent<Animation> ().Play();

		count++;

		StartCoroutine (PushWait ());
		if (count == 3) {
			
			Debug.Log ("sasa--Shocks--MissionComplete");
			this.MissionComplete.Invoke ();
			// Bumping count past 3 right after firing means later pushes give 5, 6 and so on, so
			// the event fires once.
			count++;
		};

	}
    public void Seizure()
    {
        // Sets the "Shocks" trigger on the patient's Animator.
        Patient.GetComponent<Animator>().SetTrigger("Shocks");
    }

	IEnumerator PushWait(){
		yield return new WaitForSeconds (1f);
		Push.interactable = true;
	}

	[Serializable]

	public class TriggerEvent : UnityEvent{};

	}
