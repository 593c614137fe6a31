/*
 * Checks the game's rules one at a time: NPC talk and the quest flow it drives, per-character stat
 * changes, save wiping on a version change, object pooling, exp and level-ups, enemy scaling and
 * the single boss, sound-effect channels, and moving enemies that stray too far from the player.
 * Most tests start a run and then either call managers directly or script input with Type, reading
 * the results through Find and Run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Game
{
    [Fact]
    public void StandingAtAnNpcAndPressingJumpTalksAndMovesTheQuestOn()
    {
        StartRun();
        Run.nextExp = new[] { 100000 };
        Run.health = 100000;
        // Walking up-right for 1.2 seconds reaches an NPC; the short wait after stopping lets the
        // player settle before jump is pressed as the talk key.
        Type("move 1 1", "wait 1.2", "move 0 0", "wait 0.1", "jump");
        Assert.True(Find<Transform>("TalkPanel").gameObject.activeSelf);
        Assert.Equal("평안하신지요", Find<UnityEngine.UI.Text>("TalkText").text);
        // Full alpha means the speaker's portrait is shown.
        Assert.Equal(1, Find<UnityEngine.UI.Image>("Portrait").color.a);
        // Two more presses move past the following line to the quest request.
        Type("jump", "jump");
        Assert.Equal("이곳에 있는 불량배들좀 회개을 부탁드립니다", Find<UnityEngine.UI.Text>("TalkText").text);
        Type("jump");
        Assert.False(Find<Transform>("TalkPanel").gameObject.activeSelf);
        // Closing the talk moves questActionIndex to 1 and hides QuestObject.
        Assert.Equal(1, Find<QuestManager>("QuestManager").questActionIndex);
        Assert.False(Find<Transform>("QuestObject").gameObject.activeSelf);
    }

    [Fact]
    public void TalkFallsBackToTheQuestsFirstLinesAndEndsWithNull()
    {
        StartRun();
        TalkManager talk = Find<TalkManager>("TalkManager");
        // Each entry comes back as text, a colon and a number, and an index past an entry's last
        // line gives null.
        Assert.Equal("감사합니다:0", talk.GetTalk(1011, 0));
        Assert.Equal("평안하신지요:0", talk.GetTalk(1013, 0));
        Assert.Equal("안녕하세요:0", talk.GetTalk(1030, 0));
        Assert.Null(talk.GetTalk(1011, 1));
        Run.nextExp = new[] { 100000 };
        Run.health = 100000;
        // Six presses at the NPC run the whole talk and move questActionIndex to 2.
        Type("move 1 1", "wait 1.2", "move 0 0", "wait 0.1", "jump", "jump", "jump", "jump", "jump", "jump");
        Assert.Equal(2, Find<QuestManager>("QuestManager").questActionIndex);
        // Walking left for 1.7 seconds reaches an object whose single line closes on the next
        // press without moving the quest on.
        Type("move -1 0", "wait 1.7", "move 0 0", "jump");
        Assert.Equal("평범한 물뿌리개이다", Find<UnityEngine.UI.Text>("TalkText").text);
        Type("jump");
        Assert.False(Find<Transform>("TalkPanel").gameObject.activeSelf);
        Assert.Equal(2, Find<QuestManager>("QuestManager").questActionIndex);
    }

    [Fact]
    public void QuestsAdvanceOnlyOnTheExpectedIdAndToggleTheirObject()
    {
        StartRun();
        QuestManager quests = Find<QuestManager>("QuestManager");
        GameObject questObject = quests.questObject[0];
        // CheckQuest returns the current quest name; 5000 is not the expected id at this point, so
        // the index stays 0.
        Assert.Equal("마을 청소", quests.CheckQuest(5000));
        Assert.Equal(0, quests.questActionIndex);
        // Each call with the expected id moves one step; the second step shows the quest object.
        quests.CheckQuest(1000);
        Assert.False(questObject.activeSelf);
        quests.CheckQuest(1000);
        Assert.True(questObject.activeSelf);
        // The third step finishes the first quest and moves questId to 20.
        Assert.Equal("분실물찾기", quests.CheckQuest(1000));
        Assert.Equal(20, quests.questId);
        quests.CheckQuest(1000);
        Assert.Equal(21, quests.GetQuestTalkIndex(1000));
        // In quest 20 the expected id is now 5000, and the step hides the object again.
        quests.CheckQuest(5000);
        Assert.False(questObject.activeSelf);
    }

    [Fact]
    public void CharactersChangeTheStatsTheyName()
    {
        StartRun();
        // Each playerId changes only some stats; the others must stay at their neutral 1 or 0.
        Run.playerId = 7;
        Assert.Equal((1.2f, 1.2f, 1f, 0), (Character.Size, Character.health, Character.Speed, Character.Count));
        Run.playerId = 1;
        Assert.Equal((1.2f, 1, 1f), (Character.WeaponSpeed, Character.Count, Character.Damage));
        Run.playerId = 11;
        Assert.Equal((10f, 1f, 1f), (Character.Critical, Character.WeaponRate, Character.Size));
        Run.playerId = 9;
        Assert.Equal((1.15f, 0f), (Character.Damage, Character.Critical));
    }

    [Fact]
    public void AnOlderSavedVersionWipesTheSaveAndTheSettings()
    {
        ToMain();
        // Saved gold and an unlock flag survive a restart while the stored version matches.
        Save._pgold = 99;
        LoadManager.instance.SaveData();
        PlayerPrefs.SetInt("UnlockAru", 1);
        Program.Start();
        ToMain();
        Assert.Equal(99, Save._pgold);
        // An older version makes the next start delete the save file, clear the settings and write
        // the current version back.
        PlayerPrefs.SetFloat("version", 0.001f);
        Program.Start();
        ToMain();
        Assert.Equal(0, Save._pgold);
        Assert.False(File.Exists(LoadManager.instance.path + LoadManager.instance.fileName));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockAru"));
        Assert.Equal(0.01f, PlayerPrefs.GetFloat("version"));
    }

    [Fact]
    public void PoolsReuseAnInactiveObjectAndGrowWhenAllAreBusy()
    {
        StartRun();
        // With both objects busy the second Get returns a new one, so the pool grows; once the
        // first is deactivated it is handed back active.
        GameObject first = Run.pool.Get(1);
        GameObject second = Run.pool.Get(1);
        Assert.NotSame(first, second);
        first.SetActive(false);
        Assert.Same(first, Run.pool.Get(1));
        Assert.True(first.activeSelf);
    }

    [Fact]
    public void ExpLevelsUpAtTheThresholdAndKillsCountOnlyWhileLive()
    {
        StartRun();
        // Thresholds 2 then 3: exp 1 plus the kill reaches 2, so the level becomes 1 and exp
        // resets to 0.
        Run.nextExp = new[] { 2, 3 };
        Run.GetExp(1);
        Assert.Equal((0, 1), (Run.level, Run.exp));
        Run.KillExp();
        Assert.Equal((1, 0), (Run.level, Run.exp));
        // The level-up pauses the run, and a kill while not live adds nothing.
        Assert.False(Run.isLive);
        Run.KillExp();
        Assert.Equal(0, Run.exp);
        // Clicking the first active item closes the level-up screen.
        Type("click " + Engine.All.First(go => go.activeInHierarchy && go.GetComponent<Item>() != null).name);
        // Each GetExp(3) meets the last threshold, which keeps applying past the end of the array,
        // and resume reopens play between them so both count.
        Run.GetExp(3);
        Run.resume();
        Run.GetExp(3);
        Assert.Equal(3, Run.level);
    }

    [Fact]
    public void EnemiesGetTougherWithTimeAndTheBossComesOnce()
    {
        StartRun();
        Run.nextExp = new[] { 100000 };
        Run.health = 100000;
        // At gameTime 201 spawns carry 40 max health and 120 exp and the boss appears; two more
        // seconds must not bring a second one.
        Run.gameTime = 201;
        Type("wait 1.1");
        Enemy[] enemies = Engine.All.Select(go => go.GetComponent<Enemy>()).Where(e => e != null && e.isLive).ToArray();
        Assert.Contains(enemies, e => e.maxHealth == 40 && e.exp == 120);
        Assert.Single(enemies, e => e is BossIori);
        Type("wait 2");
        Assert.Single(Engine.All, go => go.GetComponent<BossIori>() != null);
    }

    [Fact]
    public void EffectsPlayOnAFreeChannelAndWaitWhenAllAreBusy()
    {
        ToMain();
        AudioSource[] channels = Find<AudioSource>("SfxPlayer").GetComponentsInChildren<AudioSource>();
        // One effect per channel fills them all; freeing channel 3 lets the next effect land
        // there, and with all busy again a further effect plays on no channel.
        for (int i = 0; i < channels.Length; i++) AudioManager.instance.PlaySfx(AudioManager.Sfx.Hit);
        Assert.All(channels, c => Assert.True(c.isPlaying));
        channels[3].Stop();
        AudioManager.instance.PlaySfx(AudioManager.Sfx.win);
        Assert.Equal("win", channels[3].clip.name);
        AudioManager.instance.PlaySfx(AudioManager.Sfx.Lose);
        Assert.DoesNotContain(channels, c => c.clip.name == "Lose");
    }

    [Fact]
    public void EnemiesLeavingTheAreaAreMovedToTheOtherSideOfThePlayer()
    {
        StartRun();
        Run.nextExp = new[] { 100000 };
        Enemy enemy = Run.enemyPool.Get(0).GetComponent<Enemy>();
        // An enemy 14 units right, moved 3 more, leaves the area and is moved 45 to 54 units to
        // the player's left.
        enemy.transform.position = Run.player.transform.position + new Vector3(14, 0, 0);
        Type("wait 0.04");
        enemy.transform.position += new Vector3(3, 0, 0);
        Type("wait 0.04");
        Assert.InRange(enemy.transform.position.x - Run.player.transform.position.x, -54, -45);
    }
}
