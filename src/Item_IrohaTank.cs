/*
 * A unique-item card. A click takes pet prefab 10 from the PetList above it, parents the pet to
 * the scene object named PetBox at unit scale, places it at the player, and resets the card's own
 * local position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_IrohaTank : UniqeItem
{
    int prefabId = 10;

    public PetList petlist;

    public void Awake()
    {
        // The Image at index 1 is used, not index 0. The first two Texts found must be the name
        // and description labels.
        icon = GetComponentsInChildren<Image>()[1];
        icon.sprite = data.itemIcon;

        Text[] texts = GetComponentsInChildren<Text>();
        textName = texts[0];
        textDesc = texts[1];

        textName.text = data.itemName;

        
        petlist = GetComponentInParent<PetList>(true);    
    }

    public void OnIrohaTankClick()
    {
        Transform pet = petlist.Get(prefabId).transform;

        pet.parent = GameObject.Find("PetBox").transform;
        pet.localScale = Vector3.one;

        pet.position = GameManager.instance.player.transform.position;
        transform.localPosition = Vector3.zero;
    }
}
