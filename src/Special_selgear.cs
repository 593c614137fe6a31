/*
 * Init names the object, puts it under the player at local zero and records the type. It then
 * applies that type's stat change once through ApplySpGear. Most helpers change both the live
 * Player value and its pluspData counterpart. Types without a case in the switch, such as Neck,
 * change nothing.
 */
using UnityEngine;

public class Special_selgear : MonoBehaviour
{
    public ItemData.ItemType type;
    public void Init(ItemData data)
    {
        // Basic Set
        name = "SpGear " + data.itemId;
        transform.parent = GameManager.instance.player.transform;
        transform.localPosition = Vector3.zero;

        // Property Set
        type = data.itemType;
        ApplySpGear();
    }

    public void ApplySpGear()
    {
        switch (type)
        {
            case ItemData.ItemType.Glove:
                RateUp();
                break;
            case ItemData.ItemType.Shoe:
                SpeedUp();
                break;
            case ItemData.ItemType.Charm:
                SizeUp();
                break;
            case ItemData.ItemType.Bag:
                HealthUp();
                break;
            case ItemData.ItemType.hat:
                DamageUp();
                break;
            case ItemData.ItemType.Watch:
                CriticalUp();
                break;
        }

    } 

    void RateUp()
    {
        Player player = GameManager.instance.player;
        // Example: rate 1.0 becomes 0.8 and weapon speed 100 becomes 120, while pluspData changes
        // by the fixed amounts -0.2 and +20.
        player.weaponRate *=0.8f;
        player.weaponSpeed *= 1.2f;
        player.pluspData.weaponRate -= 0.2f;
        player.pluspData.weaponSpeed +=20;
    }

    void SpeedUp()
    {
        Player player = GameManager.instance.player;
        // Multiplicative, for example speed 3 becomes 4.5; pluspData gets a flat 1.5.
        player.speed *= 1.5f;
        player.pluspData.speed += 1.5f;
    }
    void SizeUp()
    {
        Player player = GameManager.instance.player;
        player.size *= 1.5f;
        // The scale is set to an absolute 1.5 on x and y with z 0, not multiplied.
        player.transform.localScale = new Vector3(1.5f, 1.5f, 0);
        player.pluspData.size += 0.5f;
    }

    void HealthUp()
    {
        // Maximum health lives on GameManager, not on Player, and no pluspData value changes.
        GameManager.instance.MaxHealth += 50;
    }

    void DamageUp()
    {
        Player player = GameManager.instance.player;
        // Additive, for example damage 1.0 becomes 1.2.
        player.damage += 0.2f;
        player.pluspData.damage += 0.2f;
    }

    void CriticalUp()
    {
        Player player = GameManager.instance.player;
        // Adds 20 to both the live critical and the pluspData record.
        player.critical += 20;
        player.pluspData.cri +=20f;
    }

}
