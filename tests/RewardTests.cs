/*
 * Drives a full run through scripted commands and checks the reward systems: boxes dropped at the
 * player, the special and unique item picks they open, the cards those picks apply, and a boss
 * that revives once before dropping a box. Each test calls StartRun first and sets nextExp to one
 * large threshold so no level-up screen pauses the script. Type feeds commands such as wait, click
 * and move, and results are read back through Run, Engine.All and the RandomboxManager.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RewardTests : Game
{
    /// <summary>
    /// Searches everything in Engine.All by exact name, inactive objects included, and First throws
    /// when nothing matches, so a renamed object fails the test here.
    /// </summary>
    static GameObject Named(string name) => Engine.All.First(go => go.name == name);

    /// <summary>
    /// Looked up again on every use, so each assert sees the manager's current slot lists.
    /// </summary>
    static RandomboxManager Boxes => Find<RandomboxManager>("Randombox");

    /// <summary>
    /// A box as Drop.DropBox leaves it, at the player's feet.
    /// </summary>
    static void DropBox(int number)
    {
        // Takes the pooled object at index 4 from the drop manager and gives it the box number, so
        // the test gets a box without killing anything.
        GameObject box = Run.dropItemManager.Get(4);
        box.GetComponent<DropBox>().Init(number);
        // Placing it on the player lets the pickup happen within the next short wait without
        // moving the player.
        box.transform.position = Run.player.transform.position;
    }

    [Fact]
    public void BoxesDrawSpecialAndUniqueItemsNeverHeldTwice()
    {
        StartRun();
        // One very large threshold keeps level-ups from pausing the game, so every timeScale
        // change here comes from the boxes.
        Run.nextExp = new[] { 100000 };
        DropBox(0);
        Type("wait 0.1");
        // The box picked up within 0.1 seconds pauses play until a choice is made.
        Assert.Equal(0, Time.timeScale);
        // Box number 0 opens the blue box, which offers one special item; the slot list, the
        // single active card and the slot sprite must agree.
        Type("click BlueBox");
        Assert.Single(Boxes.specialItemSlots);
        Assert.Single(Boxes.spItem, card => card.gameObject.activeSelf);
        Assert.NotNull(Boxes.specialimageUISlot[0].sprite);
        Type("click " + Boxes.specialItemSlots[0].name);
        // Choosing a card restores normal speed.
        Assert.Equal(1, Time.timeScale);

        DropBox(1);
        Type("wait 0.1", "click GoldBox");
        // The gold box shows two cards, and no entry in the slot list repeats the one already
        // held.
        Assert.Equal(3, Boxes.specialItemSlots.Distinct().Count());
        Assert.Equal(2, Boxes.spItem.Count(card => card.gameObject.activeSelf));
        Type("click " + Boxes.specialItemSlots[2].name);

        DropBox(2);
        Type("wait 0.1", "click PinkBox");
        // The pink box plays BoxAnimation and offers one unique item at full scale; 5.1 seconds
        // after the click the animation is closed.
        Assert.True(Named("BoxAnimation").activeSelf);
        Assert.Single(Boxes.uniqItemSlots);
        Assert.Equal(Vector3.one, Boxes.uniqBoximage[0].localScale);
        Type("click " + Boxes.uniqItemSlots[0].name, "wait 5.1");
        Assert.False(Named("BoxAnimation").activeSelf);

        // Six special items and three unique ones at most; a box past the cap closes and play goes on.
        DropBox(1);
        Type("wait 0.1", "click GoldBox");
        Type("click " + Boxes.specialItemSlots[4].name);
        DropBox(1);
        Type("wait 0.1", "click GoldBox");
        // The list stops at five and timeScale stays 1, so a box with nothing left to offer does
        // not pause the game.
        Assert.Equal(5, Boxes.specialItemSlots.Count);
        Assert.Equal(1, Time.timeScale);
        DropBox(0);
        Type("wait 0.1", "click BlueBox");
        Type("click " + Boxes.specialItemSlots[5].name);
        DropBox(0);
        Type("wait 0.1", "click BlueBox");
        // The sixth special fills the cap, and the next blue box again leaves play running.
        Assert.Equal(6, Boxes.specialItemSlots.Count);
        Assert.Equal(1, Time.timeScale);
        // Three more pink boxes after the first unique pick try to go past the cap; the count
        // stays three and play is not left paused.
        for (int i = 0; i < 3; i++)
        {
            DropBox(2);
            Type("wait 0.1", "click PinkBox");
            Type("click " + Boxes.uniqItemSlots.Last().name, "wait 5.1");
        }
        Assert.Equal(3, Boxes.uniqItemSlots.Count);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SpecialAndUniqueCardsApplyWhenClicked()
    {
        StartRun();
        Player player = Run.player;
        Run.nextExp = new[] { 100000 };
        // Each card is switched on by hand and clicked, applying its effect without going through
        // a box.
        foreach (string card in new[] { "Drone", "Shavel", "Glove", "Shoe", "Hat", "Bag", "Watch", "Charm", "Abydos", "Gehenna", "Bisua", "IrohaTank", "MariAura", "RobotAris" })
        {
            Named(card + "Card").SetActive(true);
            Type("click " + card + "Card");
        }
        // These values are the combined result of every card clicked above.
        Assert.Equal(1.5f, player.transform.localScale.x);
        Assert.Equal(180, Run.MaxHealth);
        Assert.Equal(1.5f, player.damage);
        Assert.Equal(51, player.critical);
        // Pets spawned by the cards sit under PetBox, which the follow check at the end relies on.
        Assert.Equal(5, Named("PetBox").transform.childCount);
        // The gem from drop pool index 3 is placed eight units off on both axes, out of the
        // player's reach, so exp rising later shows it was pulled in.
        GameObject gem = Run.dropItemManager.Get(3);
        gem.GetComponent<DropItem>().Init(1, 0);
        gem.transform.position = player.transform.position + new Vector3(8, 8, 0);
        Type("wait 2.5");
        // The first live enemy is moved next to the player; one short wait must halve its speed.
        Enemy enemy = Engine.All.Select(go => go.GetComponent<Enemy>()).First(e => e != null && e.isLive);
        enemy.transform.position = player.transform.position + Vector3.right;
        float speed = enemy.speed;
        Type("wait 0.04");
        Assert.Equal(speed / 2, enemy.speed);
        // Ten seconds lets the card effects run: gold, the pulled gem, tank shells and one of the
        // Abydos units must all appear.
        Type("wait 10");
        Assert.True(Run.gold >= 2);
        Assert.True(Run.exp >= 1, "the robot pulled the gem in");
        Assert.Contains(Engine.All, go => go.name == "Iroha Tank Shell(Clone)");
        Assert.Contains(Engine.All, go => go.name == "Abydos Gunner(Clone)" || go.name == "Abydos Rider(Clone)" || go.name == "Abydos Rookie(Clone)");

        // They follow a player who walks off in a straight line.
        Type("move 0 1", "wait 2", "move 0 0", "wait 4");
        Transform pets = Named("PetBox").transform;
        Assert.All(Enumerable.Range(0, pets.childCount).Select(pets.GetChild), pet =>
            Assert.True(Vector3.Distance(pet.position, player.transform.position) < 4, pet.name));
    }

    /// <summary>
    /// The enemy cleaner's touch, a hit that kills anything.
    /// </summary>
    static void Hit()
    {
        // Switching it off again after a single 0.04 second wait limits its effect to that step.
        Run.enemyCleaner.SetActive(true);
        Program.Command("wait 0.04");
        Run.enemyCleaner.SetActive(false);
    }

    [Fact]
    public void TheBossComesBackDashesFiresAndDropsABox()
    {
        StartRun();
        Run.nextExp = new[] { 100000 };
        // Just under 60 seconds, so the boss appears within the following 0.2 second wait; the
        // large health keeps the player alive through the fight.
        Run.gameTime = 59.9f;
        Run.health = 100000;
        Type("wait 0.2");
        BossIori boss = Find<BossIori>("Boss(Clone)");
        Vector3 start = boss.transform.position;
        Type("wait 1");
        // Over one second the boss must have closed distance on the player.
        Assert.True(Vector3.Distance(boss.transform.position, Run.player.transform.position) < Vector3.Distance(start, Run.player.transform.position));
        float speed = boss.speed;
        // CC is applied just before the kill, and after the revive the speed must equal the value
        // read before it.
        boss.CC();
        Hit();
        Assert.False(boss.isLive);
        // The first death is not final: within one second the boss is live again with full health
        // and its second animator controller.
        Type("wait 1");
        Assert.True(boss.isLive);
        Assert.Equal(boss.maxHealth, boss.health, 0);
        Assert.Same(boss.animCon2, boss.anim.runtimeAnimatorController);
        start = boss.transform.position;
        Type("wait 1");
        Assert.Equal(speed, boss.speed);
        Assert.True(Vector3.Distance(boss.transform.position, Run.player.transform.position) < Vector3.Distance(start, Run.player.transform.position));
        float health = Run.health;
        // Eight seconds gives the revived boss time to fire Enemy Bullet objects and hurt the
        // player.
        Type("wait 8");
        Assert.Contains(Engine.All, go => go.name == "Enemy Bullet(Clone)");
        Assert.True(Run.health < health);
        // The second kill is final and leaves a Box behind.
        Hit();
        Assert.False(boss.isLive);
        Assert.Contains(Engine.All, go => go.name == "Box(Clone)");
    }
}
