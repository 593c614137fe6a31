/*
 * Lets one level-up card buy and upgrade a Weapon_Aru. The first click creates the weapon, and
 * later clicks send it stats rebuilt from data's base values and per-level arrays. Start makes
 * every click also hide the parent LevelUp. level counts the picks made and indexes those arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Aru : Item
{
    public Weapon_Aru weapon_aru;

    Button button;
    LevelUp levelup;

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

    private void Start()
    {
        levelup = GetComponentInParent<LevelUp>();
        button = GetComponent<Button>();
        button.onClick.AddListener(AddClick);
    }

    public void AddClick()
    {
        levelup.Hide();
    }

    private void OnEnable()
    {
        textLevel.text = "Lv." + (level + 1);
        // {0} gets the next pick's damage bonus as a percent and {1} gets its count, so
        // damages[level] 0.25 shows 25.
        textDesc.text = string.Format(data.itemDesc, data.damages[level] * 100, data.counts[level]);
    }


    public void AruWeaponClick()
    {
        if (level == 0)
        {
            GameObject newWeapon = new GameObject();
            weapon_aru = newWeapon.AddComponent<Weapon_Aru>();
            weapon_aru.Init(data);
            weapon_aru.level++;

            GameManager.instance.player.SpwanItem(gameObject, icon);
        }
        else
        {
            float nextDamage = data.baseDamage;
            int nextCount = 0;
            float nextRate = data.baseRate;
            float nextSize = data.baseSize;
            float nextCri = data.baseCri;

            // Each pick restarts from the base values, so an array entry is the whole bonus at
            // that level: baseDamage 10 with damages[level] 0.3 gives 13.
            nextDamage += data.baseDamage * data.damages[level];
            nextCount += data.counts[level];
            nextRate *= data.rates[level];
            nextCri += data.cris[level];
            nextSize *= data.sizes[level];

            weapon_aru.level++;
            weapon_aru.LevelUp(nextDamage, nextCount, nextRate, nextCri, nextSize);
        }

        level++;

        if (level == data.damages.Length)
        {
            GetComponent<Button>().interactable = false;
        }
    }
}
