/*
 * Receives ad-lifecycle callbacks from several ad networks and forwards each one to the
 * ConsoliAds.Instance singleton, tagged with an AdNetworkName and an AdFormat. Load results take
 * two steps: first the mediation manager's load state for that network is set to Completed or
 * Failed, then onAdLoadSuccess or onAdLoadFailed is raised. Show, close, click and
 * reward-completion events are forwarded directly, with no state change. Callbacks that carry a
 * string either search it for event tokens, switch on an ad-type name, or ignore it. Handlers with
 * empty bodies accept their callback and drop it.
 */
using UnityEngine;
using System;

public class ConsoliAdsListener : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }
	
    // Update is called once per frame
    void Update()
    {
    }
	
    /// <summary>
    /// Tests the event string with three independent if-chains: interstitial, rewarded and banner.
    /// A string holding tokens from more than one group runs one branch in each chain. Within a
    /// chain the first Contains match wins. ev must be non-null, because Contains on null throws.
    /// </summary>
    void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("DISPLAYEDINTER")) {
            ConsoliAds.Instance.onAdShowSuccess (AdNetworkName.APPLOVININTERSTITIAL, AdFormat.INTERSTITIAL);
        } else if (ev.Contains("HIDDENINTER")) {
            ConsoliAds.Instance.onAdClosed (AdNetworkName.APPLOVININTERSTITIAL, AdFormat.INTERSTITIAL);
        } else if (ev.Contains("LOADEDINTER")) {
            // The load state is set before onAdLoadSuccess is raised, so code reached from that
            // notification that reads the mediation manager already finds Completed.
            ConsoliAds.Instance.getMediationManager ().changeAdNetworkLoadState (AdNetworkName.APPLOVININTERSTITIAL, RequestState.Completed);
            ConsoliAds.Instance.onAdLoadSuccess (AdNetworkName.APPLOVININTERSTITIAL, AdFormat.INTERSTITIAL);
        } else if (ev.Equals("LOADINTERFAILED")) {
            ConsoliAds.Instance.getMediationManager ().changeAdNetworkLoadState (AdNetworkName.APPLOVININTERSTITIAL, RequestState.Failed);
            ConsoliAds.Instance.onAdLoadFailed (AdNetworkName.APPLOVININTERSTITIAL, AdFormat.INTERSTITIAL);
        }

        // REWARDAPPROVEDINFO is tested first and does nothing, so an event containing it ends this
        // chain even if it also contains a later rewarded token.
        if (ev.Contains("REWARDAPPROVEDINFO")) {
        } else if (ev.Contains("LOADEDREWARDED")) {
            ConsoliAds.Instance.getMediationManager ().changeAdNetworkLoadState (AdNetworkName.APPLOVINREWARDEDVIDEO, RequestState.Completed);
            ConsoliAds.Instance.onAdLoadSuccess (AdNetworkName.APPLOVINREWARDEDVIDEO, AdFormat.REWARDED);
        } else if (ev.Contains("DISPLAYEDREWARDED")) {
            ConsoliAds.Instance.onAdShowSuccess (AdNetworkName.APPLOVINREWARDEDVIDEO, AdFormat.REWARDED);
        } else if (ev.Contains("LOADREWARDEDFAILED")) {
            ConsoliAds.Instance.getMediationManager ().changeAdNetworkLoadState (AdNetworkName.APPLOVINREWARDEDVIDEO, RequestState.Failed);
            ConsoliAds.Instance.onAdLoadFailed (AdNetworkName.APPLOVINREWARDEDVIDEO, AdFormat.REWARDED);
        } else if (ev.Contains("HIDDENREWARDED")) {
            // For this network, hiding the rewarded ad is the event that reports reward
            // completion. This chain makes no close call.
            ConsoliAds.Instance.onRewardedVideoAdCompleted (AdNetworkName.APPLOVINREWARDEDVIDEO);
        }

		
        // Banner tokens are recognised, but no branch has any effect.
        if (ev.Contains("LOADEDBANNER")) {
        } else if (ev.Contains("LOADBANNERFAILED")) {
        } else if (ev.Contains("DISPLAYEDBANNER")) {
        } else if (ev.Contains("HIDDENBANNER")) {
        } else if (ev.Contains("LEFTAPPLICATION")) {
        }
    }
	
    public void didLoadAd()
    {
        ConsoliAds.Instance.getMediationManager ().changeAdNetworkLoadState (AdNetworkName.STARTAPPINTERSTITIAL, RequestState.Completed);
        ConsoliAds.Instance.onAdLoadSuccess (AdNetworkName.STARTAPPINTERSTITIAL, AdFormat.INTERSTITIAL);
    }
	
    /// <summary>
    /// The error text is not passed on; only the Failed state and the failure notification are
    /// recorded.
    /// </summary>
    public void failedLoadAd(string error)
    {
        ConsoliAds.Instance.getMediationManager ().changeAdNetworkLoadState (AdNetworkName.STARTAPPINTERSTITIAL, RequestState.Failed);
        ConsoliAds.Instance.onAdLoadFailed (AdNetworkName.STARTAPPINTERSTITIAL, AdFormat.INTERSTITIAL);
    }
	
    public void didShowAd()
    {
        ConsoliAds.Instance.onAdShowSuccess (AdNetworkName.STARTAPPINTERSTITIAL, AdFormat.INTERSTITIAL);
    }
	
    public void adNotDisplayed()
    {
		
    }
	
    public void didCloseAd()
    {
        ConsoliAds.Instance.onAdClosed (AdNetworkName.STARTAPPINTERSTITIAL, AdFormat.INTERSTITIAL);
    }
	
    public void didClickAd()
    {
        ConsoliAds.Instance.onAdClick (AdNetworkName.STARTAPPINTERSTITIAL, AdFormat.INTERSTITIAL);
    }
	
    public void didCompleteVideo()
    { 
        ConsoliAds.Instance.onRewardedVideoAdCompleted (AdNetworkName.STARTAPPINTERSTITIAL);
    }
	
    /// <summary>
    /// The session, install and EULA callbacks from here down are accepted and ignored.
    /// </summary>
    public void SessionIsStarted()
    {
		
    }
	
    public void SessionNotStarted(string message)
    {
		
    }
	
    /// <summary>
    /// Only "Fullscreen" loads are recorded here. "Video" and "RewardedVideo" hit empty cases
    /// because their loads arrive through VideoLoaded and RewardedVideoLoaded. Any other string,
    /// including null, matches no case and does nothing.
    /// </summary>
    public void AdDidReceive(string revMobAdType)
    {
        switch (revMobAdType) {
        case "Fullscreen":
            ConsoliAds.Instance.getMediationManager ().changeAdNetworkLoadState (AdNetworkName.REVMOBFULLSCREEN, RequestState.Completed);
            ConsoliAds.Instance.onAdLoadSuccess (AdNetworkName.REVMOBFULLSCREEN, AdFormat.INTERSTITIAL);
            break;

        case "Video":
            break;

        case "RewardedVideo":
            break;
        }
    }
	
    /// <summary>
    /// Failure is handled only for "Fullscreen"; video failures come through
    /// VideoNotCompletelyLoaded and RewardedVideoNotCompletelyLoaded.
    /// </summary>
    public void AdDidFail(string revMobAdType)
    {
        switch (revMobAdType) {
        case "Fullscreen":
            ConsoliAds.Instance.getMediationManager ().changeAdNetworkLoadState (AdNetworkName.REVMOBFULLSCREEN, RequestState.Failed);
            ConsoliAds.Instance.onAdLoadFailed (AdNetworkName.REVMOBFULLSCREEN, AdFormat.INTERSTITIAL);
            break;
        }
    }
	
    /// <summary>
    /// Maps the type name to a network and format pair: "Fullscreen" gives
    /// REVMOBFULLSCREEN/INTERSTITIAL, "Video" gives REVMOBVIDEO/VIDEO, and "RewardedVideo" gives
    /// REVMOBREWARDEDVIDEO/REWARDED.
    /// </summary>
    public void AdDisplayed(string revMobAdType)
    {
        switch (revMobAdType) {
        case "Fullscreen":
            ConsoliAds.Instance.onAdShowSuccess (AdNetworkName.REVMOBFULLSCREEN, AdFormat.INTERSTITIAL);
            break;

        case "Video":
            ConsoliAds.Instance.onAdShowSuccess (AdNetworkName.REVMOBVIDEO, AdFormat.VIDEO);
            break;

        case "RewardedVideo":
            ConsoliAds.Instance.onAdShowSuccess (AdNetworkName.REVMOBREWARDEDVIDEO, AdFormat.REWARDED);
            break;
        }
    }
	
    /// <summary>
    /// There is no "RewardedVideo" case, so clicks on that type are not forwarded.
    /// </summary>
    public void UserClickedInTheAd(string revMobAdType)
    {
        switch (revMobAdType) {
        case "Fullscreen":
            ConsoliAds.Instance.onAdClick (AdNetworkName.REVMOBFULLSCREEN, AdFormat.INTERSTITIAL);
            break;

        case "Video":
            ConsoliAds.Instance.onAdClick (AdNetworkName.REVMOBVIDEO, AdFormat.VIDEO);
            break;
        }
    }
	
    public void UserClosedTheAd(string revMobAdType)
    {
        switch (revMobAdType) {
        case "Fullscreen":
            ConsoliAds.Instance.onAdClosed (AdNetworkName.REVMOBFULLSCREEN, AdFormat.INTERSTITIAL);
            break;

        case "Video":
            ConsoliAds.Instance.onAdClosed (AdNetworkName.REVMOBVIDEO, AdFormat.VIDEO);
            break;

        case "RewardedVideo":
            ConsoliAds.Instance.onAdClosed (AdNetworkName.REVMOBREWARDEDVIDEO, AdFormat.REWARDED);
            break;
        }
    }
	
    public void VideoLoaded()
    {
        ConsoliAds.Instance.getMediationManager ().changeAdNetworkLoadState (AdNetworkName.REVMOBVIDEO, RequestState.Completed);
        ConsoliAds.Instance.onAdLoadSuccess (AdNetworkName.REVMOBVIDEO, AdFormat.VIDEO);
    }
	
    public void VideoNotCompletelyLoaded()
    {
        ConsoliAds.Instance.getMediationManager ().changeAdNetworkLoadState (AdNetworkName.REVMOBVIDEO, RequestState.Failed);
        ConsoliAds.Instance.onAdLoadFailed (AdNetworkName.REVMOBVIDEO, AdFormat.VIDEO);
    }
	
    /// <summary>
    /// The start of playback counts as show success for REVMOBVIDEO; VideoFinished below does
    /// nothing.
    /// </summary>
    public void VideoStarted()
    {
        ConsoliAds.Instance.onAdShowSuccess (AdNetworkName.REVMOBVIDEO, AdFormat.VIDEO);
    }
	
    public void VideoFinished()
    {
		
    }
	
    public void RewardedVideoLoaded()
    {
        ConsoliAds.Instance.getMediationManager ().changeAdNetworkLoadState (AdNetworkName.REVMOBREWARDEDVIDEO, RequestState.Completed);
        ConsoliAds.Instance.onAdLoadSuccess (AdNetworkName.REVMOBREWARDEDVIDEO, AdFormat.REWARDED);
    }
	
    public void RewardedVideoNotCompletelyLoaded()
    {
        ConsoliAds.Instance.getMediationManager ().changeAdNetworkLoadState (AdNetworkName.REVMOBREWARDEDVIDEO, RequestState.Failed);
        ConsoliAds.Instance.onAdLoadFailed (AdNetworkName.REVMOBREWARDEDVIDEO, AdFormat.REWARDED);
    }
	
    public void RewardedVideoStarted()
    {
		
    }
	
    public void RewardedVideoFinished()
    {
		
    }
	
    /// <summary>
    /// One callback raises three notifications in order: show success, then reward completion, then
    /// close. RewardedVideoStarted and RewardedVideoFinished are empty, so for this network reward
    /// completion is reported only here.
    /// </summary>
    public void RewardedVideoCompleted()
    {
        ConsoliAds.Instance.onAdShowSuccess (AdNetworkName.REVMOBREWARDEDVIDEO, AdFormat.REWARDED);
        ConsoliAds.Instance.onRewardedVideoAdCompleted (AdNetworkName.REVMOBREWARDEDVIDEO);
        ConsoliAds.Instance.onAdClosed (AdNetworkName.REVMOBREWARDEDVIDEO, AdFormat.REWARDED);
    }
	
    public void RewardedPreRollDisplayed()
    {
		
    }
	
    public void InstallDidReceive(string message)
    {
		
    }
	
    public void InstallDidFail(string message)
    {
		
    }
	
    public void EulaIsShown()
    {
		
    }
	
    public void EulaAccepted()
    {
		
    }
	
    public void EulaRejected()
    {
		
    }

    /// <summary>
    /// Cache and load-failure callbacks for the CONSOLIADS interstitial are ignored, so this
    /// listener never changes that network's load state. The location argument is not read anywhere
    /// in this group.
    /// </summary>
    public void didCacheInterstitial(String location)
    {

    }

    public void didFailToLoadInterstitialEvent(String location)
    {

    }

    public void didDisplayInterstitialEvent(String location)
    {
        ConsoliAds.Instance.onAdShowSuccess (AdNetworkName.CONSOLIADS, AdFormat.INTERSTITIAL);
    }

    public void didCloseInterstitialEvent(String location)
    {
        ConsoliAds.Instance.onAdClosed (AdNetworkName.CONSOLIADS, AdFormat.INTERSTITIAL);
    }

    public void didClickInterstitialEvent(String location)
    {
        ConsoliAds.Instance.onAdClick (AdNetworkName.CONSOLIADS, AdFormat.INTERSTITIAL);
    }

    /// <summary>
    /// Rewarded loads for CONSOLIADSREWARDEDVIDEO use the state-then-notify order, unlike the
    /// CONSOLIADS interstitial above.
    /// </summary>
    public void didSucceedToLoadRewardedVideoEvent(String location)
    {
        ConsoliAds.Instance.getMediationManager ().changeAdNetworkLoadState (AdNetworkName.CONSOLIADSREWARDEDVIDEO, RequestState.Completed);
        ConsoliAds.Instance.onAdLoadSuccess (AdNetworkName.CONSOLIADSREWARDEDVIDEO, AdFormat.REWARDED);
    }

    public void didFailToLoadRewardedVideoEvent(String location)
    {
        ConsoliAds.Instance.getMediationManager ().changeAdNetworkLoadState (AdNetworkName.CONSOLIADSREWARDEDVIDEO, RequestState.Failed);
        ConsoliAds.Instance.onAdLoadFailed (AdNetworkName.CONSOLIADSREWARDEDVIDEO, AdFormat.REWARDED);
    }

    public void didDisplayRewardedVideoEvent(String location)
    {
        ConsoliAds.Instance.onAdShowSuccess (AdNetworkName.CONSOLIADSREWARDEDVIDEO, AdFormat.REWARDED);
    }

    /// <summary>
    /// Parse runs outside the try, so only the number conversion falls back to a default. For
    /// example, {"reward":"5"} gives 5, while {"reward":"abc"} makes Convert.ToInt32 throw and
    /// reward becomes 0. onRewardedVideoAdCompleted is then called with the network alone.
    /// </summary>
    public void didCompleteRewardedVideoEvent(String dataString)
    {
        SimpleJSON.JSONNode jsonNode = SimpleJSON.JSONNode.Parse (dataString);
        int reward;
        try {
            reward = System.Convert.ToInt32 ((string)jsonNode ["reward"]);
        } catch {
            reward = 0;
        }

        ConsoliAds.Instance.onRewardedVideoAdCompleted (AdNetworkName.CONSOLIADSREWARDEDVIDEO);
    }

    /// <summary>
    /// Completion is reported only by didCompleteRewardedVideoEvent, so a video closed early
    /// earns no reward.
    /// </summary>
    public void didCloseRewardedVideoEvent(String location)
    {
        ConsoliAds.Instance.onAdClosed (AdNetworkName.CONSOLIADSREWARDEDVIDEO, AdFormat.REWARDED);
    }

    /// <summary>
    /// Rewarded clicks and error events are ignored.
    /// </summary>
    public void didClickRewardedVideoEvent(String location)
    {

    }

    public void onAppItUpErrorEvent(String error)
    {

    }

    /// <summary>
    /// Convert.ToBoolean accepts "True" or "false" in any letter case and throws FormatException on
    /// other text such as "1". The one flag is reported for both CONSOLIADS and
    /// CONSOLIADSREWARDEDVIDEO, with false as the third argument each time.
    /// </summary>
    public void didInitializeEvent(String data)
    {
        bool initSuccess = System.Convert.ToBoolean (data);
        ConsoliAds.Instance.onAdNetworkInitialized (AdNetworkName.CONSOLIADS, initSuccess, false);
        ConsoliAds.Instance.onAdNetworkInitialized (AdNetworkName.CONSOLIADSREWARDEDVIDEO, initSuccess, false);
    }
}
