using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TypedCommandsLeadFromTheStartWindowIntoTheChosenMission()
    {
        TestHost.Start();
        Assert.Equal("UI", TestHost.Scene);
        Assert.True(TestHost.IsShown("StartWindow"));

        Assert.Contains("MainWindow", TestHost.Run("call GameController.StartGame"));
        TestHost.Run("call GameController.ShowStage 0");
        TestHost.Run("call GameController.Next");
        Assert.Contains("MissionStage", TestHost.Run("call GameController.Next"));
        Assert.Contains("= True", TestHost.Run("call StageMissionController.Choose 1"));
        Assert.Equal(120f, PlayerInfo.Get(PlayerInfo.Param.CurrentFuel));

        TestHost.Run("call GameController.Next");
        Assert.Equal(110f, PlayerInfo.Get(PlayerInfo.Param.CurrentFuel));
        Assert.Equal("UI", TestHost.Scene);

        string screen = string.Empty;
        for (int i = 0; i < 8 && TestHost.Scene != "Mission2"; i++)
        {
            if (TestHost.Scene == "UI")
                TestHost.Run("drag MissionComic2 -300 0");
            screen = TestHost.Run("wait 1");
        }
        Assert.Equal("Mission2", TestHost.Scene);
        Assert.Contains("== scene Mission2 ==", screen);
        Assert.Contains("MissionText: " + Localizator.s("mission_descr2").ToUpper(), screen);
        Assert.Equal(1, PlayerPrefs.GetInt("ComicMissionShowed1"));
    }
}
