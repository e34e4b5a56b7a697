/*
 * Three public methods ask the ConsoliAds singleton for an interstitial, each passing its own
 * fixed argument of 1, 2 or 3.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class CallAds : MonoBehaviour {
    
	void Start () {
		
	}
	
	void Update () {
		
	}
    public void CallConsoli1()
    {
        ConsoliAds.Instance.ShowInterstitial(1);
    }

    public void CallConsoli2() 
    {
        ConsoliAds.Instance.ShowInterstitial(2);

    }
    public void CallConsoli3()
    {
        ConsoliAds.Instance.ShowInterstitial(3);

    }

}
