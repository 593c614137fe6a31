/*
 * Card that buys and upgrades a Weapon_Nonomi and, on the first pick only, also raises the
 * player's pluspData.damage. Awake binds the icon and texts, OnEnable shows the next level, and
 * NonomiWeaponClick creates or levels the weapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Nonomi : Item
{
    public Weapon_Nonomi weapon_nonomi;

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
        // Shows level + 1 because level counts the picks already made.
        textLevel.text = "Lv." + (level + 1);
        textDesc.text = string.Format(data.itemDesc, data.damages[level] * 100, data.counts[level]);
    }

    public void NonomiWeaponClick()
    {
        if (level == 0)
        {
            GameObject newWeapon = new GameObject();
            weapon_nonomi = newWeapon.AddComponent<Weapon_Nonomi>();
            weapon_nonomi.Init(data);
            weapon_nonomi.level++;

            // Added once, when the weapon is first taken; later picks leave it as is.
            GameManager.instance.player.pluspData.damage += 0.2f;

            GameManager.instance.player.SpwanItem(gameObject, icon);
        }
        else
        {
            float nextDamage = data.baseDamage;
            int nextCount = 0;
            float nextRate = data.baseRate;
            float nextSize = data.baseSize;
            float nextCri = data.baseCri;

            // Rebuilt from baseDamage each time rather than from the weapon's current damage: 10
            // with damages[level] 0.5 gives 15.
            nextDamage += data.baseDamage * data.damages[level];
            nextCount += data.counts[level];
            nextRate *= data.rates[level];
            nextCri += data.cris[level];
            nextSize *= data.sizes[level];

            weapon_nonomi.level++;
            weapon_nonomi.LevelUp(nextDamage, nextCount, nextRate, nextCri, nextSize);
        }

        level++;

        if (level == data.damages.Length)
        {
            GetComponent<Button>().interactable = false;
        }
    }
}
