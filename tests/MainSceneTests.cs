using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainSceneTests : Game
{
    [Fact]
    public void IntroFadesInAndOutThenLoadsTheMainScene()
    {
        Type("wait 1");
        Assert.InRange(Find<Image>("Background").color.a, 0.9f, 1f);
        Type("wait 2.5");
        Assert.True(Find<Image>("Background").color.a < 1);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        ToMain();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MenuButtonsLoadMapsSetTheScreenAndVolumesAndQuit()
    {
        ToMain();
        Assert.Equal("MissonMap2Bt is not interactable", Type("click MissionBt", "click MissonMap2Bt"));
        Type("click FullScreenBt");
        Assert.True(Screen.fullScreen);
        Type("click WindowBt");
        Assert.False(Screen.fullScreen);
        Type("slide BgmSlider 0.2", "slide SfxSlider 0.3");
        Assert.Equal(0.2f, Find<AudioSource>("BGM").volume);
        Assert.All(Find<AudioSource>("SfxPlayer").GetComponentsInChildren<AudioSource>(), s => Assert.Equal(0.3f, s.volume));
        Type("click MissonMap1Bt", "wait 0.1");
        Assert.Equal("MissionMap1", SceneManager.GetActiveScene().name);
        Type("click Main", "wait 0.1");
        Assert.Equal("bye", Type("quit"));
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void MissionTwoOpensOnceMissionOneWasWon()
    {
        ToMain();
        Save._MissionTwo = 1;
        Assert.Equal("clicked MissonMap2Bt", Type("click MissionBt", "click MissonMap2Bt"));
        Type("wait 0.1");
        Assert.Equal("MissionMap2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ProgressIsSavedAndReadBackOnTheNextLaunch()
    {
        ToMain();
        Save._pgold = 50;
        Type("click HealthBt");
        Program.Start();
        ToMain();
        Assert.Equal(45, Save._pgold);
        Assert.Equal(1, Save._shopHealthNum);
    }
}
