/*
 * Checks the main-menu scene: the consent dialog, the splash and panels, level unlocking and its
 * cap of twelve, starting a level, settings and sound, exit handling, the exit and rate-us
 * managers that persist across loads, and the standalone menu animation and loading scripts. Menu
 * loads scene 0 and runs 5.2 s so the splash has given way to the main menu, then returns the
 * static MainMenuController.MMC. Unlocked counts interactable level buttons, which is how unlock
 * progress shows in the UI. Log captures console output, which carries opened URLs and other
 * messages.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class MenuTests : GameTest
{
    /// <summary>Scene 0 after its splash, with the main menu shown.</summary>
    static MainMenuController Menu()
    {
        Load(0);
        Engine.Run(5.2f);
        return MainMenuController.MMC;
    }

    static int Unlocked(MainMenuController menu) => menu.allLevels.Count(level => level.GetComponent<Button>().interactable);

    [Fact]
    public void Consent()
    {
        // Coming from another scene, the dialog stays hidden and consent is granted. showConsent
        // is stored as 1, the flag is cleared and a Yes event is logged.
        PlayerPrefs.SetInt("Coming_From_OtherScene", 1);
        Load(0);
        var consent = Object.FindObjectsOfType(typeof(ConsentScript)).Cast<ConsentScript>().Single();
        Assert.False(consent.dialog.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(ConsentScript.getuserconsent());
        Assert.Equal(1, PlayerPrefs.GetInt("showConsent"));
        Assert.Equal(0, PlayerPrefs.GetInt("Coming_From_OtherScene"));
        Assert.Contains("UserConsent YesClicked=ConsentScript", Firebase.Analytics.FirebaseAnalytics.Events);

        // No withdraws consent and initializes ads with False. Yes followed by Decline also ends
        // without consent.
        consent.No();
        Assert.False(ConsentScript.getuserconsent());
        Assert.Equal("initialize False", ConsoliAds.Instance.LastEvent);
        consent.Yes();
        consent.Decline();
        Assert.False(ConsentScript.getuserconsent());
        consent.ShowConsentDialog();
        Assert.True(consent.dialog.activeSelf);
        Assert.Contains("OpenURL " + consent.PrivacyLink, Log(consent.openPrivacyPolicy));
        // Reloading the scene keeps the declined state.
        Load(0);
        Assert.False(ConsentScript.getuserconsent());
    }

    [Fact]
    public void SplashToMenu()
    {
        Load(0);
        var splash = GameObject.Find("Splash").GetComponent<loading>();
        // At 4 s the main panel is still off; by 5.2 s it is showing, and the splash and its
        // disclaimer are gone.
        Engine.Run(4);
        Assert.False(MainMenuController.MMC.MMPanel.activeSelf);
        Engine.Run(1.2f);
        var menu = MainMenuController.MMC;
        Assert.True(menu.MMPanel.activeInHierarchy);
        Assert.False(splash.disclaimer.activeSelf);
        Assert.False(splash.gameObject.activeSelf);
        // A fresh install has one level button enabled.
        Assert.Equal(1, Unlocked(menu));
        foreach (var hidden in new[] { "More", "Rate", "RemoveAds", "FadePanel", "PrivacyPolicy", "Logo" })
            Assert.Null(GameObject.Find(hidden));
        Assert.Contains(menu.MMItems, item => item.activeSelf);

        // A later load of the menu skips the 4 s splash.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Engine.Run(2.2f);
        Assert.True(MainMenuController.MMC.MMPanel.activeInHierarchy);
    }

    [Fact]
    public void DirectLevelSelect()
    {
        // DirectLS opens level select instead of the main panel and is cleared on use, so it
        // applies to one load only.
        MainMenuController.DirectLS = true;
        Load(0);
        Assert.True(MainMenuController.MMC.LSPanel.activeSelf);
        Assert.False(MainMenuController.MMC.MMPanel.activeSelf);
        Assert.False(MainMenuController.DirectLS);
    }

    [Fact]
    public void MenuToLevelSelect()
    {
        var menu = Menu();
        string log = Log(() =>
        {
            // The play button shows loading by 1.1 s and the level-select panel by 5.1 s. The log
            // must not contain a start failure and must contain the menu's own message as spelled.
            menu.PlayButton();
            Engine.Run(1.1f);
            Assert.True(menu.loading.activeSelf);
            Engine.Run(4);
        });
        Assert.DoesNotContain("couldn't be started", log);
        Assert.Contains("Main MEnu", log);
        Assert.True(menu.LSPanel.activeSelf);
        Assert.False(menu.loading.activeSelf);
        Assert.False(menu.MMPanel.activeSelf);

        // BackToMM swaps the panels back within 1.1 s.
        menu.BackToMM();
        Engine.Run(1.1f);
        Assert.True(menu.MMPanel.activeSelf);
        Assert.False(menu.LSPanel.activeSelf);
    }

    [Fact]
    public void LevelProgress()
    {
        PlayerPrefs.SetInt("LevelsUnlocked", 3);
        var menu = Menu();
        Assert.Equal(3, Unlocked(menu));
        // RewardComplete unlocks one more level: 3 becomes 4, both stored and shown on the
        // buttons.
        menu.RewardComplete();
        Assert.Equal(4, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal(4, Unlocked(menu));

        // An ad with the default result unlocks a fifth level; a skipped ad leaves the count at 5.
        menu.ShowAd();
        Assert.Equal(5, Unlocked(menu));
        Advertisement.Result = ShowResult.Skipped;
        menu.ShowAd();
        Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));

        // UnlockedAllLevels sets the count to 12, the number of level buttons.
        menu.UnlockedAllLevels();
        Assert.Equal(12, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal(12, Unlocked(menu));
    }

    [Fact]
    public void LevelButtonsStopAtTwelve()
    {
        // A stored 20 shows as 12 buttons and a LevelsUnlocked of 12, and RewardComplete leaves
        // the stored 20 unchanged.
        PlayerPrefs.SetInt("LevelsUnlocked", 20);
        var menu = Menu();
        Assert.Equal(12, Unlocked(menu));
        Assert.Equal(12, menu.LevelsUnlocked);
        menu.RewardComplete();
        Assert.Equal(20, PlayerPrefs.GetInt("LevelsUnlocked"));
    }

    [Fact]
    public void StartLevel()
    {
        var menu = Menu();
        // LoadLevel(3) is still in scene 0 at 2.9 s; by 3.1 s Level is 3 and scene 1 with its
        // GameManager is loaded.
        menu.LoadLevel(3);
        Engine.Run(2.9f);
        Assert.Equal(0, Application.loadedLevel);
        Engine.Run(0.2f);
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("GameManager"));
    }

    [Fact]
    public void SettingsAndSound()
    {
        var menu = Menu();
        menu.Settings();
        Assert.True(menu.SettingsPanel.activeSelf);
        // LowQ stores Graphics 0, where the -1 default tells a stored 0 from an absent key. It
        // disables the low button and enables the high one; HighQ does the reverse.
        menu.LowQ();
        Assert.Equal(0, PlayerPrefs.GetInt("Graphics", -1));
        Assert.False(menu.lowQ.interactable);
        Assert.True(menu.highQ.interactable);
        menu.HighQ();
        Assert.Equal(1, PlayerPrefs.GetInt("Graphics"));
        Assert.True(menu.lowQ.interactable);
        Assert.False(menu.highQ.interactable);
        // A second Settings call closes the panel. Rate sets AudioListener.volume to 0 and More
        // sets it back to 1.
        menu.Settings();
        Assert.False(menu.SettingsPanel.activeSelf);
        menu.Rate();
        Assert.Equal(0f, AudioListener.volume);
        menu.More();
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void Exit()
    {
        var menu = Menu();
        var quit = Find<exit>("exit");
        // Exit opens the exit panel, stops time and requests interstitial 6. Escape while the
        // panel is open does not quit.
        quit.Exit();
        Engine.Frame();
        Assert.True(quit.ExitPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("ShowInterstitial 6", ConsoliAds.Instance.LastEvent);
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.False(Engine.QuitRequested);

        // Once the panel is closed and time restored, Escape requests quit.
        quit.exitclose();
        Assert.False(quit.ExitPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Engine.QuitRequested);

        // The quit flag is cleared between calls so each quit path is checked on its own.
        Engine.QuitRequested = false;
        menu.ExitFromMain();
        Assert.True(Engine.QuitRequested);
        Engine.QuitRequested = false;
        quit.Quit();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void OneExitAndOneRateManagerAcrossLoads()
    {
        Load(0);
        var quit = Find<exit>("exit");
        var rate = SC_Manager.SC_Instance;
        // A second load of the menu keeps the same single exit and SC_Manager instances, and
        // SC_Instance still points to the first.
        Load(0);
        Assert.Same(quit, Object.FindObjectsOfType(typeof(exit)).Single());
        Assert.Same(rate, Object.FindObjectsOfType(typeof(SC_Manager)).Single());
        Assert.Same(rate, SC_Manager.SC_Instance);
    }

    [Fact]
    public void RateUs()
    {
        Menu();
        var rate = SC_Manager.SC_Instance;
        // With LevelsUnlocked at 2, the first panel event shows the rate panel.
        PlayerPrefs.SetInt("LevelsUnlocked", 2);
        rate.RateUsPanelEvent();
        Assert.True(rate.RPU_Panel.activeInHierarchy);
        // Not Now disables the rate button; after 1.1 s the root is hidden and the button is
        // enabled again.
        rate.RPU_NotNow();
        Assert.False(rate.RPU_RateButton.GetComponent<Button>().interactable);
        Engine.Run(1.1f);
        Assert.False(rate.RPU_Root.activeSelf);
        Assert.True(rate.RPU_RateButton.GetComponent<Button>().interactable);

        rate.RateUsPanelEvent();
        // Rating opens a URL and stores isShowRateUs as false, after which panel events no longer
        // show the panel.
        string log = Log(() => { rate.RPU_RateUS(); Engine.Run(1.1f); });
        Assert.Contains("OpenURL", log);
        Assert.False(PlayerPrefsX.GetBool("isShowRateUs", true));
        rate.RateUsPanelEvent();
        Assert.False(rate.RPU_Root.activeSelf);
    }

    [Fact]
    public void RatePromptEveryFourthLevelSelect()
    {
        Menu();
        var rate = SC_Manager.SC_Instance;
        // On a fresh menu, the first three events show nothing. The fourth shows the panel and
        // resets PlayedLevelsCount to 0.
        for (int i = 0; i < 3; i++) rate.RateUsPanelEvent();
        Assert.False(rate.RPU_Root.activeSelf);
        rate.RateUsPanelEvent();
        Assert.True(rate.RPU_Root.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayedLevelsCount"));
    }

    [Fact]
    public void RatePopUpAfterOddLevel()
    {
        PlayerPrefs.SetInt("Level", 3);
        Load(1);
        // After level 3 is played and Continue is clicked, the rate pop-up shows. RateUs opens a
        // URL, stores RateUs 1 and hides the pop-up.
        HostInput.Click(Find<UIController>("UIController").Continue);
        Engine.Frame();
        var ui = Find<UIController>("UIController");
        Assert.True(ui.RateUsPopUp.activeSelf);
        Assert.Contains("OpenURL", Log(ui.RateUs));
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.False(ui.RateUsPopUp.activeSelf);

        // With level 4, BackFromGame set and RateUs cleared, a frame later the pop-up stays
        // hidden.
        PlayerPrefs.SetInt("Level", 4);
        UIController.BackFromGame = true;
        ui.RateUsPopUp.SetActive(false);
        PlayerPrefs.SetInt("RateUs", 0);
        Engine.Frame();
        Assert.False(ui.RateUsPopUp.activeSelf);
    }

    [Fact]
    public void PrivacyPolicy()
    {
        var button = Obj<PolicyBtnScript>("PolicyButton");
        Play();
        Assert.Contains("OpenURL http", Log(button.BtnClicked));
    }

    [Fact]
    public void AnimatedMenu()
    {
        // Two unlocked levels should leave the first two of the three level buttons enabled at the
        // end.
        PlayerPrefs.SetInt("LevelsUnlocked", 2);
        var menu = Obj<MainMenuAnimate>("MainMenu");
        menu.MainMenuBtn = new[] { Obj<EasyTween>("Play", menu.gameObject, false).gameObject, Obj<EasyTween>("Quit", menu.gameObject, false).gameObject };
        foreach (var button in menu.MainMenuBtn) Add<Button>(button);
        var load = Obj<Load>("Loading", null, false);
        load.Loading = load.gameObject;
        load.mainmenu = menu.gameObject;
        var select = Obj<LevelSelectionAnimate>("LevelSelection", null, false);
        Add<EasyTween>(select.gameObject);
        load.LevelSelection = select.gameObject;
        select.LevelCompletion = new[] { 1, 2, 3 }.Select(i => Obj<Button>("Level" + i, select.gameObject)).Select(b => { b.interactable = false; return b.gameObject; }).ToArray();
        menu.Loading = load.gameObject;
        Play();
        Engine.Frame();
        Assert.All(menu.MainMenuBtn, button => Assert.True(button.activeSelf));

        // PlayGame disables the menu buttons; by 4.1 s Loading is shown and the buttons are
        // enabled again.
        menu.PlayGame();
        Assert.All(menu.MainMenuBtn, button => Assert.False(button.GetComponent<Button>().interactable));
        Engine.Run(4.1f);
        Assert.True(load.gameObject.activeSelf);
        Assert.All(menu.MainMenuBtn, button => Assert.True(button.GetComponent<Button>().interactable));
        // By 10.1 s level selection is shown and the menu is off; by 11.2 s Loading is hidden.
        Engine.Run(6);
        Assert.True(select.gameObject.activeSelf);
        Assert.False(menu.gameObject.activeSelf);
        Engine.Run(1.1f);
        Assert.False(load.gameObject.activeSelf);
        Assert.Equal(new[] { true, true, false }, select.LevelCompletion.Select(b => b.GetComponent<Button>().interactable));

        // After PlayerPrefs.DeleteAll, a new selection enables Level1 within 0.05 s.
        PlayerPrefs.DeleteAll();
        var fresh = Obj<LevelSelectionAnimate>("FreshInstall");
        var first = Obj<Button>("Level1", fresh.gameObject);
        first.interactable = false;
        fresh.LevelCompletion = new[] { first.gameObject };
        Play();
        Engine.Run(0.05f);
        Assert.True(first.interactable);
    }

    [Theory]
    [InlineData(5, 1)]
    [InlineData(4, 2)]
    public void LoadPicksTheLevelScene(int level, int scene)
    {
        // Load picks the scene index from the stored Level: 5 loads scene 1 and 4 loads scene 2,
        // both by 6.1 s.
        PlayerPrefs.SetInt("Level", level);
        var load = Obj<Load>("Loading");
        Play();
        Engine.Run(6.1f);
        Assert.Equal(scene, Application.loadedLevel);
    }
}
