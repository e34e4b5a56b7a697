/*
 * Tracks a level's mission, box and failure counters, switches cameras and control between the
 * on-foot character and the current car, and runs the win and game-over flow. Other components
 * raise the counters through the public increment methods. Once AllKilledComplete is set and the
 * totals are reached, a coroutine waits 2 seconds, shows the win or game-over UI, locks player
 * movement, hides the minimap and logs a Firebase Analytics event. TimeZero then freezes time 2
 * seconds later. UI is looked up in Start, so the end-of-level coroutines depend on Start having
 * run.
 */
using UnityEngine;
using System.Collections.Generic;
using Invector.CharacterController;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System.Collections;
using System;
using EVP;

// core component of the game
public class GameManager : MonoBehaviour
{

    // EVENTS Management on High Level

    [System.Serializable]
    public class TriggerEvent : UnityEvent { }
    /// <summary>
    /// Serializable UnityEvents wired in the Inspector; Boxes_Trigger is invoked by BoxesIncrement
    /// when the box count reaches its total.
    /// </summary>
    [SerializeField] public TriggerEvent Mission_Trigger;
    [SerializeField] public TriggerEvent Boxes_Trigger;
    [SerializeField] public TriggerEvent Wrong_Answer;

    // LEVELs Managements ( what belongs to the whole level )
    public bool AllKilledComplete;
    /// <summary>
    /// Assigned in Start from the scene object named "UIController"; LEVELDONE and GameOverWait use
    /// its Winner, Level_Success and GameOverMenu members.
    /// </summary>
    public UIController UI;

    [Header("Missions")]
    public int MissionsCompleted;
    public int MissionsTotal;

    [Header("Boxes")]
    public int TotalBoxes;
    public int BoxesDelivered;

    [Header("Gameover Score")]
    public int GameOverTotal;
    public int GameOverScore;

    public GameObject Character;
    public GameObject ThirdPersonCam;
    public GameObject MainCam;
    public GameObject PlayerUI;
    public GameObject MiniMap;
    public GameObject CurrentActiveCar;
    public EasyTween Loading;


    private void Start()
    {
        Debug.Log("sasa--GameManager--Start");
        // Time.timeScale is global and outlives scene loads, and TimeZero leaves it at 0 after a
        // win or loss, so it is reset to normal speed here.
        Time.timeScale = 1f;
        Screen.SetResolution(1024, 576, true);

        UI = GameObject.Find("UIController").GetComponent<UIController>();
        Debug.Log("Levelnum" + PlayerPrefs.GetInt("Level"));
    }
    private void Update()
    {
       
    }





    /// <summary>
    /// Cooldown flag for ManualReset: cleared on each accepted reset and set again by ResetWait 3
    /// seconds later.
    /// </summary>
    bool ResetAvailable = true;
    #region ***************UI Managements***********************
    // Processes gameover condition in minimal intellegent terms
    public void GameOverIncrement()
    {
        GameOverScore++;

        // The score still counts while AllKilledComplete is false, so once the flag is set the
        // next increment can trigger game over immediately if GameOverTotal was already reached.
        if (AllKilledComplete)
        {
            if (GameOverScore >= GameOverTotal)
            {
                StartCoroutine(GameOverWait());
            }
        }
    }

    // Processes level success in minimal intellegent terms
    public void BoxesIncrement()
    {
        BoxesDelivered++;
        // Equality means Boxes_Trigger fires once, on the delivery that reaches the total; with
        // TotalBoxes 3 it fires on the third call and not on any later one.
        if (BoxesDelivered == TotalBoxes)
        {
            Boxes_Trigger.Invoke();
        }
    }

    // Processes level success in minimal intellegent terms
    public void MissionIncrement()
    {
        MissionsCompleted++;

        if (AllKilledComplete)
        {
            Debug.Log("Idhr aya");
            // Missions and boxes must both be complete; with MissionsTotal 2, TotalBoxes 3 and
            // BoxesDelivered 3, the second MissionIncrement starts LEVELDONE.
            if (MissionsCompleted >= MissionsTotal && BoxesDelivered >= TotalBoxes)
            {
                StartCoroutine(LEVELDONE());
                Debug.Log("Idhr nhhi aya");


            }
        }

    }

    // Camera over the object
    public void BananaCamera(GameObject obj)
    {
        ThirdPersonCam.SetActive(false);
        MainCam.SetActive(true);
        MainCam.GetComponent<SmoothFollow>().target = obj.transform;
    }


    // Camera turns off
    public void BananaCameraOff()
    {
        ThirdPersonCam.SetActive(true);
        MainCam.SetActive(false);
        MainCam.GetComponent<SmoothFollow>().target = null;
        // Restores the character's own time scale, which SlowMoActive lowers to 0.5.
        Character.GetComponent<vThirdPersonController>().timeScale = 1f;
    }

    #endregion



    IEnumerator LEVELDONE()
    {

        Debug.Log("!$! GameManager LEVELDONE ===================================================");
        yield return new WaitForSeconds(2);
        UI.Winner.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        UI.Level_Success.Invoke();
        Character.GetComponent<vThirdPersonController>().LockMovement = true;
        print("the values of PlayerPreds "+ PlayerPrefs.GetInt("Level") + " = " + PlayerPrefs.GetInt("LevelsUnlocked"));
        // Unlocks the next level only when the played level is the highest unlocked one, with 1 as
        // the default when the key is absent; Level 3 with LevelsUnlocked 3 raises it to 4, while
        // replaying level 2 leaves it unchanged.
        if (PlayerPrefs.GetInt("Level") == PlayerPrefs.GetInt("LevelsUnlocked",1))
        {
            PlayerPrefs.SetInt("LevelsUnlocked", (PlayerPrefs.GetInt("LevelsUnlocked",1 ) + 1));
            
        }
        MiniMap.GetComponent<Canvas>().enabled = false;        
        // Freezes the game 2 more seconds later, about 4 seconds after LEVELDONE started.
        StartCoroutine(TimeZero()); 
        Firebase.Analytics.FirebaseAnalytics.LogEvent("LevelProgression", "Compelte", PlayerPrefs.GetInt("Level"));
    }


   

