/*
 * A unique-item card. A click takes prefab 29 from the game's pool and parents it to the player at
 * zero offset, so the aura moves with the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_MariAura : UniqeItem
{
    public int prefabId = 29;

    
    Bullet_MariAura bulletmari;

    private void Awake()
    {
        // As in the other cards, the icon is the second Image under this object.
        icon = GetComponentsInChildren<Image>()[1];
        icon.sprite = data.itemIcon;

        Text[] texts = GetComponentsInChildren<Text>();
        textName = texts[0];
        textDesc = texts[1];

        textName.text = data.itemName;
    }

    public void OnMariClick()
    {
        Transform aura = GameManager.instance.pool.Get(prefabId).transform;

        aura.parent = GameManager.instance.player.transform;
        aura.localPosition = Vector3.zero;
    }
}
