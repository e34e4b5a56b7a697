/*
 * Checks the smaller scene props, loading widgets, camera scripts, particle helpers, screenshots,
 * ad calls and saved flags, each built from bare objects and driven through Play, Engine.Frame and
 * Engine.Run. Most tests set a few public fields, start the scene, advance time and assert on
 * transforms, UI values or log text collected by Log. The ad tests share the ConsoliAds singleton
 * and the ILBridge bridge, so the order of calls inside them decides which event LastEvent holds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class PropTests : GameTest
{
    [Fact]
    public void LoadingWidgets()
    {
        var timer = Obj<LoadingTimer>("LoadingTimer");
        timer.Bar = Obj<Slider>("Bar");
        timer.Bar.value = 0.42f;
        timer.Timer = Obj<Text>("Percent");
        var spinner = Obj<RotateLoading>("Spinner");
        spinner.speed = 150;
        var hints = Obj<hintLoading>("Hints");
        hints.hints = new[] { "a", "b" };
        hints.isLinear = true;
        hints.hint_text = Obj<Text>("Hint").gameObject;
        var blink = Obj<DisableMe>("Blink");
        var image = Add<Image>(blink.gameObject);
        var logo = Obj<LogoAnimation>("Logo");
        logo.MaterialUse = new Material();
        logo.MaterialUse.SetColor("_Color", Color.yellow);
        var anim = Obj<PlayUIAnim>("Panel", null, false);
        Add<EasyTween>(anim.gameObject);
        Play();
        // After 10/60 s the timer shows the slider value 0.42 as "42", the spinner's z angle is 20
        // and the logo material is no longer yellow.
        Engine.Run(10 / 60f);
        Assert.Equal("42", timer.Timer.text);
        Assert.Equal(20f, spinner.transform.eulerAngles.z, 2);
        Assert.NotEqual(Color.yellow, logo.MaterialUse.GetColor("_Color"));
        // The blink image toggles: still on at 1/6 s, off by about 0.57 s, on again by about 1.52
        // s and off by about 1.62 s.
        Assert.True(image.enabled);
        Engine.Run(0.4f);
        Assert.False(image.enabled);
        Engine.Run(0.95f);
        Assert.True(image.enabled);
        Engine.Run(0.1f);
        Assert.False(image.enabled);

        // The hint text starts empty and, in linear mode, shows "b" about three seconds in. Two
        // more ShowHints runs of about three seconds each bring it back to "a".
        Assert.Equal("", hints.hint_text.GetComponent<Text>().text);
        Engine.Run(1.45f);
        Assert.Equal("b", hints.hint_text.GetComponent<Text>().text);
        hints.StartCoroutine(hints.ShowHints());
        Engine.Run(3.05f);
        hints.StartCoroutine(hints.ShowHints());
        Engine.Run(3.05f);
        Assert.Equal("a", hints.hint_text.GetComponent<Text>().text);

        // PlayAnim activates the panel, which was created inactive.
        anim.PlayAnim();
        Assert.True(anim.gameObject.activeSelf);
    }

    [Fact]
    public void Props()
    {
        var mover = Obj<MoveMe>("Mover");
        mover.translate = true;
        mover.translation = new Vector3(0, 0, 2);
        var spinner = Obj<MoveMe>("Spinner");
        spinner.rotate = true;
        // With the joystick's vertical axis at 0.25, the spinner turns 45 degrees about y in one
        // second, while the mover travels 2 units along z.
        spinner.horsejoystick = Obj<TouchController>("Joystick");
        var car = Obj<Animation>("Traffic");
        var stop = Obj<CarControl>("StopZone", car.gameObject);
        var debris = Obj<DestroyItem>("Debris");
        var arrow = Obj<LookAt>("Arrow");
        arrow.target = Obj("Goal");
        arrow.target.transform.position = new Vector3(5, 3, 0);
        var actor = Obj<PlayAnimationScript>("Actor", null, false);
        Add<Animator>(actor.gameObject);
        actor.UseUpperBody = true;
        actor.UpperBodyName = "Upper";
        Play();
        spinner.horsejoystick.SetAxis("Vertical", 0.25f);
        Engine.Run(1);
        Assert.Equal(2f, mover.transform.position.z, 1);
        Assert.Equal(45f, spinner.transform.eulerAngles.y, 1);
        // The target is at (5, 3, 0), yet the arrow's forward is exactly (1, 0, 0), so its height
        // is ignored.
        Assert.Equal(new Vector3(1, 0, 0), arrow.transform.forward);

        var pillar = Obj("Pillar");
        pillar.tag = "PillarLimit";
        Play();
        // A trigger with a PillarLimit-tagged collider brings the mover back to z of 1 within half
        // a second. It then stays there, also at half time scale, which is reset afterwards.
        mover.gameObject.SendMessage("OnTriggerEnter", Add<BoxCollider>(pillar));
        Engine.Run(0.5f);
        Assert.Equal(1f, mover.transform.position.z, 1);
        Time.timeScale = 0.5f;
        Engine.Run(0.5f);
        Assert.Equal(1f, mover.transform.position.z, 1);
        Time.timeScale = 1;

        // A car collider staying in the stop zone sets the "Car15" clip speed to zero. The debris
        // still exists after six seconds and is destroyed by 6.35 s, and by about 15 s the clip
        // speed is back to one.
        stop.gameObject.SendMessage("OnTriggerStay", Add<BoxCollider>(Obj("Car7")));
        Assert.Equal(0f, car["Car15"].speed);
        Engine.Run(6);
        Assert.True(debris);
        Engine.Run(0.35f);
        Assert.False(debris);
        Engine.Run(8.7f);
        Assert.Equal(1f, car["Car15"].speed);

        // Enabling the actor with UseUpperBody sets the animator flag named by UpperBodyName;
        // ChangeAnim sets the flag it is given.
        actor.gameObject.SetActive(true);
        Assert.True(actor.GetComponent<Animator>().GetBool("Upper"));
        actor.ChangeAnim("Wave");
        Assert.True(actor.animator.GetBool("Wave"));
    }

    [Fact]
    public void CameraAndEffects()
    {
        var target = Obj("Target");
        target.transform.position = new Vector3(0, 0, 10);
        var follow = Obj<SmoothFollow>("FollowCamera");
        follow.target = target.transform;
        var shake = Obj<CameraShake>("ShakeCamera");
        shake.shakeDuration = 0.5f;
        var burst = Obj<CFX_AutoDestructShuriken>("Burst");
        burst.GetComponent<ParticleSystem>().duration = 1;
        var spark = Obj<CFX_AutoDestructShuriken>("Spark");
        spark.OnlyDeactivate = true;
        spark.GetComponent<ParticleSystem>().duration = 1;
        var turning = Obj<CFX_AutoRotate>("Turning");
        turning.rotation = new Vector3(0, 90, 0);
        var orbit = Obj<CFX_Demo_RotateCamera>("Orbit");
        orbit.rotationCenter = target.transform;
        orbit.transform.position = new Vector3(0, 0, 0);
        var fix = Obj<CFX_ShurikenThreadFix>("Fix");
        var sparks = Obj<ParticleSystem>("Sparks", fix.gameObject);
        var gizmo = Obj<GizmoObject>("Gizmo");
        gizmo.transform.position = new Vector3(1, 2, 3);
        Play();
        // The thread-fix child has emission off right after Play and on after one frame.
        Assert.False(sparks.enableEmission);
        Engine.Frame();
        Assert.True(sparks.enableEmission);
        // The shake offsets the camera for its 0.5 s duration, then returns it to zero and
        // disables itself.
        Assert.NotEqual(Vector3.zero, shake.transform.localPosition);
        Engine.Run(0.6f);
        Assert.Equal(Vector3.zero, shake.transform.localPosition);
        Assert.False(shake.enabled);
        // After one more second the burst object is destroyed, while the OnlyDeactivate spark is
        // only deactivated.
        Assert.True(burst);
        Engine.Run(1);
        Assert.False(burst);
        Assert.False(spark.gameObject.activeSelf);
        Engine.Run(1.4f);
        // With the target at (0, 0, 10), after about 2.4 s the follow camera sits near (0, 5, 0)
        // pitched 24 degrees, and the orbit camera is near (-10, 0, 10).
        Assert.True(Vector3.Distance(new Vector3(0, 5, 0), follow.transform.position) < 0.05f);
        Assert.Equal(24f, follow.transform.eulerAngles.x, 1);
        Assert.Equal(181 * 1.5f, turning.transform.eulerAngles.y, 1);
        Assert.True(Vector3.Distance(new Vector3(-10, 0, 10), orbit.transform.position) < 0.1f);

        gizmo.gameObject.SendMessage("OnDrawGizmos");
        Assert.Equal(new Vector3(1, 2, 3), Gizmos.matrix.translation);
        Assert.Equal(gizmo.GColor, Gizmos.color);

        var driver = Obj<VehiclePlayerAnimator>("Driver", null, false);
        driver.PlayerBodyMesh = Add<Animator>(Obj("Body")).transform;
        driver.ikActive = true;
        driver.IKPoints.Hand_Left = target.transform;
        Play();
        // Only the left-hand IK point is set; OnAnimatorIK must run with the rest unset and log no
        // exception.
        Assert.DoesNotContain("Exception", Log(() => driver.gameObject.SendMessage("OnAnimatorIK")));
    }

    [Fact]
    public void Screenshot()
    {
        Obj<CaptureScreen>("Capture");
        Play();
        Engine.Frame();
        // Each K press captures the next numbered screenshot at size factor 4, and the stored
        // counter is left at the next number, 3.
        Engine.PressKey(KeyCode.K);
        Assert.Contains("CaptureScreenshot Screenshot1.png x4", Log(Engine.Frame));
        Engine.PressKey(KeyCode.K);
        Assert.Contains("CaptureScreenshot Screenshot2.png x4", Log(Engine.Frame));
        Assert.Equal(3, PlayerPrefs.GetInt("Screenshot"));
    }

    [Fact]
    public void AdRequests()
    {
        string log = Log(() =>
        {
            // Inner and native ad calls with 10 reach the bridge, and the same calls with 0 send
            // nothing.
            MyAdvertisementManager.OnShowInnerAds(10);
            MyAdvertisementManager.OnShowNativeAds(10);
            MyAdvertisementManager.OnShowVideoAds();
            MyAdvertisementManager.OnShowConfirmVideoAds();
        });
        foreach (var request in new[] { "mediaLoadInter", "mediaLoadNative", "mediaLoadVideo", "mediaLoadConfirmVideo" })
            Assert.Contains("ILBridge " + request, log);
        Assert.DoesNotContain("ILBridge", Log(() => { MyAdvertisementManager.OnShowInnerAds(0); MyAdvertisementManager.OnShowNativeAds(0); }));

        // GetInstance returns one shared controller that requests a banner on its first frame. It
        // repeats the request over 60 s even with the time scale at zero.
        var banners = MyGameManagerController.GetInstance();
        Assert.Contains("ILBridge mediaLoadBanner True", Log(Engine.Frame));
        Assert.Same(banners, MyGameManagerController.GetInstance());
        Time.timeScale = 0;
        Assert.Contains("ILBridge mediaLoadBanner True", Log(() => Engine.Run(60)));
        // With mediaFlag at zero, a banner request sends nothing to the bridge.
        org.roid.sharp.ILBridge.mediaFlag = 0;
        Assert.DoesNotContain("ILBridge mediaLoadBanner", Log(() => MyAdvertisementManager.OnShowBannerAds(true)));

        var calls = Obj<CallAds>("CallAds");
        Play();
        // CallConsoli2 and UnlockLevels.Consoli1(5) both show an interstitial at the given index.
        calls.CallConsoli2();
        Assert.Equal("ShowInterstitial 2", ConsoliAds.Instance.LastEvent);
        Add<UnlockLevels>(calls.gameObject).Consoli1(5);
        Assert.Equal("ShowInterstitial 5", ConsoliAds.Instance.LastEvent);
    }

    [Fact]
    public void AdNetworkEvents()
    {
        var listener = Obj<ConsoliAdsListener>("ConsoliAdsListener");
        Play();
        var ads = ConsoliAds.Instance;
        var states = ads.getMediationManager().LoadState;
        // "LOADEDINTER" marks the AppLovin interstitial as loaded. The combined message leaves
        // LastEvent unchanged while "HIDDENREWARDED" alone completes the rewarded video, so
        // messages must match exactly.
        listener.gameObject.SendMessage("onAppLovinEventReceived", "LOADEDINTER");
        Assert.Equal(RequestState.Completed, states[AdNetworkName.APPLOVININTERSTITIAL]);
        Assert.Equal("onAdLoadSuccess APPLOVININTERSTITIAL INTERSTITIAL", ads.LastEvent);
        listener.gameObject.SendMessage("onAppLovinEventReceived", "REWARDAPPROVEDINFO HIDDENREWARDED");
        Assert.Equal("onAdLoadSuccess APPLOVININTERSTITIAL INTERSTITIAL", ads.LastEvent);
        listener.gameObject.SendMessage("onAppLovinEventReceived", "HIDDENREWARDED");
        Assert.Equal("onRewardedVideoAdCompleted APPLOVINREWARDEDVIDEO", ads.LastEvent);

        listener.didCompleteRewardedVideoEvent("{\"reward\":\"5\"}");
        Assert.Equal("onRewardedVideoAdCompleted CONSOLIADSREWARDEDVIDEO", ads.LastEvent);
        // Closing the rewarded video logs only the close, not a completion.
        string closed = Log(() => listener.didCloseRewardedVideoEvent("main"));
        Assert.DoesNotContain("onRewardedVideoAdCompleted", closed);
        Assert.Equal("onAdClosed CONSOLIADSREWARDEDVIDEO REWARDED", ads.LastEvent);
        // A RevMob completion logs a show success and ends on a close event; a not-loaded call
        // marks RevMob rewarded as failed.
        string revmob = Log(listener.RewardedVideoCompleted);
        Assert.Contains("onAdShowSuccess REVMOBREWARDEDVIDEO REWARDED", revmob);
        Assert.Equal("onAdClosed REVMOBREWARDEDVIDEO REWARDED", ads.LastEvent);
        listener.RewardedVideoNotCompletelyLoaded();
        Assert.Equal(RequestState.Failed, states[AdNetworkName.REVMOBREWARDEDVIDEO]);

        listener.UserClickedInTheAd("RewardedVideo");
        listener.AdDidFail("Fullscreen");
        Assert.Equal("onAdLoadFailed REVMOBFULLSCREEN INTERSTITIAL", ads.LastEvent);
        // "true" parses to an initialized event, while a non-boolean string like "yes" throws
        // FormatException.
        listener.didInitializeEvent("true");
        Assert.Equal("onAdNetworkInitialized CONSOLIADSREWARDEDVIDEO True", ads.LastEvent);
        Assert.Throws<System.FormatException>(() => listener.didInitializeEvent("yes"));
        listener.didCompleteVideo();
        Assert.Equal("onRewardedVideoAdCompleted STARTAPPINTERSTITIAL", ads.LastEvent);
    }

    [Fact]
    public void SavedFlags()
    {
        // A missing key returns the given default, or false without one; a stored false overrides
        // a default of true.
        Assert.True(PlayerPrefsX.GetBool("shared", true));
        Assert.False(PlayerPrefsX.GetBool("shared"));
        PlayerPrefsX.SetBool("shared", true);
        Assert.True(PlayerPrefsX.GetBool("shared"));
        PlayerPrefsX.SetBool("shared", false);
        Assert.False(PlayerPrefsX.GetBool("shared", true));
    }
}
