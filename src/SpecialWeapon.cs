/*
 * Holds weapon stats computed once in Init from an ItemData entry, the static Character
 * multipliers and the player's current multipliers. Init attaches the object to the player at its
 * local origin and resolves prefabId by finding data.projectile in the pool's prefab array. Update
 * only returns early while the game is not live. Awake needs GameManager.instance.player to be
 * assigned already.
 */
using UnityEngine;

public class SpecialWeapon : MonoBehaviour
{
    public int id;
    public int prefabId;
    public int skillPrefabId;
    public float damage = 1f;
    public float perDamage = 1f;
    public int count;
    public float speed;
    public float timer;
    public float critical = 1f;
    public float size = 1f;
    public float weaponSpeed;
    public float weaponRate;


    public Player player;
    void Awake()
    {
        player = GameManager.instance.player;
    }

    void Update()
    {
        if (!GameManager.instance.isLive)
            return;

    }
    public void Init(ItemData data)
    {
        // Basic Set
        name = "Special " + data.itemId;
        transform.parent = player.transform;
        transform.localPosition = Vector3.zero;

        // Property Set
        id = data.itemId;
        // Example: baseDamage 10 × Character.Damage 1.2 × player.damage 1.5 = 18.
        damage = data.baseDamage * Character.Damage * GameManager.instance.player.damage;
        perDamage = Character.Damage * GameManager.instance.player.damage;
        count = data.baseCount + GameManager.instance.player.count;
        // Base and character critical are added before scaling, for example (5 + 10) × 1 = 15.
        critical = (data.baseCri +  Character.Critical) * GameManager.instance.player.critical;
        size = data.baseSize * Character.Size * GameManager.instance.player.size;
        weaponSpeed = data.baseSpeed * Character.WeaponSpeed * GameManager.instance.player.weaponSpeed;
        weaponRate = data.baseRate * Character.WeaponRate * GameManager.instance.player.weaponRate;
        skillPrefabId = data.skillPrefabsId;

        // This compares object references and stops at the first match; if nothing matches,
        // prefabId keeps its previous value, 0 by default.
        for (int i = 0; i < GameManager.instance.pool.prefabs.Length; i++)
        {
            if (data.projectile == GameManager.instance.pool.prefabs[i])
            {
                prefabId = i;

                break;
            }
        }
    }

}
