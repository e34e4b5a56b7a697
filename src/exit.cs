/*
 * Keeps one persistent exit dialog that pauses the game while it is open. Exit plays the panel's
 * toggle animation and sets both Time.timeScale and the player's top-down controller time scale to
 * 0. It then starts a coroutine that shows an interstitial ad, and exitclose reverses the pause.
 * The exitcall and closepanel flags pair the two calls, so each open or close toggles the panel
 * once. Pressing Escape while the dialog is closed calls a native exit method through the Android
 * bridge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class exit : MonoBehaviour
{
    public GameObject ExitPanel;
    public bool exitcall;
    public GameObject Player;
    public bool closepanel;
    public static GameObject instance;
    void Start()
    {
        // Only the first instance survives scene loads; later copies destroy themselves.
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this.gameObject;
        }
        else
        {
            Destroy(this.gameObject);
        }

        if (GameObject.FindGameObjectsWithTag("Player") != null)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!exitcall)
            {
                // Passes the current Unity activity to a static exit method of a Java class.
                AndroidJavaClass ajc = new AndroidJavaClass("org.roid.sharp.ILBridge");
                AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                ajc.CallStatic("exit", jo);
            }
        }
    }

    public void Exit()
    {
        // exitcall blocks a second open until exitclose clears it, since another toggle would
        // close the panel again.
        if (!exitcall)
        {
            ExitPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            exitcall = true;
            Time.timeScale = 0;
            closepanel = false;
            // A cached player is used if set; otherwise the tagged object is looked up now and
            // cached, as it may appear only after a scene load.
            if (Player != null)
            {
                if (Player.GetComponent<Invector.CharacterController.vTopDownController>())
                    Player.GetComponent<Invector.CharacterController.vTopDownController>().timeScale = 0;
            }
            else if (GameObject.FindGameObjectWithTag("Player"))
            {
                Player = GameObject.FindGameObjectWithTag("Player");
                if (Player.GetComponent<Invector.CharacterController.vTopDownController>())
                    Player.GetComponent<Invector.CharacterController.vTopDownController>().timeScale = 0;
            }
            StartCoroutine(ExitAd());
        }
    }

    public void exitclose()
    {
        // Exit clears closepanel, so a repeated close does nothing until the dialog is opened
        // again.
        if (!closepanel)
        {
            exitcall = false;
            closepanel = true;
            ExitPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            // The player's controller keeps its own time scale, so it is restored along with
            // Unity's global one.
            Time.timeScale = 1;
            if (Player != null)
            {
                if (Player.GetComponent<Invector.CharacterController.vTopDownController>())
                    Player.GetComponent<Invector.CharacterController.vTopDownController>().timeScale = 1;
            }
            else if (GameObject.FindGameObjectWithTag("Player"))
            {
                Player = GameObject.FindGameObjectWithTag("Player");
                if (Player.GetComponent<Invector.CharacterController.vTopDownController>())
                    Player.GetComponent<Invector.CharacterController.vTopDownController>().timeScale = 1;
            }
        }


    }

    public void Quit()
    {
        Application.Quit();
    }

    IEnumerator ExitAd()
    {
        yield return new WaitForSeconds(0);
        ConsoliAds.Instance.ShowInterstitial(6);
        Debug.Log("Exit AD");
    }


}
