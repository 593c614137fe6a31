/*
 * A unique-item card. A click takes the pet with the inspector-set prefabId from the PetList above
 * it, moves it under the PetBox object at unit scale and the player's position, then resets the
 * card's local position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_RobotAris : UniqeItem
{
    public int prefabId;
    public GameObject petbox;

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

        // The true argument lets the search find a PetList on an inactive parent.
        petlist = GetComponentInParent<PetList>(true);
    }

    public void OnClick()
    {
        Transform pet = petlist.Get(prefabId).transform;

        pet.parent = GameObject.Find("PetBox").transform;
        pet.localScale = Vector3.one;

        pet.position = GameManager.instance.player.transform.position;
        transform.localPosition = Vector3.zero;
    }
}
