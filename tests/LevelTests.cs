using Invector.CharacterController;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void Win()
    {
        PlayerPrefs.SetInt("Level", 1);
        Load(1);
        var gm = Find<GameManager>("GameManager");
        gm.TotalBoxes = 1;
        gm.BoxesIncrement();
        gm.MissionIncrement();
        Engine.Run(2.1f);
        Assert.True(gm.UI.Winner.activeSelf);
        Assert.True(gm.Character.GetComponent<vThirdPersonController>().LockMovement);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.False(gm.MiniMap.GetComponent<Canvas>().enabled);
        Assert.Equal(1f, Time.timeScale);
        Engine.Run(2);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("LevelProgression Compelte=1", Firebase.Analytics.FirebaseAnalytics.Events);
    }
}
