/*
 * Base weapon component that a card adds to a new GameObject. Awake caches the player, and Init
 * parents the object under the player and builds starting stats from ItemData, Character values
 * and the player's own bonuses, then sets a rate or speed by id. Init and LevelUp both broadcast
 * ApplyGear to the player. Weapon_Aris reads these fields to fire.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public int id;
    public int prefabId;
    public int skillPrefabId;
    public float damage;
    public int count;
    public int level;
    public int maxLevel;

    public float timer;
    public float weaponSpeed;
    public float weaponRate;
    public float critical = 1f;
    public float size = 1f;

    public Player player;

    private void Awake()
    {
        // AddComponent runs Awake at once, so player is cached before Init uses it.
        player = GameManager.instance.player;
    }

    private void Update()
    {
        if (!GameManager.instance.isLive)
            return;
    }

    //Level Up
    public void LevelUp(float damage, int count, float weaponRate, float critical, float size)
    {
        // Uses none of its arguments; it only broadcasts ApplyGear to the player and its children,
        // with no error if nothing receives it.
        player.BroadcastMessage("ApplyGear", SendMessageOptions.DontRequireReceiver);
    }

    //Init
    public void Init(ItemData data)
    {
        //Basic Set
        name = "Weapon " + data.itemId;
        // Parenting at local zero makes the weapon follow the player.
        transform.parent = player.transform;
        transform.localPosition = Vector3.zero;

        //Property Set
        maxLevel = data.damages.Length;
        // maxLevel equals the card's pick limit, so level reaching maxLevel means fully upgraded.
        id = data.itemId;
        damage = data.baseDamage * Character.Damage;
        count = data.baseCount + GameManager.instance.player.count;
        critical = data.baseCri + Character.Critical + GameManager.instance.player.critical;
        size = data.baseSize * Character.Size;
        weaponSpeed = data.baseSpeed * Character.WeaponSpeed * GameManager.instance.player.weaponSpeed;
        weaponRate = data.baseRate * Character.WeaponRate * GameManager.instance.player.weaponRate;
        skillPrefabId = data.skillPrefabsId;

        // Finds the pool index of data.projectile by reference; if none matches, prefabId keeps
        // its current value.
        for (int index = 0; index < GameManager.instance.pool.prefabs.Length; index++)
        {
            if (data.projectile == GameManager.instance.pool.prefabs[index])
            {
                prefabId = index;
                break;
            }
        }

        // Overrides the weaponRate built above, dropping data.baseRate and the player's
        // multiplier; id 8 with Character.WeaponRate 1 gives 1.5. Id 0 sets weaponSpeed instead
        // and keeps the computed rate.
        switch (id)
        {
            case 0:
                weaponSpeed = 100 * Character.WeaponSpeed;
                break;
            case 1:
                weaponRate = 4f * Character.WeaponRate;
                break;
            case 2:
                weaponRate = 8f * Character.WeaponRate;
                break;
            case 3:
                weaponRate = 4f * Character.WeaponRate;
                break;
            case 4:
                weaponRate = 4f * Character.WeaponRate;
                break;
            case 5:
                weaponRate = 5f * Character.WeaponRate;
                break;
            case 6:
                weaponRate = 5f * Character.WeaponRate;
                break;
            case 7:
                weaponRate = 5f * Character.WeaponRate;
                break;
            case 8:
                weaponRate = 1.5f * Character.WeaponRate;
                break;
            case 9:
                weaponRate = 5f * Character.WeaponRate;
                break;
            case 10:
                weaponRate = 10f * Character.WeaponRate;
                break;
            case 11:
                weaponRate = 9f * Character.WeaponRate;
                break;
            case 12:
                weaponRate = 4f * Character.WeaponRate;
                break;
            case 13:
                weaponRate = 8f * Character.WeaponRate;
                break;
            default:
                weaponRate = 3f * Character.WeaponRate;
                break;
        }

        player.BroadcastMessage("ApplyGear", SendMessageOptions.DontRequireReceiver);
    }
}
