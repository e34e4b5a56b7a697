/*
 * Drives the main menu and level select screen. It restores saved level progress into button
 * interactability, runs timed fade sequences that switch between the menu, loading and level
 * select panels, and loads the game scene after storing the chosen level. Progress lives in the
 * PlayerPrefs key LevelsUnlocked. Start_MainMenu reads that key into a field that RewardComplete
 * later checks, so Start_MainMenu must run before a reward is granted. Screen transitions are
 * coroutines started by name, and the level number reaches the game scene only through the static
 * currentLevel and the Level key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour
{
    /// <summary>
    /// Static handle assigned on enable so other scripts can reach the menu controller; it points
    /// to whichever instance was enabled last.
    /// </summary>
    public static MainMenuController MMC;
    public int LevelsUnlocked; //Check Level has been unlocked
    public AudioClip Button_Sound; //Sound Buttons

    public GameObject[] MMItems;
    public GameObject MMPanel;
    public GameObject[] LSItems;
    public GameObject LSPanel;
    public GameObject FadePanel;
    public GameObject[] allLevels;
    public GameObject loading;
    public GameObject NG_Splash;
    public GameObject SettingsPanel;

    public Button lowQ;
    public Button highQ;
    public int graphicsQuality;
    public static bool DirectLS;
    public static bool isSecondLoad;
    public static int currentLevel;

    void OnEnable()
    {
        MMC = GetComponent<MainMenuController>();
    }

    public void ShowAd()
    {
        // Shows the Unity Ads placement named rewardedVideo; the outcome arrives later in
        // AdCallbackhanler.
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = AdCallbackhanler });
    }

    private void AdCallbackhanler(ShowResult result)
    {
        // Only a video watched to the end is rewarded; a skipped or failed one gives nothing.
        if (result == ShowResult.Finished)
        {
            RewardComplete();
        }
    }

    public void RewardComplete()
    {
        // The guard uses the in-memory field, not the stored value, and stops one short of the
        // array length. With 5 levels and LevelsUnlocked at 3, the stored count becomes 4 and
        // buttons 0 to 3 are enabled; at 4 nothing changes.
        if (LevelsUnlocked < allLevels.Length - 1)
        {
            Debug.Log("RewardComplete" + PlayerPrefs.GetInt("LevelsUnlocked", 1));
            PlayerPrefs.SetInt("LevelsUnlocked", PlayerPrefs.GetInt("LevelsUnlocked", 1) + 1);
            Debug.Log("afterRewardComplete" + PlayerPrefs.GetInt("LevelsUnlocked", 1));
            LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
            Debug.Log("!$! MainMenuController RewardComplete =============================" + LevelsUnlocked);
            // The loop bound is the freshly read count, so each reward also re-enables every
            // earlier button.
            for (int i = 0; i < LevelsUnlocked; i++)
            {
                allLevels[i].GetComponent<Button>().interactable = true;
            }
        }
    }

    public void UnlockedAllLevels()
    {
        // Stores the full level count, so the next Start_MainMenu enables buttons up to its cap of
        // 12.
        PlayerPrefs.SetInt("LevelsUnlocked", allLevels.Length);
        for (int i = 0; i < allLevels.Length; i++)
        {
            allLevels[i].GetComponent<Button>().interactable = true;
        }
    }

    public void Start_MainMenu()
    {
        Debug.Log("sasa--MainMenuController Start_MainMenu");

        MyGameManagerController.GetInstance();

        // Forces a 1024 by 576 full-screen resolution every time the menu starts.
        Screen.SetResolution(1024, 576, true);

        Time.timeScale = 1; //if was paused

        // Defaults to 1, so a fresh install has only the first level button enabled.
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);

        //bug 解决关卡不能解锁了bug
        if (LevelsUnlocked > 12)
        {
            LevelsUnlocked = 12;
        }
        // allLevels must hold at least LevelsUnlocked entries, or indexing throws
        // IndexOutOfRangeException.
        for (int i = 0; i < LevelsUnlocked; i++)
        {
            allLevels[i].GetComponent<Button>().interactable = true;
        }
    }

    //To LevelSelect From Main
    public void PlayButton()
    {
        Debug.Log("sasa--点击开始按钮--PlayButton--MMToLS进入关卡选择界面");
        // Requests a native ad with argument 3, the same value LoadingLevel passes; BackToMM
        // passes 5.
        MyAdvertisementManager.OnShowNativeAds(3);
        gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        // Started by name, so StopCoroutine with the same string can halt it; the click sound
        // plays at once while the transition runs for about five seconds.
        StartCoroutine("MMToLS");
    }
    public void More()
    {
        Debug.Log("!$! MainMenuController More");
        // Sets the global listener volume, so all audio in the scene becomes audible again.
        AudioListener.volume = 1f;
    }

    public void Rate()
    {
        // Mutes all audio globally by setting the listener volume to zero.
        AudioListener.volume = 0f;
    }

    public void PrivacyPolicy()
    {
    }

    /// <summary>
    /// Each menu item animates after its own delay. A one-second fade covers the swap to the
    /// loading screen, which shows for three seconds. Another one-second fade then brings in level
    /// select, about five seconds in total.
    /// </summary>
    public IEnumerator MMToLS()
    {
        for (int i = 0; i < MMItems.Length; i++)
        {
            // Invoke schedules PlayAnim by name after each item's delay seconds, so items animate
            // in a staggered order without blocking this coroutine.
            MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);
        }
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();//in
        yield return new WaitForSeconds(1f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();//out
        StartCoroutine("MainMenuAd");
        loading.SetActive(true);
        MMPanel.SetActive(false);
        yield return new WaitForSeconds(3f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();//in
        yield return new WaitForSeconds(1f);
        // The rate-us panel event fires just before level select appears, on every pass through
        // this transition.
        SC_Manager.SC_Instance.RateUsPanelEvent();
        LSPanel.SetActive(true);
        loading.SetActive(false);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();//out
    }

    public void ExitFromMain()
    {
        Debug.Log("sasa--退出游戏");
        // Reaches the Android activity through JNI and hands it to the bridge class's static exit
        // method; these calls only work in an Android player.
        AndroidJavaClass ILBridge = new AndroidJavaClass("org.roid.sharp.ILBridge");
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = up.GetStatic<AndroidJavaObject>("currentActivity");
        ILBridge.CallStatic("exit", activity);
    }

    public void BackToMM()
    {
        Debug.Log("sasa--MainMenuController--BackToMM返回到主界面");
        MyAdvertisementManager.OnShowNativeAds(5);
        gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        StartCoroutine("LSToMM");
    }


    public IEnumerator LSToMM()
    {
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();//in
        yield return new WaitForSeconds(1f);
        LSPanel.SetActive(false);
        MMPanel.SetActive(true);
        for (int i = 0; i < MMItems.Length; i++)
        {
            // The logo is left out, so it does not replay its entrance animation when returning.
            if (!("Logo".Equals(MMItems[i].name)))
            {
                MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);
            }//Play(AKA Show Effect) ++ PlayUIAnim.delay Time(0.1f)
        }
        // FindObjectsOfType returns only active objects. Every active object whose name exactly
        // matches one of these four is hidden, wherever it sits in the scene.
        foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
        {
            if (("PrivacyPolicy").Equals(go.name))
            {
                go.gameObject.SetActive(false);
            }
            if (("RemoveAds").Equals(go.name))
            {
                go.gameObject.SetActive(false);
            }
            if (("FadePanel").Equals(go.name))
            {
                go.gameObject.SetActive(false);
            }
            if (("Logo").Equals(go.name))
            {
                go.gameObject.SetActive(false);
            }
        }
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();//out
    }

    public void LoadLevel(int levelno)
    {
        currentLevel = levelno;
        // The string overload passes levelno as the coroutine's single argument.
        StartCoroutine("LoadingLevel", levelno);
    }

    public IEnumerator LoadingLevel(int levelno)
    {
        Debug.Log("sasa--MainMenuController--LoadingLevel进入游戏:" + levelno);
        MyAdvertisementManager.OnShowNativeAds(3);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();//in
        yield return new WaitForSeconds(1f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();//out
        LSPanel.SetActive(false);
        MMPanel.SetActive(false);
        loading.SetActive(true);
        yield return new WaitForSeconds(2f);
        // Saves the static currentLevel rather than levelno; both are equal when started through
        // LoadLevel.
        PlayerPrefs.SetInt("Level", currentLevel);
        // Loads build index 1 asynchronously without awaiting it, so the loading panel stays up
        // until the scene switches.
        SceneManager.LoadSceneAsync(1);
    }

    public void CallMainMenuAd()
    {
        // Performs the same name-based sweep as the end of LSToMM, hiding every active object
        // named PrivacyPolicy, RemoveAds, FadePanel or Logo.
        foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
        {
            if (("PrivacyPolicy").Equals(go.name))
            {
                go.gameObject.SetActive(false);
            }
            if (("RemoveAds").Equals(go.name))
            {
                go.gameObject.SetActive(false);
            }
            if (("FadePanel").Equals(go.name))
            {
                go.gameObject.SetActive(false);
            }
            if (("Logo").Equals(go.name))
            {
                go.gameObject.SetActive(false);
            }
        }
    }

    public IEnumerator MainMenuAd()
    {
        Debug.Log("Main MEnu");
        // A zero-second wait resumes on a later frame; the coroutine only logs.
        yield return new WaitForSeconds(0f);
    }
    public void Settings()
    {
        SettingsPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }
    public void LowQ()
    {
        // Stores 0 for low quality and disables its own button so only the other choice stays
        // clickable; HighQ mirrors this with 1.
        PlayerPrefs.SetInt("Graphics", 0);
        lowQ.interactable = false;
        highQ.interactable = true;
    }
    public void HighQ()
    {
        PlayerPrefs.SetInt("Graphics", 1);
        lowQ.interactable = true;
        highQ.interactable = false;
    }

    void Update()
    {
    }
    /// <summary>
    /// Walks from the given transform up to the root, logging every component at each level;
    /// recursion depth equals the hierarchy depth.
    /// </summary>
    void OnFindParent(Transform child)
    {
        //先获取当前结点的子对象上挂载的组件
        ForeachAllComponent(child.transform);
        //如果它有父对象，那么我们访问它的父对象，否则找到头了
        if (child.transform.parent != null)
        {
            Debug.Log("find父对象是：" + child.transform.parent.name);
            //用它的父对象来递归调用
            OnFindParent(child.transform.parent);
        }
    }
    //获取指定对象所挂载的所有组件

    public void ForeachAllComponent(Transform obj)
    {
        //获取指定对象上所挂载的所有组件
        Component[] com = obj.GetComponents<Component>();
        //遍历数组
        for (int i = 0; i < com.Length; i++)
        {

            print(obj.name + "对象的组件是：" + com[i].GetType() + "");
        }
    }
    //递归打印一个结点下所有对象
    void OnShowChild(Transform parent)
    {
        // Depth-first: each child is logged and then fully descended before its next sibling.
        for (int i = 0; i < parent.childCount; i++)
        {
            Debug.Log("!!父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            OnShowChild(parent.GetChild(i));
        }
    }
    void OnShowText(Transform parent)
    {
        // GetComponentsInChildren also includes a label on parent itself; each label's parent
        // name, own name and text are logged.
        UILabel[] uiLabel = parent.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < uiLabel.Length; i++)
        {
            Debug.Log("!!字体父对象的名字是：" + uiLabel[i].transform.parent.name + "字体的名字是：" +
                uiLabel[i].transform.name + "字体是" + uiLabel[i].text);

        }

    }
}
