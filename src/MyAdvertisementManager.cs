/*
 * Static helpers that forward ad requests to the Java class org.roid.sharp.ILBridge through
 * Unity's Android interop, creating a new AndroidJavaClass on every call and keeping no state
 * between calls. Interstitial and native requests pass only on a random roll, banner requests only
 * when the bridge's media flag is nonzero, and video requests always go through.
 */
using UnityEngine;

public class MyAdvertisementManager
{
    public static void OnShowInnerAds(int indexborder)
    {
        Debug.Log("lordetec--弹出插屏广告：" + indexborder);

        // Range with integers excludes its upper bound, so index is 0 to 9; an indexborder of 3
        // passes on rolls 0, 1 and 2, about 30 percent, while 0 or less never shows and 10 or more
        // always shows.
        int index = Random.Range(0, 10);
        if (index < indexborder)
        {
            AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
            jc.CallStatic("mediaLoadInter");
        }
    }

    public static void OnShowBannerAds(bool istop)
    {
        Debug.Log("lordetec--弹出Banner广告：" + istop.ToString() + "误点："+OnGetMediaFlag());

        // The flag is fetched again here after the log call above, so each banner request queries
        // the bridge twice, and a zero result skips the banner.
        if (OnGetMediaFlag() != 0)
        {
            AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
            jc.CallStatic("mediaLoadBanner", istop);
        }
    }

    public static void OnShowNativeAds(int indexborder)
    {
        Debug.Log("lordetec--弹出原生插屏广告：" + indexborder);

        // Same 0 to 9 roll as the interstitial, so indexborder is the chance in tenths.
        int index = Random.Range(0, 10);
        if (index < indexborder)
        {
            AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
            jc.CallStatic("mediaLoadNative");
        }
    }

    public static int OnGetMediaFlag()
    {
        AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
        return jc.CallStatic<int>("getMediaFlag");
    }

    public static void OnShowVideoAds()
    {
        Debug.Log("lordetec--弹出视频广告：");

        AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
        jc.CallStatic("mediaLoadVideo");
    }
    public static void OnShowConfirmVideoAds()
    {
        Debug.Log("lordetec--弹出视频广告：");

        AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
        jc.CallStatic("mediaLoadConfirmVideo");
    }
}
