/*
 * Defines an asset type that holds one item's category, display info and stats. Base values sit
 * beside per-level arrays, and LevelUp treats an item as maxed when its level equals the length of
 * damages.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Item", menuName = "Scriptble Object/ItemData")]
public class ItemData : ScriptableObject
{
    public enum ItemType { Melee, Range, Glove, Shoe, heal, Bag, Neck,Watch, Charm, hat, gold, Special, Uniqe }
    public enum ClassType { Base, Abydos, Trinity, Gehenna, Millennium }

    [Header("# Main Info")]
    public ItemType itemType;
    public ClassType classType;
    public int itemId;
    public string itemName;
    [TextArea]
    public string itemDesc;
    public Sprite itemIcon;

    [Header("# Level Data")]
    public float baseDamage;
    public int baseCount;
    public float baseHealth;
    /// <summary>
    /// These are per-level arrays. The length of damages also serves as the item's level cap.
    /// </summary>
    public float[] damages;
    public int[] counts;
    public float[] sizes;
    public float[] cris;
    public float[] rates;
    public float[] healths;
    public float[] speeds;

    [Header("# Weapon")]
    public GameObject projectile;
    public int skillPrefabsId;
    public GameObject exploEffect;
    public float baseSize = 1f;
    public float baseCri = 1f;
    public float baseRate = 5f;
    public float baseSpeed = 100f;
}
