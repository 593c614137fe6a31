/*
 * Plays runs on the first two maps and checks character choice with shop bonuses, movement with
 * the ground following, enemies, every weapon card, gems and level-up cards, losing with retry,
 * winning, and mission pay. StartRun, from Game, begins a run, and StartRun(2) begins one on
 * mission two. Many tests set Run.nextExp to a single huge threshold so that no level-up can set
 * the time scale to 0 and stall the waits. Run and Save fields are written directly to stage
 * health, time and gold. Active lists the visible cards under LevelUp.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MissionTests : Game
{
    /// <summary>
    /// Matches on the parent's name alone, so children of any object with that name are counted.
    /// </summary>
    static GameObject[] Active(string parent) =>
        Engine.All.Where(go => go.activeInHierarchy && go.transform.parent?.name == parent).ToArray();

    [Fact]
    public void ARunStartsAsTheChosenCharacterWithTheShopBonuses()
    {
        ToMain();
        Save._pspeed = 0.5f;
        Save._pmaxHealth = 20;
        // Next, Before, Next leaves the second character page showing, so Start0 is inactive and
        // Start1 starts the run.
        Type("click MissionBt", "click MissonMap1Bt", "wait 0.1", "click Next", "click Before", "click Next");
        Assert.Equal("no active object Start0", Type("click Start0"));
        Type("click Start1", "wait 1");
        Player player = Find<Player>("Player");
        // The bonuses set above, 0.5 speed and 20 max health, give speed 3.5 and max health 120;
        // the run starts at full health.
        Assert.Equal(3.5f, player.speed);
        Assert.Equal(120, Run.MaxHealth);
        Assert.Equal(Run.MaxHealth, Run.health);
        Assert.Equal(1, player.count);
        Assert.NotNull(player.GetComponentInChildren<Weapon_BaseGun>());
        // The run clock reads about one second after one second of waiting, so it starts when the
        // character is chosen.
        Assert.InRange(Run.gameTime, 0.9f, 1.1f);
        Assert.False(Find<Transform>("CharacterSelect").gameObject.activeSelf);
    }

    [Fact]
    public void ThePlayerMovesAndTheGroundFollows()
    {
        StartRun();
        Type("move 1 0", "wait 1");
        Transform player = Find<Player>("Player").transform;
        // One second of moving right leaves x between 3.3 and 3.5, and a step to the left flips
        // the sprite.
        Assert.InRange(player.position.x, 3.3f, 3.5f);
        Type("move -1 0", "wait 0.1");
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        Type("move 1 0", "wait 5.5");
        // After more than six seconds to the right, the two ground tiles sit at 15 and 45, 30
        // apart.
        Assert.Equal(45, Find<Transform>("Ground0").position.x);
        Assert.Equal(15, Find<Transform>("Ground1").position.x);
    }

    [Fact]
    public void EnemiesSpawnChaseHurtDieAndDrop()
    {
        StartRun();
        Run.nextExp = new[] { 100000 };
        Type("wait 30");
        Assert.True(Run.kill > 0);
        Assert.True(Run.health < Run.MaxHealth);
        Assert.Contains(Engine.All, go => go.name == "DamageText(Clone)");
        Assert.Contains(Engine.All, go => go.name == "ExpGem(Clone)" && go.activeSelf);
        Enemy[] enemies = Engine.All.Select(go => go.GetComponent<Enemy>()).Where(e => e != null).ToArray();
        // This holds only if some killed enemies' objects were reused for new spawns; without
        // reuse, every kill would keep its own object and the count would reach kills plus live
        // enemies.
        Assert.True(enemies.Length < Run.kill + enemies.Count(e => e.isLive && e.gameObject.activeSelf), "a dead enemy went back to the pool");

        // A second stun while the first runs still gives the speed back.
        Enemy stunned = enemies.First(e => e.isLive && e.gameObject.activeSelf);
        // The huge health keeps this enemy alive through both stuns, so its speed can be compared
        // once both have run out.
        stunned.health = 100000;
        float speed = stunned.speed;
        stunned.CC();
        Type("wait 1");
        stunned.CC();
        Type("wait 2");
        Assert.Equal(speed, stunned.speed);
    }

    [Fact]
    public void EveryWeaponCardCreatesItsWeaponWhichFiresAndLevelsUp()
    {
        string[] cards = { "Shield", "Aru", "Mutsuki", "Kayoko", "Haruka", "Shiroko", "Hoshino", "Nonomi", "Serica", "Aris", "UZ", "Momoi", "Midori" };
        // The thirteen cards are split into groups of seven and six, each played in a fresh
        // launch.
        foreach (string[] group in new[] { cards.Take(7).ToArray(), cards.Skip(7).ToArray() })
        {
            Program.Start();
            StartRun();
            // No level-up while watching: a maxed card at items[4] can't be shown again.
            Run.nextExp = new[] { 100000 };
            foreach (string card in group)
            {
                // Seven clicks take a card to its top level, and the eighth click is refused.
                for (int level = 0; level < 7; level++) Type("click " + card + "Card");
                Assert.Equal(card + "Card is not interactable", Type("click " + card + "Card"));
            }
            Type("wait 20");
            Weapon[] weapons = Find<Player>("Player").GetComponentsInChildren<Weapon>();
            // The player holds its first weapon plus one per card, and every card weapon after the
            // first has reached maxLevel.
            Assert.Equal(group.Length + 1, weapons.Length);
            Assert.All(weapons.Skip(1), w => Assert.Equal(w.maxLevel, w.level));
            // Every weapon has fired in 20 seconds: a clone of its bullet or skill prefab exists
            // somewhere in the world.
            Assert.All(weapons, w => Assert.Contains(Engine.All, go => go.name == Run.pool.prefabs[w.prefabId].name + "(Clone)"
                || go.name == Run.pool.prefabs[w.skillPrefabId].name + "(Clone)"));
            Assert.True(Run.kill > 5);
        }
        // The second group's Aris at top level produced both its charged beam and its max-level
        // object.
        Assert.Contains(Engine.All, go => go.name == "Aris Charged Beam(Clone)");
        Assert.Contains(Engine.All, go => go.name == "Aris Max Level(Clone)");

        // Pooled grenades come back with a fresh count, shield orbs take the player's damage once,
        // and Hoshino's last level fires its volley alone.
        Program.Start();
        ToMain();
        // Player damage 1 feeds the orb damage check below.
        Save._pdamage = 1;
        StartRun();
        Run.nextExp = new[] { 100000 };
        Run.health = 100000;
        Type("click MutsukiCard", "click ShirokoCard", "click ShieldCard", "click ShieldCard");
        Player player = Find<Player>("Player");
        // Half-second skill timers give many grenade throws in the twelve seconds watched.
        player.GetComponentInChildren<Weapon_Mutsuki>().skillTime = 0.5f;
        player.GetComponentInChildren<Weapon_Shiroko>().skillTime = 0.5f;
        for (int second = 0; second < 12; second++)
        {
            Type("wait 1");
            Assert.All(Engine.All.Where(go => go.activeSelf && go.name.EndsWith("Grenade(Clone)")), go => Assert.Equal(0, go.GetComponent<Bullet>().per));
        }
        ItemData shield = Find<Item>("ShieldCard").data;
        Bullet orb = Find<Bullet>("Shield Orb(Clone)");
        // Two Shield clicks put the card at damage index 1, so the orb deals baseDamage × (1 +
        // damages[1]) × player damage, doubled on a critical hit, to three decimal places.
        Assert.Equal(shield.baseDamage * (1 + shield.damages[1]) * player.damage * (orb.cricheck ? 2 : 1), orb.damage, 3);
        for (int level = 0; level < 7; level++) Type("click HoshinoCard");
        // Waiting until 0.05 seconds before the next shot, then 0.1 seconds more, spans exactly
        // one shot, which adds one pellet.
        Type("wait " + (player.GetComponentInChildren<Weapon_Hoshino>().weaponRate - 0.05f));
        int pellets = Engine.All.Count(go => go.activeSelf && go.name == "Hoshino Pellet(Clone)");
        Type("wait 0.1");
        Assert.Equal(pellets + 1, Engine.All.Count(go => go.activeSelf && go.name == "Hoshino Pellet(Clone)"));
    }

    [Fact]
    public void GemsRaiseTheLevelAndTheCardsPauseTheGame()
    {
        StartRun();
        // Placing a gem from pool index 3 on the player collects it on the next step, raising the
        // level from 0 to 1, pausing time and showing three cards.
        GameObject gem = Run.dropItemManager.Get(3);
        gem.GetComponent<DropItem>().Init(10, 0);
        gem.transform.position = Find<Player>("Player").transform.position;
        Assert.Equal(0, Run.level);
        Type("wait 0.1");
        Assert.Equal(1, Run.level);
        Assert.False(gem.activeSelf);
        Assert.Equal(0, Time.timeScale);
        GameObject[] shown = Active("LevelUp");
        Assert.Equal(3, shown.Length);
        Type("click " + shown[0].name);
        // Choosing a card hides the panel by shrinking it to scale zero, and the run continues.
        Assert.Equal(Vector3.zero, Find<LevelUp>("LevelUp").transform.localScale);
        Assert.True(Run.isLive);
        Run.health = 10;
        // Two drops from indexes 2 and 0 at the player's spot together lift health from 10 above
        // 99 and leave gold at 10.
        GameObject heal = Run.dropItemManager.Get(2);
        heal.transform.position = Find<Player>("Player").transform.position;
        Run.dropItemManager.Get(0).transform.position = heal.transform.position;
        Type("wait 0.1");
        Assert.True(Run.health > 99);
        Assert.Equal(10, Run.gold);
    }

    [Fact]
    public void OnlyOwnedCardsAreOfferedOnceTheSlotsAreFull()
    {
        StartRun();
        // Seven cards fill the slots, so the three offered after the next level-up all come from
        // inven.itemSlots.
        foreach (string card in new[] { "Shield", "Aru", "Mutsuki", "Kayoko", "Haruka", "Shiroko", "Hoshino" }) Type("click " + card + "Card");
        Run.GetExp(100);
        GameObject[] shown = Active("LevelUp");
        Assert.Equal(3, shown.Length);
        Assert.All(shown, card => Assert.Contains(card.GetComponent<Item>().gameObject, Run.inven.itemSlots));
    }

    [Fact]
    public void HealthBelowZeroLosesTheRunAndRetryStartsTheMapAgain()
    {
        ToMain();
        Save._pmaxHealth = 20;
        StartRun();
        // With health at 0.01, the first hit ends the run: time stops and the lose title shows,
        // not the win title.
        Run.health = 0.01f;
        Run.nextExp = new[] { 100000 };
        Type("wait 30");
        Assert.False(Run.isLive);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find<Transform>("LoseTitle").gameObject.activeInHierarchy);
        Assert.False(Find<Transform>("WinTitle").gameObject.activeInHierarchy);
        // Retry reloads MissionMap1 with the result hidden, Start0 clickable, time running again
        // and the 20 health bonus still giving 120.
        Type("click Retry", "wait 0.1");
        Assert.Equal("MissionMap1", SceneManager.GetActiveScene().name);
        Assert.False(Find<Transform>("Result").gameObject.activeSelf);
        Assert.Equal("clicked Start0", Type("click Start0"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(120, Run.MaxHealth);
    }

    [Fact]
    public void ReachingTheMapsTimeWinsAndSavesTheGold()
    {
        StartRun();
        Save._pgold = 7;
        // Half a second short of the map's length, the run wins within the wait: 7 saved gold plus
        // 3 run gold plus the mission's 100 gives 110.
        Run.gameTime = Run.maxGameTime - 0.5f;
        Run.gold = 3;
        Type("wait 3");
        Assert.Equal(110, Save._pgold);
        Assert.Equal(1, Save._MissionTwo);
        Assert.True(Find<Transform>("WinTitle").gameObject.activeInHierarchy);
        // The win leaves no live enemy active, and it sets _MissionTwo, so the second map's button
        // answers the click afterwards.
        Assert.DoesNotContain(Engine.All, go => go.GetComponent<Enemy>() is Enemy e && e.isLive && go.activeInHierarchy);
        Type("click Main", "wait 0.1", "click MissionBt");
        Assert.Equal("clicked MissonMap2Bt", Type("click MissonMap2Bt"));
    }

    [Fact]
    public void MissionTwoPaysTwoHundred()
    {
        StartRun(2);
        Run.gameTime = Run.maxGameTime;
        Type("wait 0.1");
        // Ending mission two at once leaves 200 gold in the save.
        Assert.Equal(200, Save._pgold);
    }
}
