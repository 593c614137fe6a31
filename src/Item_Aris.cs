/*
 * Level-up choice for one weapon. It shows the next level's text, and each pick either creates the
 * weapon with a critical bonus or upgrades it from the item data's per-level tables. Awake reads
 * the icon and the three texts by child order, Start wires the button to close the LevelUp panel,
 * and OnEnable refreshes the texts each time the choice appears. When the level reaches the length
 * of the damage table, the choice is disabled and a max-level effect is attached to the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Aris : Item
{
    public Weapon_Aris weapon_aris;
    Button button;
    LevelUp levelup;
    void Awake()
    {
        icon = GetComponentsInChildren<Image>()[1];
        icon.sprite = data.itemIcon;
        Text[] texts = GetComponentsInChildren<Text>();
        // Text order among the children decides which field is level, name and description.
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
        // Level counts the picks made, so the label shows the level the next pick reaches; level 0
        // shows Lv.1.
        textLevel.text = "Lv." + (level + 1);
        // Example: damages[level] 0.3 appears as 30 in the description's first placeholder.
        textDesc.text = string.Format(data.itemDesc, data.damages[level] * 100, data.sizes[level]);
    }

    public void ArisWeaponClick()
    {
        if (level == 0)
        {
            GameObject newWeapon = new GameObject();
            weapon_aris = newWeapon.AddComponent<Weapon_Aris>();
            weapon_aris.Init(data);

            // The first pick adds 15 both to the stored critical bonus and to the player's current
            // critical value.
            GameManager.instance.player.pluspData.cri += 15;
            GameManager.instance.player.critical += 15;
            weapon_aris.level++;
            GameManager.instance.player.SpwanItem(gameObject, icon);



        }
        else
        {
            // Stats are rebuilt from the base values at every level instead of being added to the
            // last level's stats: baseDamage 10 with damages[level] 0.5 gives 15, and baseRate 1
            // with rates[level] 0.8 gives 0.8.
            float nextDamage = data.baseDamage;
            int nextCount = 0;
            float nextRate = data.baseRate;
            float nextSize = data.baseSize;
            float nextCri = data.baseCri;
            nextDamage += data.baseDamage * data.damages[level];
            // Count is only the table entry, with no base value added.
            nextCount += data.counts[level];
            nextRate *= data.rates[level];
            nextCri += data.cris[level];
            nextSize *= data.sizes[level];

            weapon_aris.LevelUp(nextDamage, nextCount, nextRate, nextCri, nextSize);
            weapon_aris.level++;
        }

        level++;
        // With a four-entry damage table, the fourth pick reaches level 4 and disables the button.
        if (level == data.damages.Length)
        {
            Transform maxLevelEffect = GameManager.instance.effectPool.Get(2).transform;
            // Parented to the player at local zero, so the effect follows the player.
            maxLevelEffect.parent = GameManager.instance.player.transform;
            maxLevelEffect.localPosition = Vector3.zero;
            GetComponent<Button>().interactable = false;
        }
    }
}
