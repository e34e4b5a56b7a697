/*
 * Runs an in-game 12-hour clock, shown as "HH:MM" in timerText, with a period label in
 * TimeOfDayText. Each allowed frame, Update adds deltaTime to Seconds until the clock reaches
 * FinalHour:FinalMin under the FinalTimeOfDay label. At that point it fires Time_Over and stops.
 * LevelTimer runs every allowed frame and rolls seconds into minutes, minutes into hours, and an
 * hour past 11 back to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DigitalClock : MonoBehaviour {
    [SerializeField]
    public TriggerEvent Time_Over = null;
    public Text timerText;
    public Text TimeOfDayText;
    float Seconds;
    public float InitialHour;
    public float InitialMin;
    public string InitialTimeOfDay;
    public float FinalHour;
    public float FinalMin;
    public string FinalTimeOfDay;
    public bool allowTimer = true;
    private bool ChangeDayTime = true;
    bool canshow = true;

    // Use this for initialization
    void Start () {
        TimeOfDayText.text = InitialTimeOfDay;
        
    }

    public void LevelTimer()
    {
        // On the first rollover, the label switches and InitialTimeOfDay takes FinalTimeOfDay,
        // which lets Update's label check pass later. ChangeDayTime limits this to once. The check
        // runs before the increments below, so 11:59 rolling over shows "12:00" for one frame, and
        // the next call resets it to "00:00".
        if(InitialHour > 11){
            InitialHour = 0;
            if (ChangeDayTime)
            {
                ChangeDayTime = false;
                string currenttime = TimeOfDayText.text.ToString();
                if (currenttime.Equals(InitialTimeOfDay.ToString()))
                {
                    TimeOfDayText.text = FinalTimeOfDay;
                    InitialTimeOfDay = FinalTimeOfDay;

                }
                else
                {
                    TimeOfDayText.text = InitialTimeOfDay;
                    
                }
            }
        }
        // One in-game minute passes once Seconds exceeds 59, which is about a minute of scaled
        // time.
        if(Seconds > 59){
            Seconds = 0;
            InitialMin = InitialMin + 1;
        }
        if(InitialMin > 59)
        {
            InitialHour = InitialHour + 1;
            InitialMin = 0;
        }
        timerText.text = InitialHour.ToString("00") + ":" + InitialMin.ToString("00");
    }
	
	// Update is called once per frame
	void Update () {
        if (allowTimer)
        {
            // Example: start at 10:30 with a different label, ending at 1:15. 10 < 1 and 30 < 15
            // both fail, but the labels differ, so time runs on. After the rollover, 0 < 1 keeps
            // it running, then 0 < 15 up to 1:15, and at 1:15 the labels match and time is over.
            if (InitialHour < FinalHour)
            {
                Seconds = Seconds + Time.deltaTime;
            }
            else
            {
                if (InitialMin < FinalMin)
                {
                    Seconds = Seconds + Time.deltaTime;
                }
                else
                {
                    if (!InitialTimeOfDay.Equals(FinalTimeOfDay))
                    {
                        Seconds = Seconds + Time.deltaTime;
                    }
                    else
                    {
                        //Time over
                        Time_Over.Invoke();
						
                        if (canshow)
                        {
                            canshow = false;
                        }
                        // Clearing allowTimer makes Time_Over fire only once and freezes the
                        // display.
                        allowTimer = false;
                    }
                }
            }
            LevelTimer();
        }
    }
    [System.Serializable]
    public class TriggerEvent : UnityEvent
    {

    }
}
