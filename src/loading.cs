/*
 * Runs the startup screen and then reveals the main menu. Start keeps the screen awake, sets a
 * 1024 by 576 fullscreen resolution, and either runs the st coroutine or, when
 * MainMenuController.DirectLS is set, goes straight to LSPanel. On the first load st waits through
 * the disclaimer; on later loads it takes a shorter path. Either way it then shows the menu,
 * starts its ad and item animations, and hides leftover UI objects.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UITween;
using ConsoliDLL;

public class loading : MonoBehaviour {
   
    
    public GameObject Mainmenu,fadePanel,disclaimer;

    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.SetResolution(1024, 576, true);
        if (!MainMenuController.DirectLS)
            StartCoroutine(st());
        else
            DirectLS();
        fadePanel.GetComponent<PlayUIAnim>().PlayAnim();
    }


    IEnumerator st()
    {

        Debug.Log("!$! loading st ==================================");
        // Only the first load waits four seconds for the disclaimer; later loads continue after a
        // two-second fade.
        if (!MainMenuController.isSecondLoad)
            yield return new WaitForSeconds(4f);
        if (MainMenuController.isSecondLoad)
        {
            fadePanel.GetComponent<PlayUIAnim>().PlayAnim();
            yield return new WaitForSeconds(2f);
            Mainmenu.GetComponent<MainMenuController>().MMPanel.SetActive(true);
            Mainmenu.SetActive(true);
            MainMenuController.MMC.Start_MainMenu();

            MainMenuController.MMC.CallMainMenuAd();

            for (int i = 0; i < MainMenuController.MMC.MMItems.Length; i++)
            {
                // Each menu item except the one named Logo plays its animation after its own
                // delay, through Invoke.
                if (!MainMenuController.MMC.MMItems[i].name.Equals("Logo"))
                MainMenuController.MMC.MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MainMenuController.MMC.MMItems[i].GetComponent<PlayUIAnim>().delay);
            }
            fadePanel.GetComponent<PlayUIAnim>().PlayAnim();
            this.gameObject.SetActive(false);
        }
        else
        {
            yield return new WaitForSeconds(0f);
            disclaimer.transform.Find("Text").gameObject.SetActive(false);
            fadePanel.GetComponent<PlayUIAnim>().PlayAnim();
            yield return new WaitForSeconds(1f);

            disclaimer.SetActive(false);


            GetComponent<Image>().enabled = false;
            fadePanel.GetComponent<PlayUIAnim>().PlayAnim();
            Mainmenu.GetComponent<MainMenuController>().MMPanel.SetActive(true);
            Mainmenu.SetActive(true);
            // Setting isSecondLoad here sends every later visit through the shorter branch above.
            MainMenuController.isSecondLoad = true;
            MainMenuController.MMC.Start_MainMenu();
            MainMenuController.MMC.CallMainMenuAd();
            for (int i = 0; i < MainMenuController.MMC.MMItems.Length; i++)
            {
                if (!MainMenuController.MMC.MMItems[i].name.Equals("Logo"))
                    MainMenuController.MMC.MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MainMenuController.MMC.MMItems[i].GetComponent<PlayUIAnim>().delay);
            }
            this.gameObject.SetActive(false);
        }
        // No yield follows the deactivation above, so this cleanup still runs in the same step.
        // FindObjectsOfTypeAll also returns inactive objects, so PrivacyPolicy is hidden even when
        // it is not active.
        foreach (Transform obj in Resources.FindObjectsOfTypeAll<Transform>())
        {
            Debug.Log("!$! *** " + obj.name);
            if (obj.name.Equals ("PrivacyPolicy")) {
                obj.gameObject.SetActive(false);
            }
        }
        // GameObject.Find sees only active objects, so each of these must be active here or
        // SetActive is called on null.
        GameObject.Find("More").SetActive(false);
        GameObject.Find("Rate").SetActive(false);
        GameObject.Find("RemoveAds").SetActive(false);
        GameObject.Find("FadePanel").SetActive(false);
    }

    void DirectLS()
    {
        // Skips the intro: hides the disclaimer and this screen's image, runs the rate-prompt
        // check, then shows LSPanel instead of MMPanel.
        disclaimer.SetActive(false);
        GetComponent<Image>().enabled = false;

        SC_Manager.SC_Instance.RateUsPanelEvent();
        MainMenuController.MMC.Start_MainMenu();
        Mainmenu.GetComponent<MainMenuController>().LSPanel.SetActive(true);
        Mainmenu.GetComponent<MainMenuController>().MMPanel.SetActive(false);
        // Clearing the flag makes the next load take the normal st path.
        MainMenuController.DirectLS = false;
    }
}
