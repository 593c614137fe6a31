/*
 * Same card behaviour as Special_Gehenna, but it draws pets 0 to 2. It looks up the PetList among
 * inactive parents as well, and takes the player reference in Start rather than Awake. Each click
 * places the chosen pet under PetBox at the player's position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Special_abydos : SpecialItem
{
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

        // The true argument lets inactive parent objects be found too.
        petlist = GetComponentInParent<PetList>(true);
    }

    public void Start()
    {
        player = GameManager.instance.player;
    }

    public void OnClick()
    {
        // The integer Range excludes 3, giving 0, 1 or 2.
        int rndSpotId = Random.Range(0, 3);
        Transform pet = petlist.Get(rndSpotId).transform;
        pet.parent = GameObject.Find("PetBox").transform;
        // Scale is reset after reparenting, before the pet is moved to the player.
        pet.localScale = Vector3.one;
        pet.position = GameManager.instance.player.transform.position;
        transform.localPosition = Vector3.zero;
        
    }
}
