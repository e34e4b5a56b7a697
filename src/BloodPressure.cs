/*
 * Runs a pump-then-release bar. Each PumpPressure call adds 0.1 to Bar's fill and starts pumping,
 * and from then on FixedUpdate drains 0.005 per step. Once the fill passes 0.95, the pump button
 * is disabled, HintClose is hidden and the bar enters its down phase. When the fill reaches zero
 * while pumping or in the down phase, checking stops and Mission_Completed fires once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BloodPressure : MonoBehaviour {
    [SerializeField]
    public TriggerEvent Mission_Completed = null;
    private bool CheckPressure = true;
    public Image Bar;
    bool StartPumping;
    int UpperValue;
    int LowerValue;
    public Button pumpBTN;
    bool goingDown;
    public GameObject HintClose;

    // Use this for initialization
    void Start () {
        StartPumping = false;
        UpperValue = 50;
        LowerValue = 30;
    }
	
	void FixedUpdate () {
        if (CheckPressure)
        {
            // Fill is compared as a percentage, for example 0.40 gives 40. That is under 50 and
            // over 30, so the bar drains slowly at 0.001 per step; outside that band it falls to
            // the fast branch.
            if (goingDown == true && (Bar.fillAmount * 100) < UpperValue && (Bar.fillAmount * 100) > LowerValue)
            {
                Bar.fillAmount = Bar.fillAmount - 0.001f;

            }
            else if (StartPumping == true || goingDown == true)
            {
                // Image clamps fillAmount to 0..1, so repeated subtraction lands exactly on 0 and
                // this branch stops the check.
                if (Bar.fillAmount > 0)
                {
                    Bar.fillAmount = Bar.fillAmount - 0.005f;

                }
                else
                {
                    CheckPressure = false;
                    Mission_Completed.Invoke();

                }
            }
            if (Bar.fillAmount > 0.95f)
            {
                StartPumping = false;
                pumpBTN.interactable = false;
                goingDown = true;
                HintClose.SetActive(false);
            }else if (Bar.fillAmount == 0){
                
                StartPumping = false;

            }
        }

    }

    public void PumpPressure()
    {

        StartPumping = true;
        Bar.fillAmount = Bar.fillAmount + 0.1f;

    }
        [System.Serializable]
    public class TriggerEvent : UnityEvent
    {

    }
}
