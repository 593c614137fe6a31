/*
 * Registers the four scenes by build index and builds the intro and the main menu; the mission
 * scenes come from Mission. The main menu creates GameManager and AudioManager from spawn.json
 * data, along with the mission panel, options, shops, achievement images and a clickable Marie.
 * Each button is wired to methods on the components built beside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The four scenes by build index, as the shipped game holds them.
/// </summary>
static partial class Scenes
{
    /// <summary>
    /// The order of this list fixes each character's shop button, lock and unlock images and notice
    /// text. The first four cost 20 and the rest cost 120.
    /// </summary>
    public static readonly string[] Characters = { "Aru", "Mutsuki", "Kayoko", "Haruka", "Aris", "UZ", "Momoi", "Midori" };

    public static void Register()
    {
        Engine.RegisterScene(0, "Intro", Intro);
        Engine.RegisterScene(1, "Main", MainScene);
        Engine.RegisterScene(2, "MissionMap1", () => Mission("MissionMap1"));
        Engine.RegisterScene(3, "MissionMap2", () => Mission("MissionMap2"));
    }

    static void Intro()
    {
        Transform canvas = Ui("Canvas", null).transform;
        Image background = Image("Background", canvas);
        Image logo = Image("Logo", canvas);
        // Both images start fully transparent.
        background.color = logo.color = new Color(1, 1, 1, 0);
        Add<IntroScene>(Obj("Intro"), i => { i.image = background; i.imagelogo = logo; });
    }

    static void Camera() => Add<Camera>(Obj("Main Camera", tag: "MainCamera"));

    static void Bgm()
    {
        GameObject bgm = Obj("BGM");
        Add<AudioSource>(bgm, a => a.clip = Clip("bgm"));
        Add<BGM>(bgm, b => b.bgmVolume = 0.5f);
    }

    static void MainScene()
    {
        Camera();
        // The top level of spawn.json holds maxGameTime and nextExp; Mission reads the per-map
        // entries from the same file.
        JsonNode spawn = Data("spawn.json");
        Add<LoadManager>(Obj("LoadManager"));
        Add<GameManager>(Obj("GameManager"), g => { g.maxGameTime = (float)spawn["maxGameTime"]; g.nextExp = Read<int[]>(spawn["nextExp"]); });
        Add<AudioManager>(Obj("AudioManager"), a =>
        {
            // There is one clip per Sfx name, in the order Enum.GetNames gives, which is by value,
            // and each clip is named after its sound.
            a.sfxClips = Enum.GetNames(typeof(AudioManager.Sfx)).Select(Clip).ToArray();
            a.channels = 8;
            a.sfxVolume = 0.5f;
        });
        Bgm();
        Transform canvas = Ui("Canvas", null).transform;

        GameObject missionPanel = Ui("MissionPanel", canvas, false);
        Button("MissionBt", canvas, () => missionPanel.SetActive(true));
        // Map 1's button loads its scene through its own SceneChange. Map 2's button starts
        // non-interactable and is handed to MapAchive.
        Add<SceneChange>(Button("MissonMap1Bt", missionPanel.transform).gameObject, s => s.GetComponent<Button>().onClick.AddListener(s.LoadScene));
        Button map2 = Button("MissonMap2Bt", missionPanel.transform);
        map2.interactable = false;
        Add<SceneChange>(map2.gameObject, s => map2.onClick.AddListener(s.LoadScene));
        Button("MissionBackBt", missionPanel.transform, () => missionPanel.SetActive(false));
        Add<MapAchive>(missionPanel, m => m.mapButton = new[] { map2 });

        GameOff off = Add<GameOff>(Obj("GameOff"));
        Button("QuitBt", canvas, off.Gameturnoff);
        GameObject option = Ui("Option", canvas);
        VideoOption video = Add<VideoOption>(option);
        Button("FullScreenBt", option.transform, video.FullScreenSet);
        Button("WindowBt", option.transform, video.WindowScreenSet);
        SoundBarController sound = Add<SoundBarController>(option);
        // Both sliders start at 0.5, and their listeners drop the value passed and call the
        // controller's volume methods.
        sound._bgmslider = Add<Slider>(Ui("BgmSlider", option.transform), s => { s.value = 0.5f; s.onValueChanged.AddListener(_ => sound.BgmVolume()); });
        sound._sfxslider = Add<Slider>(Ui("SfxSlider", option.transform), s => { s.value = 0.5f; s.onValueChanged.AddListener(_ => sound.SfxVolume()); });

        // Gold's Shop gets a Text on the same object, starting at "0".
        Add<Shop>(Ui("Gold", canvas), s => s.gold = Add<Text>(s.gameObject, t => t.text = "0"));

        GameObject stateShop = Ui("StateShop", canvas);
        StateShopManager states = Add<StateShopManager>(stateShop);
        states.cancel = Popup("StateCancel", canvas);
        string[] stats = { "Health", "Rate", "Damage", "Speed", "Size", "Cri" };
        // buys lines up with stats by index; each button runs its buy method first, then its
        // ShopBt_State click.
        Action[] buys = { states.HealthUp, states.RateUp, states.DamageUp, states.SpeedUp, states.SizeUp, states.CriUp };
        states.counts = new Text[6];
        states.costCounts = new Text[6];
        for (int i = 0; i < stats.Length; i++)
        {
            Button button = Button(stats[i] + "Bt", stateShop.transform, new UnityEngine.Events.UnityAction(buys[i]));
            ShopBt_State bt = Add<ShopBt_State>(button.gameObject);
            bt.stateCount = states.counts[i] = Text(stats[i] + "Level", button.transform, "0");
            bt.costCount = states.costCounts[i] = Text(stats[i] + "Cost", button.transform, "0");
            button.onClick.AddListener(bt.OnStateButtonClick);
        }

        GameObject characterShop = Ui("CharacterShop", canvas);
        Shop_CharacterManager characters = Add<Shop_CharacterManager>(characterShop);
        characters.cancel = Popup("CharacterCancel", canvas);
        characters.shopBt = new ShopButton[Characters.Length];
        for (int i = 0; i < Characters.Length; i++)
        {
            // Each character's unlock method is its name plus Unlock, except Haruka's, which is
            // HaruUnlock. A missing method leaves unlock null, and CreateDelegate then throws.
            MethodInfo unlock = typeof(Shop_CharacterManager).GetMethod(Characters[i] == "Haruka" ? "HaruUnlock" : Characters[i] + "Unlock");
            Button button = Button(Characters[i] + "Bt", characterShop.transform, (UnityEngine.Events.UnityAction)unlock.CreateDelegate(typeof(UnityEngine.Events.UnityAction), characters));
            // The callback runs inside Add during this pass, so it reads the current i: index 3
            // (Haruka) costs 20 and index 4 (Aris) costs 120.
            ShopBt_Character bt = Add<ShopBt_Character>(button.gameObject, b => b.cost = i < 4 ? 20 : 120);
            button.onClick.AddListener(bt.OnCharacterButtonClick);
            characters.shopBt[i] = bt;
        }

        GameObject notice = Ui("Notice", canvas, false);
        Add<AchiveManager>(Obj("AchiveManager"), a =>
        {
            // Lock and unlock images sit in the character shop in Characters order, and the notice
            // holds one text per character.
            a.lockCharacter = Characters.Select(c => Image("Lock" + c, characterShop.transform).gameObject).ToArray();
            a.unlockCharacter = Characters.Select(c => Image("Unlock" + c, characterShop.transform).gameObject).ToArray();
            a.uiNotice = notice;
            foreach (string c in Characters) Text("Notice" + c, notice.transform, c + " unlocked");
        });

        GameObject marie = Obj("Marie");
        marie.transform.position = new Vector3(5, 0, 0);
        Add<SpriteRenderer>(marie);
        Collider<BoxCollider2D>(marie, false, b => b.size = new Vector2(2, 3));
        Marie m = Add<Marie>(marie, m => { m.image = Sprites(5); m.getItem = true; });
        // Adding OnClick to clickAction lets Program's click command reach Marie through her
        // collider.
        clickAction.Add(m.OnClick);
    }

    /// <summary>
    /// A hidden popup with an OK button that closes it.
    /// </summary>
    static GameObject Popup(string name, Transform parent)
    {
        GameObject popup = Ui(name, parent, false);
        Text(name + "Text", popup.transform, "Not enough gold");
        Button(name + "Ok", popup.transform, () => popup.SetActive(false));
        return popup;
    }
}
