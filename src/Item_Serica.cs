/*
 * Card for buying and upgrading a Weapon_Serica. Awake binds its icon and texts, and OnEnable
 * shows the next level's text. SericaClick creates the weapon on the first pick and sends it stats
 * rebuilt from data afterward.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Serica : Item
{
    public Weapon_Serica weapon_serica;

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
        textLevel.text = "Lv." + (level + 1);
        textDesc.text = string.Format(data.itemDesc, data.damages[level] * 100, data.counts[level]);
    }


    public void SericaClick()
    {
        if (level == 0)
        {
            GameObject newWeapon = new GameObject();
            weapon_serica = newWeapon.AddComponent<Weapon_Serica>();
            weapon_serica.Init(data);
            weapon_serica.level++;

            // Hands this card and its icon to the player, on the first pick only.
            GameManager.instance.player.SpwanItem(gameObject, icon);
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

            weapon_serica.level++;
            // weapon_serica is typed as Weapon_Serica, so this binds to that class's LevelUp if it
            // declares one; Weapon.LevelUp is not virtual.
            weapon_serica.LevelUp(nextDamage, nextCount, nextRate, nextCri, nextSize);
        }

        level++;

        if (level == data.damages.Length)
        {
            GetComponent<Button>().interactable = false;
        }
    }
}
