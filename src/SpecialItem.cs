/*
 * Base special-item card. Awake takes the icon from the second Image under it and the name and
 * description labels from the first two Texts, then sets the icon and name from data. Each enable
 * refreshes the description.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialItem : MonoBehaviour
{
    public ItemData data;

    public SpecialWeapon weapon;

    public Image icon;
    public Text textName;
    public Text textDesc;

    public Player player;

    public void Awake()
    {
        icon = GetComponentsInChildren<Image>()[1];
        icon.sprite = data.itemIcon;

        Text[] texts = GetComponentsInChildren<Text>();
        textName = texts[0];
        textDesc = texts[1];

        textName.text = data.itemName;
    }

    private void OnEnable()
    {
        // Format with no arguments still parses itemDesc as a format string, so any braces in it
        // must be doubled.
        textDesc.text = string.Format(data.itemDesc);
    }

    

}
