/*
 * Card for gear items: Awake fills its icon and name from data. OnClick creates a new
 * Special_selgear object for the seven listed gear types and initialises it from data. Any other
 * item type does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Special_gear : SpecialItem
{
    Special_selgear spGear;

    public void Awake()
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
        switch (data.itemType)
        {
            case ItemData.ItemType.Glove:
            case ItemData.ItemType.Shoe:
            case ItemData.ItemType.hat:
            case ItemData.ItemType.Bag:
            case ItemData.ItemType.Neck:
            case ItemData.ItemType.Watch:
            case ItemData.ItemType.Charm:
                // Every click creates another object, so repeated clicks stack the bonus.
                GameObject newSpGear = new GameObject();
                spGear = newSpGear.AddComponent<Special_selgear>();
                spGear.Init(data);
                break;

        }

    }
}
