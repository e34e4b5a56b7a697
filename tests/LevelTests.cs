/*
 * Checks the level scene's GameManager and UIController: win and fail rules with their unlock,
 * analytics and ad effects, pause and scene changes, level content, camera and character
 * switching, vehicle riding and reset, and the timed cut-scene and loading helpers. Most facts
 * start from Level(), which loads scene 1 at level 1, then call manager or UI methods directly and
 * use Engine.Run to cross their delays. Player reads the third-person controller on the manager's
 * Character, whose LockMovement and timeScale many checks read. Car builds a parked car with its
 * ride trigger, wired to the level's player UI, minimap and loading objects, for the vehicle and
 * reset facts.
 */
using System.Linq;
using EVP;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class LevelTests : GameTest
{
    static vThirdPersonController Player(GameManager gm) => gm.Character.GetComponent<vThirdPersonController>();

    [Fact]
    public void Win()
    {
        var gm = Level();
        // Here the win comes from one box against a total of one plus one mission. By 2.1 s the
        // winner screen is up, the player is locked, the minimap is off, and LevelsUnlocked has
        // gone from 1 to 2.
        gm.TotalBoxes = 1;
        gm.BoxesIncrement();
        gm.MissionIncrement();
        Engine.Run(2.1f);
        Assert.True(gm.UI.Winner.activeSelf);
        Assert.True(Player(gm).LockMovement);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.False(gm.MiniMap.GetComponent<Canvas>().enabled);
        // Time still runs right after the win and stops 2 s later.
        Assert.Equal(1f, Time.timeScale);
        Engine.Run(2);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("LevelProgression Compelte=1", Firebase.Analytics.FirebaseAnalytics.Events);
    }

    [Fact]
    public void WinNeedsBothTotals()
    {
        var gm = Level();
        int boxesTriggered = 0;
        gm.Boxes_Trigger.AddListener(() => boxesTriggered++);
        gm.TotalBoxes = 2;
        // The mission is counted first, then three boxes against a total of two. Boxes_Trigger
        // fires once, not per extra box, and no winner screen appears.
        gm.MissionIncrement();
        gm.BoxesIncrement();
        gm.BoxesIncrement();
        gm.BoxesIncrement();
        Engine.Run(2.1f);
        Assert.Equal(1, boxesTriggered);
        Assert.False(gm.UI.Winner.activeSelf);
    }

    [Fact]
    public void ReplayedLevelUnlocksNothing()
    {
        // With 3 levels already unlocked, winning level 1 leaves the stored count at 3.
        PlayerPrefs.SetInt("LevelsUnlocked", 3);
        var gm = Level();
        gm.MissionIncrement();
        Engine.Run(2.1f);
        Assert.True(gm.UI.Winner.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelsUnlocked"));
    }

    [Fact]
    public void Fail()
    {
        var gm = Level();
        // With GameOverTotal at 2, the first increment shows nothing, and the second shows the
        // game-over screen, locks the player, hides the minimap and requests interstitial 4.
        gm.GameOverTotal = 2;
        gm.GameOverIncrement();
        Engine.Run(2.1f);
        Assert.False(gm.UI.GameOver.activeSelf);
        gm.GameOverIncrement();
        Engine.Run(2.1f);
        Assert.True(gm.UI.GameOver.activeSelf);
        Assert.True(Player(gm).LockMovement);
        Assert.False(gm.MiniMap.GetComponent<Canvas>().enabled);
        Assert.Equal("ShowInterstitial 4", ConsoliAds.Instance.LastEvent);
        Assert.Contains("LevelProgression Failed=1", Firebase.Analytics.FirebaseAnalytics.Events);
        Engine.Run(2);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void FailWithAdsRemovedShowsNoInterstitial()
    {
        // With ShowAds set to 1, the game-over screen still appears after one increment, but no ad
        // event is recorded.
        PlayerPrefs.SetInt("ShowAds", 1);
        var gm = Level();
        gm.GameOverIncrement();
        Engine.Run(2.1f);
        Assert.True(gm.UI.GameOver.activeSelf);
        Assert.Null(ConsoliAds.Instance.LastEvent);
    }

    [Fact]
    public void GameOverScreen()
    {
        var gm = Level();
        // Calling the screen directly sets the controller's own timeScale to 0, independent of the
        // manager's counters.
        gm.UI.GameOverScreen();
        Assert.Equal(0f, Player(gm).timeScale);
        Assert.True(gm.UI.GameOver.activeSelf);
        Assert.False(gm.MiniMap.GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void Pause()
    {
        var gm = Level();
        // Pausing zeroes both Time.timeScale and the controller's timeScale and disables the
        // minimap canvas; resuming restores both to 1 and re-enables the canvas.
        gm.UI.PausePlayer();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, Player(gm).timeScale);
        Assert.False(gm.MiniMap.GetComponent<Canvas>().enabled);
        gm.UI.ResumingPlayer();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, Player(gm).timeScale);
        Assert.True(gm.MiniMap.GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void LeaveOrReplay()
    {
        var gm = Level();
        gm.UI.PausePlayer();
        // Retry from a paused game reloads scene 1. The two frames let the new scene start, giving
        // a different GameManager, with time running again.
        gm.UI.Retry();
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotSame(gm, Find<GameManager>("GameManager"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void MainMenuScene()
    {
        Level().UI.MainMenuScene();
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(MainMenuController.MMC);
    }

    [Fact]
    public void NextLoadingOpensLevelSelect()
    {
        var gm = Level();
        // NextLoading shows its loading image, requests interstitial 1 by 2.1 s, and by 4.2 s is
        // in scene 0 with the level-select panel open.
        gm.UI.NextLoading();
        Assert.True(gm.UI.LoadingNextMissionImage.activeSelf);
        Engine.Run(2.1f);
        Assert.Equal("ShowInterstitial 1", ConsoliAds.Instance.LastEvent);
        Engine.Run(2.1f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(MainMenuController.MMC.LSPanel.activeSelf);
    }

    [Fact]
    public void LoadingAdsContinuesToTheMenu()
    {
        var gm = Level();
        // The game is paused first. Starting LoadingAdsScript restores time to 1, and the script
        // returns to scene 0 by 6.1 s.
        gm.UI.PausePlayer();
        Obj<LoadingAdsScript>("LoadingAds");
        Play();
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Engine.Run(6.1f);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void LevelStart()
    {
        var gm = Level();
        Assert.Same(gm, gm.UI.Gm);
        Assert.True(gm.UI.Objective.activeSelf);
        // The objective panel is up when the level starts; dismissing it is what turns the minimap
        // canvas on.
        gm.UI.ObjectiveOkay();
        Assert.False(gm.UI.Objective.activeSelf);
        Assert.True(gm.MiniMap.GetComponent<Canvas>().enabled);

        bool notNow = false;
        gm.UI.NotNow_Trigger.AddListener(() => notNow = true);
        gm.UI.NotNow();
        Assert.True(notNow);

        gm.UI.LevelSelectionAnimate = Obj<EasyTween>("LevelSelection", null, false).gameObject;
        // LevelSelected stores the chosen level in PlayerPrefs and shows the level-selection
        // object.
        gm.UI.LevelSelected(4);
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
        Assert.True(gm.UI.LevelSelectionAnimate.activeSelf);
    }

    [Fact]
    public void LevelContent()
    {
        PlayerPrefs.SetInt("Level", 3);
        Load(1);
        var levels = GameObject.Find("Levels").transform;
        // With Level set to 3, "Level 3" is the only active child of "Levels".
        Assert.Equal(new[] { "Level 3" }, levels.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
    }

    [Fact]
    public void CamerasAndCharacter()
    {
        var gm = Level();
        var banana = Obj("Banana");
        Play();
        // BananaCamera switches from the third-person camera to the main camera and makes
        // SmoothFollow track the given object.
        gm.BananaCamera(banana);
        Assert.True(gm.MainCam.activeSelf);
        Assert.False(gm.ThirdPersonCam.activeSelf);
        Assert.Same(banana.transform, gm.MainCam.GetComponent<SmoothFollow>().target);

        // Slow motion halves the controller's timeScale and hides PlayerUI, which is back by 2.1
        // s. BananaCameraOff then restores the camera and speed 1.
        gm.SlowMoActive();
        Assert.Equal(0.5f, Player(gm).timeScale);
        Assert.False(gm.PlayerUI.activeSelf);
        Engine.Run(2.1f);
        Assert.True(gm.PlayerUI.activeSelf);
        gm.BananaCameraOff();
        Assert.False(gm.MainCam.activeSelf);
        Assert.Equal(1f, Player(gm).timeScale);

        gm.CloseThirdPerson();
        Assert.False(gm.Character.activeSelf);
        Assert.True(Player(gm).LockMovement);
        gm.OpenThirdPerson();
        Assert.True(gm.Character.activeSelf);
        Assert.False(Player(gm).LockMovement);

        gm.HumanAnimationPlay(gm.Character);
        Assert.True(gm.Character.GetComponent<Animator>().GetBool("Work"));
        gm.HumanAnimationEnd(gm.Character);
        Assert.False(gm.Character.GetComponent<Animator>().GetBool("Work"));

        banana.transform.position = new Vector3(3, 0, 4);
        // ChangePosition moves Character to the given transform. BringPlayersOut unparents it and
        // keeps its world position of (3, 0, 4).
        gm.ChangePosition(banana.transform);
        Assert.Equal(new Vector3(3, 0, 4), gm.Character.transform.position);
        gm.Character.transform.parent = banana.transform;
        gm.BringPlayersOut();
        Assert.Null(gm.Character.transform.parent);
        Assert.Equal(new Vector3(3, 0, 4), gm.Character.transform.position);

        gm.ChangeMiniMapTarget(banana);
        var map = Find<bl_MiniMap>("MiniMapCore");
        Assert.Same(banana, map.m_Target);
        Assert.Same(gm.ThirdPersonCam, map.PlayerCamera);
        // After ChangeThirdPersonChar, CloseThirdPerson acts on the new object, which needs its
        // own controller, added just before.
        gm.ChangeThirdPersonChar(banana);
        Add<vThirdPersonController>(banana);
        gm.CloseThirdPerson();
        Assert.False(banana.activeSelf);
    }

    /// <summary>A parked car with its ride trigger, as a level holds one.</summary>
    static RidingVehicle Car(GameManager gm)
    {
        var car = Obj<VehicleStandardInput>("Car");
        // The input starts disabled and the body kinematic, so the car stays parked until EnterCar
        // turns input on.
        car.enabled = false;
        Add<Rigidbody>(car.gameObject).isKinematic = true;
        Add<VehicleController>(car.gameObject).centerOfMass = Obj("CenterOfMass", car.gameObject).transform;
        // The ride trigger is a child of the car, and tests reach the car through its parent. Its
        // Door and Marker children are created here because the trigger's code works with them.
        var ride = Obj<RidingVehicle>("RideTrigger", car.gameObject);
        Obj("Door", ride.gameObject);
        Obj("Marker", ride.gameObject);
        ride.RideCar = Obj<Button>("RideButton", null, false);
        ride.PlayerUI = gm.PlayerUI;
        ride.CarUI = Obj("CarUI", null, false);
        ride.MiniMap = Find<bl_MiniMap>("MiniMapCore").gameObject;
        Obj<Camera>("MapCamera", ride.MiniMap);
        ride.CarCam = Obj<VehicleCameraController>("CarCam", null, false).gameObject;
        ride.Loading = gm.Loading;
        Play();
        return ride;
    }

    [Fact]
    public void Vehicles()
    {
        var gm = Level();
        var ride = Car(gm);
        var car = ride.transform.parent.gameObject;
        bool inCar = false, human = false;
        ride.InCar.AddListener(() => inCar = true);
        ride.HumanBeing.AddListener(() => human = true);

        var other = Obj("Someone");
        Play();
        // A plain object's collider does not offer the ride. The Character on layer 8 shows the
        // button and becomes the manager's CurrentActiveCar target.
        ride.gameObject.SendMessage("OnTriggerEnter", Add<BoxCollider>(other));
        Assert.False(ride.RideCar.gameObject.activeSelf);
        gm.Character.layer = 8;
        ride.gameObject.SendMessage("OnTriggerEnter", Add<BoxCollider>(gm.Character));
        Assert.True(ride.RideCar.gameObject.activeSelf);
        Assert.Same(car, gm.CurrentActiveCar);

        // Within 1.1 s of EnterCar, the car camera and UI are on, input is enabled, Character
        // rides as a child of the car, the minimap follows the car and InCar fires.
        gm.EnterCar();
        Engine.Run(1.1f);
        Assert.True(ride.CarCam.activeSelf);
        Assert.True(ride.CarUI.activeSelf);
        Assert.True(car.GetComponent<VehicleStandardInput>().enabled);
        Assert.Same(car.transform, gm.Character.transform.parent);
        Assert.Same(car, ride.MiniMap.GetComponent<bl_MiniMap>().m_Target);
        Assert.True(inCar);

        // ChangeControls turns off continuousForwardAndReverse on the car's input.
        gm.ChangeControls();
        Assert.False(car.GetComponent<VehicleStandardInput>().continuousForwardAndReverse);

        // LeaveVehicle reverses entry within 1.1 s: the character is unparented and active, the
        // car is kinematic again, the minimap follows the character, and HumanBeing fires.
        gm.LeaveVehicle();
        Engine.Run(1.1f);
        Assert.False(ride.CarCam.activeSelf);
        Assert.True(gm.Character.activeSelf);
        Assert.Null(gm.Character.transform.parent);
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Assert.Same(gm.Character, ride.MiniMap.GetComponent<bl_MiniMap>().m_Target);
        Assert.True(human);
    }

    [Fact]
    public void ManualResetOncePerThreeSeconds()
    {
        var gm = Level();
        var car = Car(gm).transform.parent;
        gm.CurrentActiveCar = car.gameObject;
        car.eulerAngles = new Vector3(0, 90, 80);
        // A car tilted to (0, 90, 80) is reset to (0, 90, 0), keeping its heading. A second call
        // within 3 s changes nothing, and a call after 3.1 s works again.
        gm.ManualReset();
        Assert.Equal(new Vector3(0, 90, 0), car.eulerAngles);
        car.eulerAngles = new Vector3(0, 90, 80);
        gm.ManualReset();
        Assert.Equal(new Vector3(0, 90, 80), car.eulerAngles);
        Engine.Run(3.1f);
        gm.ManualReset();
        Assert.Equal(new Vector3(0, 90, 0), car.eulerAngles);
    }

    [Fact]
    public void CutScenes()
    {
        var cut = Obj<CameraAnimation>("CutScene", null, false);
        cut.Loading = Obj<EasyTween>("Loading", null, false);
        cut.Tyres = new[] { Obj<TweenRotation>("Tyre").gameObject };
        string events = "";
        cut.GameBegin_Trigger.AddListener(() => events += "begin ");
        cut.GameBetween_Trigger.AddListener(() => events += "between ");
        cut.GameFinish_Trigger.AddListener(() => events += "finish");
        Play();
        cut.Tyres[0].GetComponent<TweenRotation>().enabled = false;
        // The cut scene starts inactive, and the checks run with Time.timeScale at 0.5.
        Time.timeScale = 0.5f;
        // Activating the cut scene fires GameBegin at once and GameBetween by 1.05 s. Loading
        // shows by 9.05 s, and by 10.05 s Finish has fired with Loading hidden.
        cut.gameObject.SetActive(true);
        Assert.Equal("begin ", events);
        Engine.Run(1.05f);
        Assert.Equal("begin between ", events);
        Engine.Run(8);
        Assert.True(cut.Loading.gameObject.activeSelf);
        Engine.Run(1);
        Assert.Equal("begin between finish", events);
        Assert.False(cut.Loading.gameObject.activeSelf);
        // PlayTween re-enables each tyre's TweenRotation.
        cut.PlayTween();
        Assert.True(cut.Tyres[0].GetComponent<TweenRotation>().enabled);
    }

    [Fact]
    public void CameraLoadingWait()
    {
        var skip = Obj<Button>("Skip");
        skip.interactable = false;
        Add<Image>(skip.gameObject).enabled = false;
        var withButton = Obj<CameraLoadingWait>("WithSkip", null, false);
        withButton.InteractableChange = true;
        withButton.SkipBtn = skip;
        var closing = Obj<CameraLoadingWait>("Closing", null, false);
        closing.Loading = Obj<EasyTween>("Loading", null, false);
        Play();
        withButton.gameObject.SetActive(true);
        closing.gameObject.SetActive(true);
        // Time.timeScale is 0, yet the waits below still complete. Loading shows by 2.1 s and the
        // closing object turns off by 3.1 s. The skip button and its image are enabled by 5.1 s.
        Time.timeScale = 0;
        Engine.Run(2.1f);
        Assert.True(closing.Loading.gameObject.activeSelf);
        Engine.Run(1);
        Assert.False(closing.gameObject.activeSelf);
        Assert.False(skip.interactable);
        Engine.Run(2);
        Assert.True(skip.interactable);
        Assert.True(skip.GetComponent<Image>().enabled);
    }

    [Fact]
    public void WaitForObject()
    {
        var wait = Obj<WaitforObject>("Wait");
        wait.FadeImage = Obj<EasyTween>("Fade", null, false);
        bool fired = false;
        wait.Final_Trigger.AddListener(() => fired = true);
        Play();
        // The fade is shown from the start. By 2.1 s Final_Trigger has fired, the fade is hidden
        // and the wait object has turned itself off.
        Assert.True(wait.FadeImage.gameObject.activeSelf);
        Engine.Run(2.1f);
        Assert.True(fired);
        Assert.False(wait.FadeImage.gameObject.activeSelf);
        Assert.False(wait.gameObject.activeSelf);
    }
}
