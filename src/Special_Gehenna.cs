/*
 * Card whose Awake fills its icon and name from data. OnClick takes a random pet from entries 4 to
 * 6 of the parent PetList. It moves the pet under the PetBox object at the player's position with
 * unit scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Special_Gehenna : SpecialItem
{
    PetList petlist;
    void Awake()
    {
        // Index 1 skips the first Image, which GetComponentsInChildren returns from this object
        // itself when it has one.
        icon = GetComponentsInChildren<Image>()[1];
        icon.sprite = data.itemIcon;

        player = GameManager.instance.player;

        Text[] texts = GetComponentsInChildren<Text>();
        textName = texts[0];
        textDesc = texts[1];
        textName.text = data.itemName;

        petlist = GetComponentInParent<PetList>();
    }

    public void OnClick()
    {
        // The integer Range excludes its upper bound, so the result is 4, 5 or 6.
        int rndSpotId = Random.Range(4,7);
        Transform pet = petlist.Get(rndSpotId).transform;
        pet.parent = GameObject.Find("PetBox").transform;
        pet.position = GameManager.instance.player.transform.position;
        // This resets the card's own position, not the pet's.
        transform.localPosition = Vector3.zero;
        pet.localScale = Vector3.one;
    }
}
