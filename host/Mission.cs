/*
 * Builds a mission scene for the given map: camera, music, the managers that DataBaseManager links
 * together, the pools, the player with its child triggers, four ground tiles, and the level-up,
 * random-box, result, character-select and menu UI. Card adds each card's component by type and
 * wires its click method through reflection. Order matters where one object reads another: the
 * pools are filled before Items looks up projectile indices, and the inventory exists before the
 * level-up panel gets it.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Build;

static partial class Scenes
{
    static readonly string[] WeaponCards = { "Shield", "BaseGun", "Aru", "Mutsuki", "Kayoko", "Haruka", "Shiroko", "Hoshino", "Nonomi", "Serica", "Aris", "UZ", "Momoi", "Midori" };
    static readonly string[] SpecialCards = { "Drone", "Shavel", "Glove", "Shoe", "Hat", "Bag", "Watch", "Charm", "Abydos", "Gehenna" };
    static readonly string[] UniqeCards = { "Bisua", "IrohaTank", "MariAura", "RobotAris" };

    /// <summary>
    /// Names without an explicit case are looked up as Item_ plus the name in the Game assembly.
    /// When that lookup fails, the three unique names give null, while any other name falls back to
    /// Special_gear.
    /// </summary>
    static Type CardType(string card) => card switch
    {
        "Kayoko" => typeof(Item_kayoko),
        "Drone" => typeof(Item_drone),
        "Shavel" => typeof(Item_Shavel),
        "Abydos" => typeof(Special_abydos),
        "Gehenna" => typeof(Special_Gehenna),
        "Bisua" => typeof(Uniqe_bisua),
        "IrohaTank" or "MariAura" or "RobotAris" => Type.GetType("Item_" + card + ", Game"),
        _ => Type.GetType("Item_" + card + ", Game") ?? typeof(Special_gear),
    };

    static void Mission(string map)
    {
        Camera();
        Bgm();
        JsonNode spawn = Data("spawn.json")[map];
        DataBaseManager db = Add<DataBaseManager>(Obj("DataBaseManager"));
        db.audioManager = AudioManager.instance;

        Transform canvas = Ui("Canvas", null).transform;
        PetList pets = Add<PetList>(canvas.gameObject);
        db.pool = Add<PoolManager>(Obj("PoolManager"));
        db.effectPool = Add<EffectPool>(Obj("EffectPool"));
        // The pools are filled here, before Items on the lines below indexes db.pool.prefabs with
        // each card's "pool" number.
        Weapons.Pools(db.pool, db.effectPool, pets);
        db.uiManager = Add<UiManager>(Obj("UiManager"), u => u.prefabs = new[] { DamageText("DamageText"), DamageText("CriDamageText") });
        // The drop prefabs' order fixes their indices: the rare item and gold carry 10 and 1 gold,
        // the heal pack and exp gem carry none, and the box comes last.
        db.dropItemManager = Add<DropItemManager>(Obj("DropItemManager"), d => d.prefabs = new[]
        {
            Pickup("RareItem", "Gold", 10), Pickup("Gold", "Gold", 1), Pickup("HealPack", "Posion", 0), Pickup("ExpGem", "Exp", 0), Box(),
        });
        System.Collections.Generic.Dictionary<string, ItemData> items = Items(db.pool);
        db.enemyPool = Add<EnemyPool>(Obj("EnemyPool"), e =>
        {
            e.prefabs = new[] { Enemy("Enemy", false), Enemy("Boss", true) };
            e.spawnData = Read<SpawnData[]>(spawn["spawnData"]);
            e.spawnEventData = Read<SpawnEventData[]>(spawn["spawnEventData"]);
        });

        GameObject player = Obj("Player", tag: "Player", active: false);
        db.player = Add<Player>(player);
        Add<Rigidbody2D>(player);
        Add<SpriteRenderer>(player);
        Add<Animator>(player);
        Collider<CircleCollider2D>(player, false, c => c.radius = 0.4f);
        // The mask 1 << 6 = 64 makes the scanner see only objects on the enemy layer, within 10
        // units.
        Add<Scanner>(player, s => { s.scanRange = 10; s.targerLayer = 1 << EnemyLayer; });
        db.inven = Add<InventoryManager>(player);
        db.player.animCon = Controllers("Player", 12);
        Collider<BoxCollider2D>(Obj("Area", player.transform, "Area"), true, b => b.size = new Vector2(30, 30));
        GameObject pickup = Obj("Pickup", player.transform, "Player");
        Collider<CircleCollider2D>(pickup, true, c => c.radius = 1.5f);
        Add<LevelManager>(pickup);
        // The cleaner, a child of the player, starts inactive and spans 60 by 60, twice the Area
        // trigger in each direction.
        db.enemyCleaner = Obj("EnemyCleaner", player.transform, "Bullet", false);
        Collider<BoxCollider2D>(db.enemyCleaner, true, b => b.size = new Vector2(60, 60));
        Add<Bullet>(db.enemyCleaner, b => { b.damage = 100000; b.per = -100; });
        Obj("PetBox");

        for (int i = 0; i < 4; i++)
        {
            GameObject ground = Obj("Ground" + i, tag: "Ground");
            // Tile i sits at x = -15 for even i and 15 for odd, and at y = -15 for i < 2 and 15
            // otherwise. So tile 0 is at (-15, -15) and tile 3 at (15, 15), and the four 30 by 30
            // tiles meet at the origin and cover 60 by 60.
            ground.transform.position = new Vector3(i % 2 == 0 ? -15 : 15, i < 2 ? -15 : 15, 0);
            Collider<BoxCollider2D>(ground, true, b => b.size = new Vector2(30, 30));
            Add<Reposition>(ground);
        }

        Transform slots = Ui("Inventory", canvas).transform;
        // Eight empty item slots pair by index with the eight slot images below.
        db.inven.itemSlots = Enumerable.Repeat<GameObject>(null, 8).ToList();
        db.inven.imageUISlot = Enumerable.Range(0, 8).Select(i => Image("Slot" + i, slots)).ToList();

        GameObject levelUp = Ui("LevelUp", canvas);
        levelUp.transform.localScale = Vector3.zero;
        db.uiLevelUp = Add<LevelUp>(levelUp, l => l.inven = db.inven);
        foreach (string card in WeaponCards)
        {
            Item item = (Item)Card(card, levelUp.transform, items, 3);
            if (item is Item_BaseGun gun) gun.player = player.transform;
            // Only cards whose type has no public AddClick method, inherited ones included, also
            // close the level-up panel; Hide runs after the card's own click method.
            if (CardType(card).GetMethod("AddClick") == null) item.GetComponent<Button>().onClick.AddListener(db.uiLevelUp.Hide);
        }

        GameObject box = Ui("Randombox", canvas);
        box.transform.localScale = Vector3.zero;
        RandomboxManager boxes = Add<RandomboxManager>(box);
        foreach (string card in SpecialCards.Concat(UniqeCards))
        {
            Component c = Card(card, box.transform, items, 2);
            c.gameObject.SetActive(false);
            // Hide is added after the card's own click listener from Card, so the card's method
            // runs first. Every special and unique card starts hidden.
            c.GetComponent<Button>().onClick.AddListener(boxes.Hide);
            if (c is Item_drone drone) drone.prefabId = Weapons.Drone;
            if (c is Item_RobotAris robot) robot.prefabId = Weapons.Robot;
        }
        boxes.specialimageUISlot = Enumerable.Range(0, 10).Select(i => Image("SpecialSlot" + i, canvas)).ToList();
        boxes.uniqeimageUISlot = Enumerable.Range(0, 5).Select(i => Image("UniqeSlot" + i, canvas)).ToList();
        boxes.uniqBoximage = Enumerable.Range(0, 5).Select(i => Ui("UniqeBox" + i, canvas).transform).ToList();
        boxes.uniqBoximage.ForEach(t => t.localScale = Vector3.zero);
        boxes.boxAnimation = Ui("BoxAnimation", canvas, false);
        UnityAction[] opens = { boxes.BlueItemClick, boxes.GoldItemClick, boxes.PinkItemClick };
        // Each box button runs its opener from opens by index and then hides itself. The pink one
        // (index 2) also shows the box animation, and all three start hidden.
        boxes.boxClick = new[] { "BlueBox", "GoldBox", "PinkBox" }.Select((name, i) =>
        {
            Button button = Button(name, canvas, opens[i]);
            button.onClick.AddListener(() => button.gameObject.SetActive(false));
            if (i == 2) button.onClick.AddListener(() => boxes.boxAnimation.SetActive(true));
            button.gameObject.SetActive(false);
            return button.gameObject;
        }).ToArray();

        GameObject result = Ui("Result", canvas, false);
        // The titles array holds the lose title, win title, lose text and win text in that order.
        // The Lose ones read "Game over", the others "Victory", and all start hidden.
        db.uiResult = Add<Result>(result, r => r.titles = new[] { "LoseTitle", "WinTitle", "LoseText", "WinText" }
            .Select(t => Text(t, result.transform, t.StartsWith("Lose") ? "Game over" : "Victory").gameObject).ToArray());
        Array.ForEach(db.uiResult.titles, t => t.SetActive(false));
        Button("Retry", result.transform, db.GameRetry);
        Button main = Button("Main", result.transform);
        // The listener is added inside the callback so Main's click is bound to this SceneChange
        // instance.
        Add<SceneChange>(main.gameObject, s => main.onClick.AddListener(s.LoadScene));

        GameObject select = Ui("CharacterSelect", canvas);
        CharacterSelect characterSelect = Add<CharacterSelect>(select);
        Button("Before", select.transform, characterSelect.BeforeCharacterSelect);
        Button("Next", select.transform, characterSelect.NextCharacterSelect);
        for (int i = 0; i < 4; i++)
        {
            // A copy is taken on each pass, since a lambda capturing i would see its final value 4
            // when clicked.
            int id = i;
            // Only the first character entry starts active. Each Start button calls GameStart with
            // its index, then hides the whole selection.
            GameObject entry = Ui("Character" + i, select.transform, i == 0);
            Button("Start" + i, entry.transform, () => characterSelect.GameStart(id), () => select.SetActive(false));
            characterSelect.characterList.Add(entry);
        }

        db.GameMenu = Ui("GameMenu", canvas);
        db.inGameTalk = Ui("InGameTalk", canvas, false);
        Text("InGameTalkText", db.inGameTalk.transform);

        // Only MissionMap1 gets the talk panel, quest manager, NPC and quest object.
        if (map == "MissionMap1")
        {
            GameObject talkPanel = Ui("TalkPanel", canvas, false);
            QuestManager quests = Add<QuestManager>(Obj("QuestManager"), q => q.questId = 10);
            db.talkManager = db.player.talkManager = Add<TalkManager>(Obj("TalkManager"), t =>
            {
                t.portraitArr = Sprites(4);
                t.talkPanel = talkPanel;
                t.talkText = Text("TalkText", talkPanel.transform);
                t.portraitImg = Image("Portrait", talkPanel.transform);
                t.questManager = quests;
            });
            Talker("Npc", 1000, true, new Vector3(3, 3, 0));
            // The NPC (id 1000) and the quest object (id 5000, not an NPC) are triggers of radius
            // 1, placed at x = 3 and x = -3.
            quests.questObject = new[] { Talker("QuestObject", 5000, false, new Vector3(-3, 3, 0)) };
        }
    }

    static GameObject Talker(string name, int id, bool npc, Vector3 position)
    {
        GameObject go = Obj(name);
        go.transform.position = position;
        Add<SpriteRenderer>(go);
        Collider<CircleCollider2D>(go, true, c => c.radius = 1);
        Add<ObjData>(go, o => { o.id = id; o.isNpc = npc; });
        return go;
    }

    /// <summary>
    /// A card: its own Image, the icon, the texts (level, name, description, or name and
    /// description) and a Button to the card's own click method.
    /// </summary>
    static Component Card(string card, Transform parent, System.Collections.Generic.Dictionary<string, ItemData> items, int texts)
    {
        // The card must have an entry in items.json, or the dictionary lookup throws.
        ItemData data = items[card];
        GameObject go = Ui(card + "Card", parent);
        Add<Image>(go);
        Image("Icon", go.transform);
        // Skip drops the first texts: 3 gives Level, Name and Desc, while 2 gives only Name and
        // Desc.
        foreach (string t in new[] { "Level", "Name", "Desc" }.Skip(3 - texts)) Text(t, go.transform);
        Button button = Add<Button>(go);
        Type type = CardType(card);
        Component c = go.AddComponent(type);
        // The card type must have a public field named data, which receives the ItemData.
        type.GetField("data").SetValue(c, data);
        // The click method is the first public, parameterless instance method declared on the card
        // type itself whose name ends in Click, skipping AddClick. First throws if the type
        // declares none.
        MethodInfo click = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .First(m => m.Name.EndsWith("Click") && m.Name != "AddClick" && m.GetParameters().Length == 0);
        // The delegate is bound to this card's component, so the button calls the method on that
        // instance.
        button.onClick.AddListener((UnityAction)click.CreateDelegate(typeof(UnityAction), c));
        return c;
    }

    static GameObject DamageText(string name)
    {
        GameObject go = Obj(name);
        Add<TextMeshPro>(go);
        Add<DamageText>(go);
        return Prefab(go);
    }

    static GameObject Pickup(string name, string tag, int gold)
    {
        GameObject go = Obj(name, tag: tag);
        go.layer = ItemLayer;
        Add<SpriteRenderer>(go);
        Collider<CircleCollider2D>(go, true, c => c.radius = 0.3f);
        Add<DropItem>(go, d => { d.gold = gold; d.expicons = Sprites(4); });
        return Prefab(go);
    }

    static GameObject Box()
    {
        GameObject go = Obj("Box");
        Add<SpriteRenderer>(go);
        Collider<CircleCollider2D>(go, true, c => c.radius = 0.5f);
        Add<DropBox>(go, d => d.boxColor = Sprites(3));
        return Prefab(go);
    }

    /// <summary>
    /// An enemy, or the boss: its first controller's Dead clip brings the second phase, the second
    /// one's returns it to the pool.
    /// </summary>
    static GameObject Enemy(string name, bool boss)
    {
        GameObject go = Obj(name, tag: "Enemy");
        go.layer = EnemyLayer;
        Add<Rigidbody2D>(go);
        Collider<CircleCollider2D>(go, false, c => c.radius = 0.4f);
        Add<SpriteRenderer>(go);
        Add<Animator>(go);
        Add<Drop>(go);
        Add<Reposition>(go);
        Enemy enemy = boss
            ? Add<BossIori>(go, b => { b.animCon2 = Controller("Boss2", ("Dead", "Dead")); b.prefabId = Weapons.EnemyBullet; b.damage = 10; })
            : Add<Enemy>(go);
        // A plain enemy gets four controllers, Enemy0 to Enemy3, each calling Dead when its Dead
        // parameter is set.
        enemy.animCon = boss ? new[] { Controller("Boss1", ("Dead", "secPase")) } : Controllers("Enemy", 4, ("Dead", "Dead"));
        enemy.hudPos = Obj("HudPos", go.transform).transform;
        enemy.hudPos.localPosition = new Vector3(0, 0.8f, 0);
        return Prefab(go);
    }
}
