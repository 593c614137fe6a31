/*
 * Helpers that build scene objects as the editor would: Obj and Ui make plain and RectTransform
 * objects, Add attaches a component and fills it through a callback, and the Text, Image, Button
 * and Collider helpers build on those two. Sprites, clips and controllers are blank and only
 * named. Data, Read and Items load JSON from the Data folder into the game's data classes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the editor did: objects with their components and Inspector values, prefabs, buttons and
/// the game's data. Art is blank.
/// </summary>
static class Build
{
    /// <summary>
    /// Layer numbers given to enemies and pickups; Mission also turns EnemyLayer into the scanner's
    /// mask, 1 &lt;&lt; 6 = 64.
    /// </summary>
    public const int EnemyLayer = 6;
    public const int ItemLayer = 7;

    /// <summary>
    /// Methods wired to the mouse click action, as PlayerInput's events were.
    /// </summary>
    public static List<Action<UnityEngine.InputSystem.InputAction.CallbackContext>> clickAction = new List<Action<UnityEngine.InputSystem.InputAction.CallbackContext>>();

    public static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the local position, rotation and scale as they are; a null parent
        // leaves the object at the root.
        go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        // The callback runs before the component is returned, so callers can fill Inspector fields
        // in one expression.
        set?.Invoke(c);
        return c;
    }

    public static GameObject Ui(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static Text Text(string name, Transform parent, string text = "") => Add<Text>(Ui(name, parent), t => t.text = text);

    public static Image Image(string name, Transform parent) => Add<Image>(Ui(name, parent), i => i.sprite = Sprite());

    public static Button Button(string name, Transform parent, params UnityAction[] onClick)
    {
        GameObject go = Ui(name, parent);
        Add<Image>(go);
        Button button = Add<Button>(go);
        // Listeners run in argument order on click; with no arguments the button starts with no
        // listener.
        foreach (UnityAction call in onClick) button.onClick.AddListener(call);
        return button;
    }

    public static T Collider<T>(GameObject go, bool trigger, Action<T> set = null) where T : Collider2D
    {
        T c = Add(go, set);
        // isTrigger is set after the callback, so the trigger argument wins over anything the
        // callback sets.
        c.isTrigger = trigger;
        return c;
    }

    public static GameObject Prefab(GameObject go) => Engine.Prefab(go);

    public static Sprite Sprite() => new Sprite { name = "blank" };
    /// <summary>
    /// Sprites(3) gives blank0, blank1 and blank2; Controllers names its controllers the same way,
    /// by suffixing the index.
    /// </summary>
    public static Sprite[] Sprites(int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = "blank" + i }).ToArray();
    public static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// A blank controller; events map a parameter to the method its clip's event calls.
    /// </summary>
    public static RuntimeAnimatorController Controller(string name, params (string parameter, string method)[] events)
    {
        RuntimeAnimatorController c = new RuntimeAnimatorController { name = name };
        // A parameter given twice keeps the last method listed for it.
        foreach ((string parameter, string method) in events) c.events[parameter] = method;
        return c;
    }

    public static RuntimeAnimatorController[] Controllers(string name, int count, params (string, string)[] events) =>
        Enumerable.Range(0, count).Select(i => Controller(name + i, events)).ToArray();

    /// <summary>
    /// IncludeFields fills the data classes' public fields, and the converter reads enum values
    /// written by name.
    /// </summary>
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

    public static JsonNode Data(string file) => JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)));

    public static T Read<T>(JsonNode node) => node.Deserialize<T>(options);

    /// <summary>
    /// The cards' ItemData from items.json, by card name; "pool" names the projectile's index in
    /// the pool's prefabs.
    /// </summary>
    public static Dictionary<string, ItemData> Items(PoolManager pool)
    {
        Dictionary<string, ItemData> items = new Dictionary<string, ItemData>();
        foreach (JsonNode node in Data("items.json").AsArray())
        {
            ItemData data = Read<ItemData>(node);
            data.name = (string)node["name"];
            data.itemIcon = new Sprite { name = data.name };
            // The index goes straight into the pool's prefabs, so they must be filled before Items
            // runs. A card without "pool" keeps the projectile Read gave it, and a repeated name
            // keeps the later card.
            if (node["pool"] is JsonNode index) data.projectile = pool.prefabs[(int)index];
            items[data.name] = data;
        }
        return items;
    }
}
