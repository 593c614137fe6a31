/*
 * Buys and upgrades a Weapon_Mutsuki through a level-up card. Awake fills in the icon and texts,
 * and OnEnable shows the next level's stats. MutsukiWeaponClick either creates the weapon on the
 * first pick or passes it stats rebuilt from data. Start wires each click to also hide the parent
 * LevelUp.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Mutsuki : Item
{
    public Weapon_Mutsuki weapon_mutsuki;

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
        textDesc.text = string.Format(data.itemDesc, data.damages[level] * 100, data.counts[level]);
    }

    public void MutsukiWeaponClick()
    {
        if (level == 0)
        {
            GameObject newWeapon = new GameObject();
            weapon_mutsuki = newWeapon.AddComponent<Weapon_Mutsuki>();
            // Init reads data for the weapon's starting stats; the weapon's level then goes from 0
            // to 1, matching this item's level after the click.
            weapon_mutsuki.Init(data);
            weapon_mutsuki.level++;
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
            // Size scales baseSize: 1.0 with sizes[level] 1.2 gives 1.2.
            nextSize *= data.sizes[level];

            weapon_mutsuki.level++;
            weapon_mutsuki.LevelUp(nextDamage, nextCount, nextRate, nextCri, nextSize);
        }

        level++;

        // Disabling the button stops further picks at the last array index.
        if (level == data.damages.Length)
        {
            GetComponent<Button>().interactable = false;
        }
    }
}
