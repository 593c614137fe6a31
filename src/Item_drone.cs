/*
 * A special-item card that works like Item_RobotAris. A click takes pet prefabId from the PetList
 * above it, places it under PetBox at the player's position and unit scale, and resets the card's
 * local position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_drone : SpecialItem
{
    public int prefabId;
    public PetList petlist;

    public void Awake()
    {
        icon = GetComponentsInChildren<Image>()[1];
        icon.sprite = data.itemIcon;

        Text[] texts = GetComponentsInChildren<Text>();

        Debug.Log(texts[0]);
        Debug.Log(texts[1]);

        textName = texts[0];
        textDesc = texts[1];

        textName.text = data.itemName;

        petlist = GetComponentInParent<PetList>(true);
    }

    public void OnClick()
    {
        Transform pet = petlist.Get(prefabId).transform;

        // GameObject.Find only sees active objects, so PetBox must be active in the scene when the
        // card is clicked.
        pet.parent = GameObject.Find("PetBox").transform;
        pet.localScale = Vector3.one;

        pet.position = GameManager.instance.player.transform.position;
        transform.localPosition = Vector3.zero;
    }

}
