/*
 * Drives the intro, the main menu and the shop through typed commands, and checks the fade, scene
 * loads, screen and volume settings, mission unlocking, saved progress, upgrades and character
 * unlocks. Each test derives from Game, whose Type sends commands such as click, wait, slide and
 * quit and returns a reply that some tests compare, for example "X is not interactable". ToMain
 * brings the game to build index 1. Save fields are written directly to stage gold and levels
 * before a click. Program.Start followed by ToMain shows what a fresh launch reads back.
 */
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
        // One second in, the background is almost opaque; by 3.5 seconds its alpha has dropped
        // below 1 while the scene is still Intro.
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
        // While Save._MissionTwo is unset, the second map's button refuses the click, and the
        // reply says so.
        Assert.Equal("MissonMap2Bt is not interactable", Type("click MissionBt", "click MissonMap2Bt"));
        Type("click FullScreenBt");
        Assert.True(Screen.fullScreen);
        Type("click WindowBt");
        Assert.False(Screen.fullScreen);
        Type("slide BgmSlider 0.2", "slide SfxSlider 0.3");
        // The music slider sets the one BGM source exactly, while the effects slider reaches every
        // AudioSource under SfxPlayer.
        Assert.Equal(0.2f, Find<AudioSource>("BGM").volume);
        Assert.All(Find<AudioSource>("SfxPlayer").GetComponentsInChildren<AudioSource>(), s => Assert.Equal(0.3f, s.volume));
        Type("click MissonMap1Bt", "wait 0.1");
        Assert.Equal("MissionMap1", SceneManager.GetActiveScene().name);
        // After returning to the menu, quit replies "bye" and sets Engine.quitRequested, the flag
        // that Application.Quit raises.
        Type("click Main", "wait 0.1");
        Assert.Equal("bye", Type("quit"));
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void MissionTwoOpensOnceMissionOneWasWon()
    {
        ToMain();
        // Writing 1 here is enough to make the button clickable, the same value a win on mission
        // one leaves in the save.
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
        // The first health level costs 5, so 50 becomes 45 with the level at 1, and both values
        // return after the relaunch below.
        Type("click HealthBt");
        Program.Start();
        ToMain();
        Assert.Equal(45, Save._pgold);
        Assert.Equal(1, Save._shopHealthNum);
    }
}

public class ShopTests : Game
{
    [Fact]
    public void StatUpgradesCostGoldRiseAndStopAtLevelTwenty()
    {
        ToMain();
        Save._pgold = 5;
        // With exactly 5 gold the first level is bought, leaving 0; the label shows the next cost
        // as 6 and max health is 5.
        Type("click HealthBt", "wait 0.1");
        Assert.Equal(0, Save._pgold);
        Assert.Equal("6", Find<Text>("HealthCost").text);
        Assert.Equal("1", Find<Text>("HealthLevel").text);
        Assert.Equal(5, Save._pmaxHealth);
        // The purchase reaches the save file at once, found at LoadManager's path joined to its
        // file name.
        Assert.Contains("\"_shopHealthNum\":1", File.ReadAllText(LoadManager.instance.path + LoadManager.instance.fileName));
        // With no gold left, the rate button opens the StateCancel panel instead of buying.
        Type("click RateBt");
        Assert.True(Find<Transform>("StateCancel").gameObject.activeSelf);
        Save._pgold = 1000;
        // At level 19 one more purchase reaches 20; after that the button refuses clicks, and the
        // label shows 995, so this purchase took 5.
        Save._shopSpeedNum = 19;
        Type("wait 0.1", "click SpeedBt", "wait 0.1");
        Assert.Equal("SpeedBt is not interactable", Type("click SpeedBt"));
        Assert.Equal("995", Find<Text>("Gold").text);
    }

    [Fact]
    public void CharactersUnlockOnceWithANotice()
    {
        ToMain();
        Save._pgold = 130;
        // Kayoko costs 20 (130 to 110), and only her notice appears inside the Notice panel.
        Type("click KayokoBt", "wait 0.1");
        Assert.Equal(110, Save._pgold);
        Assert.Equal("KayokoBt is not interactable", Type("click KayokoBt"));
        Assert.True(Find<Transform>("Notice").gameObject.activeSelf);
        Assert.True(Find<Transform>("NoticeKayoko").gameObject.activeSelf);
        Assert.False(Find<Transform>("NoticeAru").gameObject.activeSelf);
        // With 110 gold left, Aris is not affordable, so CharacterCancel opens.
        Type("click ArisBt", "wait 0.1");
        Assert.True(Find<Transform>("CharacterCancel").gameObject.activeSelf);
        // The notice hides itself within five seconds, and after a relaunch it stays hidden while
        // the unlock persists.
        Type("wait 5");
        Assert.False(Find<Transform>("Notice").gameObject.activeSelf);
        Program.Start();
        ToMain();
        Assert.False(Find<Transform>("Notice").gameObject.activeSelf);
        Assert.True(Find<Transform>("UnlockKayoko").gameObject.activeSelf);
        Assert.False(Find<Transform>("LockKayoko").gameObject.activeSelf);
        Assert.Equal("KayokoBt is not interactable", Type("click KayokoBt"));
    }

    [Fact]
    public void MarieAlternatesHerPicturesAndChangesPastOneHundredClicks()
    {
        ToMain();
        SpriteRenderer marie = Find<SpriteRenderer>("Marie");
        // Clicks alternate between blank4 and blank2, and 1.1 seconds without a click returns the
        // picture to blank0.
        Type("click Marie");
        Assert.Equal("blank4", marie.sprite.name);
        Type("click Marie");
        Assert.Equal("blank2", marie.sprite.name);
        Type("wait 1.1");
        Assert.Equal("blank0", marie.sprite.name);
        // These clicks bring the total to 101, after which blank3 shows and is still showing after
        // a later idle spell and another click.
        for (int i = 0; i < 99; i++) Type("click Marie");
        Assert.Equal("blank3", marie.sprite.name);
        Type("wait 1.1", "click Marie", "wait 1.1");
        Assert.Equal("blank3", marie.sprite.name);
    }
}
