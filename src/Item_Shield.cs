/*
 * Card for buying and upgrading a Weapon_Shield. It works like the other item cards, except that
 * later picks scale data.baseSpeed by speeds and pass it where the others pass rate. The weapon's
 * level rises after SpwanItem on the first pick and after LevelUp on later ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Shield : Item
{
    public Weapon_Shield weapon_shield;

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
        // {0} is damages[level] × 100, a percent, and {1} is counts[level].
        textDesc.text = string.Format(data.itemDesc, data.damages[level] * 100, data.counts[level]);
    }

    public void ShieldClick()
    {
        if (level == 0)
        {
            GameObject newWeapon = new GameObject();
            weapon_shield = newWeapon.AddComponent<Weapon_Shield>();
            weapon_shield.Init(data);
            GameManager.instance.player.SpwanItem(gameObject, icon);
            weapon_shield.level += 1;
        }
        else
        {
            float nextDamage = data.baseDamage;
            int nextCount = 0;
            // The shield scales baseSpeed by speeds in place of rate.
            float nextSpeed = data.baseSpeed;
            float nextSize = data.baseSize;
            float nextCri = data.baseCri;

            nextDamage += data.baseDamage * data.damages[level];
            nextCount += data.counts[level];
            // Multiplicative: baseSpeed 100 with speeds[level] 1.5 gives 150.
            nextSpeed *= data.speeds[level];
            nextCri += data.cris[level];
            nextSize *= data.sizes[level];

            weapon_shield.LevelUp(nextDamage, nextCount, nextSpeed, nextCri, nextSize);
            weapon_shield.level += 1;
        }

        level++;

        // level equal to damages.Length means every entry has been used, so the button is
        // disabled.
        if (level == data.damages.Length)
        {
            GetComponent<Button>().interactable = false;
        }
    }
}
