/*
 * A MonoBehaviour singleton that, once started, requests a top banner right away and again every
 * 60 real-time seconds. GetInstance creates its host object on first use and keeps it across scene
 * loads, and Start launches the repeating banner coroutine.
 */
using System.Collections;
using UnityEngine;

public class MyGameManagerController : MonoBehaviour
{
    public static MyGameManagerController instance = null;

    private void Start()
    {
        Debug.Log("lordetec--MyGameManagerController--Start");
        StartCoroutine(OnShowBannerAds());
        instance = this;
    }

    public static MyGameManagerController GetInstance()
    {
        // instance is set as the object is built, so later calls reuse it even before its Start.
        if (instance == null)
        {
            Debug.Log("lordetec--MyGameManagerController--创建控制类");
            GameObject gm = new GameObject();
            instance = gm.AddComponent<MyGameManagerController>();
            gm.name = "MyGameManagerController";
            gm.SetActive(true); // 激活游戏对象
            Object.DontDestroyOnLoad(gm.gameObject);
            // Returns the component just added, which is the same object now held in instance.
            return gm.GetComponent<MyGameManagerController>();
        }
        else
        {
            return instance;
        }
    }
    /// <summary>
    /// 每分钟展示一次Banner
    /// </summary>
    /// <returns></returns>
    private IEnumerator OnShowBannerAds()
    {
        MyAdvertisementManager.OnShowBannerAds(true);
        // Realtime waiting ignores Time.timeScale, so the banner cycle keeps running while the
        // game is paused by a zero time scale.
        yield return new WaitForSecondsRealtime(60);

        // Each cycle starts a new coroutine rather than looping, and the current one ends right
        // after.
        StartCoroutine(OnShowBannerAds());
    }
}
