/*
 * Counts Level_clockTime down each frame while allowTimer is true, shows it as minutes:seconds,
 * and fires Time_Over when it reaches zero.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using UnityEngine.Events;

public class Timer : MonoBehaviour
{
	[SerializeField]
	public TriggerEvent Time_Over;

	public Text timerText;


	public float Level_clockTime;
		
	public bool allowTimer = true;
	private bool canshow=true;

	void Start()
	{
	}

	public void LevelTimer()
	{
		if (Level_clockTime > 0) Level_clockTime -= Time.deltaTime;
		// The cast happens before % and /, so 134.7 seconds becomes 134, giving 2 minutes and 14
		// seconds.
		int seconds = (int)Level_clockTime % 60;
		int minutes = (int)Level_clockTime / 60;
		// FORMAT :    2 : 14
		timerText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
	}
		
	void Update()
	{
		if (allowTimer) 
		{
			LevelTimer();
			if (Level_clockTime <= 0)
			{
				
				Time_Over.Invoke ();
				if(canshow){
					canshow=false;
				}
			
				// Clearing allowTimer stops further countdown, so Time_Over is invoked only once.
				allowTimer = false;
			}
		}
	}

	[Serializable]
	public class TriggerEvent : UnityEvent{};
}
