/*
 * Card that buys and upgrades the base gun and mirrors its level into player.baseWeaponlevel.
 * OnEnable re-finds the gun under the player and shows the next level's text, and
 * BaseGunWeaponClick creates the weapon or levels it up.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_BaseGun : Item
{
    public Weapon_BaseGun weapon_basegun;
    public Transform player;
    public Item itemBase;

    private void Awake()
    {
        icon = GetComponentsInChildren<Image>()[1];
        icon.sprite = data.itemIcon;

        Text[] texts = GetComponentsInChildren<Text>();
        textLevel = texts[0];
        textName = texts[1];
        textDesc = texts[2];
        textName.text = data.itemName;
    }

    private void OnEnable()
    {
        // Runs each time the card is shown and overwrites weapon_basegun with the first active
        // Weapon_BaseGun under player, or null if none is found; the later-pick branch relies on
        // this reference.
        weapon_basegun = player.GetComponentInChildren<Weapon_BaseGun>();
        textLevel.text = "Lv." + (level + 1);
        textDesc.text = string.Format(data.itemDesc, data.damages[level] * 100, data.counts[level]);
    }

    public void BaseGunWeaponClick()
    {
        if (level == 0)
        {
            GameObject newWeapon = new GameObject();
            weapon_basegun = newWeapon.AddComponent<Weapon_BaseGun>();
            weapon_basegun.Init(data);
            weapon_basegun.level++;

            GameManager.instance.player.SpwanItem(gameObject, icon);
            // On the first pick this is set to 1, not incremented; the other branch adds 1 per
            // pick, so it tracks this item's level.
            GameManager.instance.player.baseWeaponlevel = 1;
        }
        else
        {
            float nextDamage = data.baseDamage;
            int nextCount = 0;
            float nextRate = data.baseRate;
            float nextSize = data.baseSize;
            float nextCri = data.baseCri;

            nextDamage += data.baseDamage * data.damages[level];
            nextCount += data.counts[level];
            nextRate *= data.rates[level];
            nextCri += data.cris[level];
            nextSize *= data.sizes[level];

            weapon_basegun.level++;
            weapon_basegun.LevelUp(nextDamage, nextCount, nextRate, nextCri, nextSize);

            GameManager.instance.player.baseWeaponlevel++;
        }

        level++;

        if (level == data.damages.Length)
        {
            GetComponent<Button>().interactable = false;
        }
    }
}