    IEnumerator GameOverWait()
    {
        Debug.Log("sasa--GameManage--游戏失败GameOverWait");
        MyAdvertisementManager.OnShowNativeAds(10);

        yield return new WaitForSeconds(2);
        UI.GameOverMenu.Invoke();
        Character.GetComponent<vThirdPersonController>().LockMovement = true;
        MiniMap.GetComponent<Canvas>().enabled = false;

        // The interstitial is shown only while the ShowAds preference is 0, which is also its
        // value when the key was never set.
        if (PlayerPrefs.GetInt("ShowAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(4);
        }
        Firebase.Analytics.FirebaseAnalytics.LogEvent("LevelProgression", "Failed", PlayerPrefs.GetInt("Level"));
        StartCoroutine(TimeZero());
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so the delay passes before the freeze; both the global
    /// scale and the character controller's own timeScale are set to 0.
    /// </summary>
    IEnumerator TimeZero()
    {
        yield return new WaitForSeconds(2);
        Time.timeScale = 0;
        Character.GetComponent<vThirdPersonController>().timeScale = 0f;
    }

    public void TimeZeroDone()
    {
        Time.timeScale = 0;
    }

    public void SlowMoActive()
    {
        MainCam.gameObject.GetComponentInChildren<Camera>().enabled = true;
        ThirdPersonCam.SetActive(false);
        PlayerUI.SetActive(false);
        Character.GetComponent<vThirdPersonController>().timeScale = 0.5f;
        // Started by name, so it can also be stopped by name through StopCoroutine; it brings
        // PlayerUI back 2 seconds later.
        StartCoroutine("Slowmofalse");
    }

    IEnumerator Slowmofalse()
    {
        yield return new WaitForSeconds(2);
        PlayerUI.SetActive(true);
    }

    /// <summary>
    /// After 2 seconds it plays the Loading tween, if one is assigned, and re-enables the minimap
    /// canvas.
    /// </summary>
    IEnumerator NextCheckPointWaitWait()
    {
        yield return new WaitForSeconds(2);
        if(Loading != null)
        Loading.OpenCloseObjectAnimation();
        MiniMap.GetComponent<Canvas>().enabled = true;
    }



    public void ManualReset()
    {
        // Presses within 3 seconds of an accepted reset are ignored.
        if (ResetAvailable)
        {
            CurrentActiveCar.GetComponent<VehicleStandardInput>().ResetVehcileManual();
            ResetAvailable = false;
            StartCoroutine(ResetWait());
        }
    }

    IEnumerator ResetWait()
    {
        yield return new WaitForSeconds(3);
        ResetAvailable = true;
    }



    #region ************Invoked Events for Car Controls and Human Animation


    public void ChangePosition(Transform position)
    {
        Character.transform.position = position.transform.position;
    }

    public void HumanAnimationPlay(GameObject obj)
    {
        obj.GetComponent<Animator>().SetBool("Work", true);
    }

    public void HumanAnimationEnd(GameObject obj)
    {
        obj.GetComponent<Animator>().SetBool("Work", false);
    }

    public void OpenThirdPerson()
    {
        ThirdPersonCam.SetActive(true);
        Character.SetActive(true);
        Character.GetComponent<vThirdPersonController>().LockMovement = false;
    }

    public void CloseThirdPerson()
    {
        ThirdPersonCam.SetActive(false);
        Character.SetActive(false);
        Character.GetComponent<vThirdPersonController>().LockMovement = true;
    }

    public void EnterCar()
    {
        // These car calls all act on CurrentActiveCar, which must point at the car the player is
        // using.
        CurrentActiveCar.GetComponentInChildren<RidingVehicle>().RideCarAmb();
    }

    public void ChangeControls()
    {
        CurrentActiveCar.GetComponent<VehicleStandardInput>().SwitchControls();
    }

    public void LeaveVehicle()
    {
        CurrentActiveCar.GetComponentInChildren<RidingVehicle>().ToHumanBeing();
    }




    public void ChangeThirdPersonChar(GameObject obj)
    {
        // Every later call that uses Character acts on the new object.
        Character = obj;
    }

    public void ChangeMiniMapTarget(GameObject obj)
    {
        // The minimap component sits on the first child of MiniMap's parent; it is given the
        // object to track and the third-person camera.
        MiniMap.transform.parent.GetChild(0).GetComponent<bl_MiniMap>().m_Target = obj;
        MiniMap.transform.parent.GetChild(0).GetComponent<bl_MiniMap>().PlayerCamera = ThirdPersonCam;
    }

    public void BringPlayersOut()
    {
        // Unparenting leaves both at their current world positions, no longer moved by a former
        // parent.
        Character.transform.parent = null;
        ThirdPersonCam.transform.parent = null;
    }
    #endregion

    public void CheckReportResult()
    {
        // Reads the label from the third child of the currently selected UI object.
        string text = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text;
    }
}
