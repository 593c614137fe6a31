/*
 * Card whose click applies a set of player bonuses once per click: more damage, speed, weapon
 * speed and critical, a 0.7 rate multiplier, +30 maximum health and +1 count. Most of these are
 * mirrored into pluspData. It also creates an empty object under the player named after the item
 * id.
 */
using UnityEngine;
using UnityEngine.UI;

public class Uniqe_bisua : UniqeItem
{
    PlusPlayerData pdata;
    Player player;
    Uniqe_bisua uniBisua;

    void Awake()
    {
        icon = GetComponentsInChildren<Image>()[1];
        icon.sprite = data.itemIcon;

        Text[] texts = GetComponentsInChildren<Text>();
        textName = texts[0];
        textDesc = texts[1];
        textName.text = data.itemName;
    }

    public void OnClick()
    {
        player = GameManager.instance.player;
        pdata = GameManager.instance.player.pluspData;

        GameObject newUniqe = new GameObject();
        newUniqe.name = "uniqe " + data.itemId;
        newUniqe.transform.parent = GameManager.instance.player.transform;
        newUniqe.transform.localPosition = Vector3.zero;

        player.damage += 0.3f;
        player.speed += 0.9f;
        // The live rate is multiplied, but pdata subtracts 0.3; the two agree only when the rate
        // starts at 1.0, giving 0.7.
        player.weaponRate *= 0.7f;
        player.weaponSpeed += 30f;
        player.critical += 30;
        pdata.damage += 0.3f;
        pdata.speed += 0.9f;
        pdata.weaponRate -= 0.3f;
        pdata.weaponSpeed += 30f;
        GameManager.instance.MaxHealth += 30;
        pdata.cri += 30;
        GameManager.instance.player.count += 1;
    }
}
