// The host's part that Unity's scene files play: builds each scene's objects with the game's own
// components and the public fields the scene sets, inactive first, then activates them as a load does.
using System.Collections.Generic;
using System.Linq;
using EVP;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene by hand. Every object starts inactive, so its public fields can be set before
/// any of its components wake. Play then activates the queued objects all together at the end of
/// Build.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The objects Play will activate, in creation order. A parent must exist before it can be
    /// passed to Obj, so parents always come before their children in this list. Play empties the
    /// list after each scene.
    /// </summary>
    static readonly List<GameObject> toActivate = new List<GameObject>();

    /// <summary>A new object, kept inactive until Play so its fields can be set before Awake.</summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // The object is deactivated before any component is added, so AddComponent defers Awake
        // and OnEnable until the object is activated.
        go.SetActive(false);
        if (parent) go.transform.SetParent(parent.transform);
        // Objects made with active false never enter the list. They stay inactive until game code
        // activates them, for example a panel that is opened later.
        if (active) toActivate.Add(go);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    /// <summary>An object with a component of type T, which is returned.</summary>
    public static T Obj<T>(string name, GameObject parent = null, bool active = true) where T : Component => Add<T>(Obj(name, parent, active));

    /// <summary>Activates the new objects, children before parents, so a parent's Awake and OnEnable see
    /// its whole active hierarchy, as in a loaded scene.</summary>
    public static void Play()
    {
        // Walking the list backwards activates children first. For example, MiniMapCore is
        // activated before MiniMapRoot, but it stays inactive in the hierarchy until MiniMapRoot
        // itself turns on.
        for (int i = toActivate.Count - 1; i >= 0; i--) toActivate[i].SetActive(true);
        toActivate.Clear();
    }

    public static void Build(Scene scene, LoadSceneMode mode)
    {
        // Build index 0 gives the menu, and every other index gives the level scene.
        if (scene.buildIndex == 0) MainMenu();
        else Level();
        Play();
    }

    /// <summary>
    /// The EasyTween stub starts with its open flag false. Its first OpenCloseObjectAnimation call
    /// therefore activates the object, including one created active, such as FadePanel, which stays
    /// visible. The second call hides it.
    /// </summary>
    static GameObject Tween(string name, GameObject parent = null, bool active = true)
    {
        var go = Obj(name, parent, active);
        Add<EasyTween>(go);
        return go;
    }

    public static void MainMenu()
    {
        var consent = Obj<ConsentScript>("Consent");
        consent.PrivacyLink = "http://www.studio.example/privacy.html";
        consent.dialog = Obj("ConsentDialog", consent.gameObject, false);

        var menu = Obj<MainMenuController>("Mainmenu");
        Add<AudioSource>(menu.gameObject);
        menu.MMPanel = Obj("MMPanel", menu.gameObject, false);
        menu.MMItems = new[] { "Logo", "Play", "Settings" }.Select(name =>
        {
            // MMItems sit under the inactive MMPanel. They enter the activation list, so they
            // become active themselves, but they only appear once MMPanel is activated.
            var item = Tween(name, menu.MMPanel);
            Add<PlayUIAnim>(item).delay = 0.1f;
            return item;
        }).ToArray();
        foreach (var name in new[] { "More", "Rate", "RemoveAds" }) Obj(name, menu.MMPanel);
        menu.LSPanel = Obj("LSPanel", menu.gameObject, false);
        // This makes twelve buttons, Level1 to Level12, each created with interactable false.
        menu.allLevels = Enumerable.Range(1, 12).Select(i =>
        {
            var button = Obj<Button>("Level" + i, menu.LSPanel);
            button.interactable = false;
            return button.gameObject;
        }).ToArray();
        menu.loading = Obj("Loading", menu.gameObject, false);
        menu.NG_Splash = Obj("NG_Splash", menu.gameObject, false);
        menu.FadePanel = Tween("FadePanel", menu.gameObject);
        menu.SettingsPanel = Tween("SettingsPanel", menu.gameObject, false);
        menu.lowQ = Obj<Button>("LowQ", menu.SettingsPanel);
        menu.highQ = Obj<Button>("HighQ", menu.SettingsPanel);
        Obj("PrivacyPolicy");

        var splash = Obj<loading>("Splash");
        Add<Image>(splash.gameObject);
        splash.Mainmenu = menu.gameObject;
        splash.disclaimer = Obj("Disclaimer", splash.gameObject);
        Obj("Text", splash.disclaimer);
        splash.fadePanel = Tween("SplashFade");
        Add<PlayUIAnim>(splash.fadePanel);

        var rate = Obj<SC_Manager>("SC_Manager");
        rate.RPU_Root = Obj("RateUsRoot", rate.gameObject);
        rate.RPU_Panel = Tween("RateUsPanel", rate.RPU_Root, false);
        rate.RPU_RateButton = Obj<Button>("RateButton", rate.RPU_Panel).gameObject;
        rate.RPU_NotNowButton = Obj<Button>("NotNowButton", rate.RPU_Panel).gameObject;

        var quit = Obj<exit>("exit");
        quit.ExitPanel = Tween("ExitPanel", quit.gameObject, false);

        // The menu scene's UIController is given only RateUsPopUp, which is a root object kept
        // inactive.
        Obj<UIController>("UIController").RateUsPopUp = Obj("RateUsPopUp", null, false);
    }

    public static void Level()
    {
        var gm = Obj<GameManager>("GameManager");
        gm.AllKilledComplete = true;
        gm.MissionsTotal = 1;
        gm.GameOverTotal = 1;
        gm.Character = Obj("Character");
        // The tag is set while the character is still inactive, so it is already in place when any
        // component wakes.
        gm.Character.tag = "Player";
        Add<vThirdPersonController>(gm.Character);
        Add<Animator>(gm.Character);
        gm.ThirdPersonCam = Obj<Camera>("ThirdPersonCam").gameObject;
        // MainCam and its Camera child start inactive, while ThirdPersonCam starts active.
        gm.MainCam = Obj<SmoothFollow>("MainCam", null, false).gameObject;
        Obj<Camera>("Camera", gm.MainCam);
        gm.PlayerUI = Obj("PlayerUI");
        var map = Obj("MiniMapRoot");
        Obj<bl_MiniMap>("MiniMapCore", map);
        gm.MiniMap = Obj<Canvas>("MiniMap", map).gameObject;
        gm.Loading = Obj<EasyTween>("Loading", null, false);

        var ui = Obj<UIController>("UIController");
        ui.Winner = Tween("Winner", null, false);
        ui.Objective = Tween("Objective", null, false);
        ui.GameOver = Tween("GameOver", null, false);
        ui.MiniMap = gm.MiniMap;
        ui.LoadingNextMissionImage = Obj("LoadingNextMission");
        // Invoking ObjectiveComplete_Trigger toggles the Objective tween. The first call activates
        // the hidden Objective panel and a second call hides it. GameOverMenu does the same for
        // GameOver.
        ui.ObjectiveComplete_Trigger.AddListener(ui.Objective.GetComponent<EasyTween>().OpenCloseObjectAnimation);
        ui.GameOverMenu.AddListener(ui.GameOver.GetComponent<EasyTween>().OpenCloseObjectAnimation);

        var levels = Obj<SceneController>("Levels");
        // All twelve level objects are created inactive, and only Level 1 is kept for the mission
        // below. Its children are queued for activation, but they stay inactive in the hierarchy
        // until something activates Level 1.
        var level1 = Enumerable.Range(1, 12).Select(i => Obj("Level " + i, levels.gameObject, false)).ToArray()[0];
        var shocks = Obj<Shocks>("Defibrillator", level1);
        Add<Animation>(shocks.gameObject);
        shocks.Push = Obj<Button>("Push", shocks.gameObject);
        shocks.FillingBar = Obj<Image>("FillingBar", shocks.gameObject);
        shocks.limitbar = Obj<Image>("LimitBar", shocks.gameObject);
        shocks.Patient = Obj<Animator>("Patient", level1).gameObject;
        // Completing the defibrillator mission calls GameManager.MissionIncrement.
        shocks.MissionComplete.AddListener(gm.MissionIncrement);
    }
}
