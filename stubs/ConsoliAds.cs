// Stand-in for the ConsoliAds mediation SDK (ConsoliAds, AdNetworkName, RequestState, namespace
// ConsoliDLL): an ad service, so no ad is shown; it logs each call and keeps what it is told.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds
{
    static ConsoliAds instance;
    readonly ConsoliDLL.MediationManager mediationManager = new ConsoliDLL.MediationManager();

    public static ConsoliAds Instance => instance ?? (instance = new ConsoliAds());

    /// <summary>The last call it was told, as logged.</summary>
    public string LastEvent { get; private set; }

    internal static void Reset() => instance = null;

    void Tell(string call)
    {
        LastEvent = call;
        Debug.Log("ConsoliAds " + call);
    }

    public ConsoliDLL.MediationManager getMediationManager() => mediationManager;
    public void ShowInterstitial(int sceneIndex) => Tell("ShowInterstitial " + sceneIndex);
    public void initialize(bool userConsent) => Tell("initialize " + userConsent);
    public void onAdShowSuccess(AdNetworkName network, Enum format) => Tell($"onAdShowSuccess {network} {format}");
    public void onAdClosed(AdNetworkName network, Enum format) => Tell($"onAdClosed {network} {format}");
    public void onAdLoadSuccess(AdNetworkName network, Enum format) => Tell($"onAdLoadSuccess {network} {format}");
    public void onAdLoadFailed(AdNetworkName network, Enum format) => Tell($"onAdLoadFailed {network} {format}");
    public void onAdClick(AdNetworkName network, Enum format) => Tell($"onAdClick {network} {format}");
    public void onRewardedVideoAdCompleted(AdNetworkName network) => Tell($"onRewardedVideoAdCompleted {network}");
    public void onAdNetworkInitialized(AdNetworkName network, bool success, bool rewarded) => Tell($"onAdNetworkInitialized {network} {success}");
}

public enum AdNetworkName
{
    CONSOLIADS, CONSOLIADSREWARDEDVIDEO, APPLOVININTERSTITIAL, APPLOVINREWARDEDVIDEO, STARTAPPINTERSTITIAL,
    REVMOBFULLSCREEN, REVMOBVIDEO, REVMOBREWARDEDVIDEO
}

public enum RequestState { Requested, Completed, Failed }

namespace ConsoliDLL
{
    public class MediationManager
    {
        /// <summary>The load state each network was last told.</summary>
        public readonly Dictionary<AdNetworkName, RequestState> LoadState = new Dictionary<AdNetworkName, RequestState>();

        public void changeAdNetworkLoadState(AdNetworkName network, RequestState state)
        {
            LoadState[network] = state;
            Debug.Log("ConsoliAds load state " + network + " " + state);
        }
    }
}
