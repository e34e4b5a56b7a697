/*
 * A component whose Consoli1 asks ConsoliAds to show an interstitial, passing its argument along
 * unchanged.
 */
using UnityEngine;

public class UnlockLevels : MonoBehaviour
{
    public int LevelsUnlocked;
    public void Consoli1(int ad)
    {
        Debug.Log("!$! UnlockLevels Consoli1 ============================");
        ConsoliAds.Instance.ShowInterstitial(ad);
    }

}
