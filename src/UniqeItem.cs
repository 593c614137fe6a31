/*
 * Base card for unique items. Awake takes the second Image and the first two Text components among
 * children and fills the icon and name from data. Each enable rewrites the description.
 */
using UnityEngine;
using UnityEngine.UI;

public class UniqeItem : MonoBehaviour
{
    public ItemData data;

    public Image icon;
    public Text textName;
    public Text textDesc;



    public void Awake()
    {
        icon = GetComponentsInChildren<Image>()[1];
        icon.sprite = data.itemIcon;

        Text[] texts = GetComponentsInChildren<Text>();
        textName = texts[0];
        textDesc = texts[1];
        textName.text = data.itemName;
    }


    void OnEnable()
    {
        // With no arguments, any braces in itemDesc must be doubled, or string.Format throws.
        textDesc.text = string.Format(data.itemDesc);

    }
}
