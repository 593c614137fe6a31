/*
 * A special-item card. A click builds a new object, adds and initializes a Special_shavel on it,
 * names it "sp " plus the item id, and attaches it at the player's origin.
 */
using UnityEngine;

public class Item_Shavel : SpecialItem
{
    Special_shavel spShavel;

    public void OnClick()
    {
        GameObject newWeapon = new GameObject();
        spShavel = newWeapon.AddComponent<Special_shavel>();
        spShavel.Init();

        newWeapon.name = "sp " + data.itemId;
        newWeapon.transform.parent = GameManager.instance.player.transform;
        newWeapon.transform.localPosition = Vector3.zero;
    }
}
