/*
 * Stores items and their icons in fixed slots. AddItem overwrites the given slot and raises
 * itemCount, which LevelUp compares with maxitemCount.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryManager : MonoBehaviour
{

    public int maxitemCount = 8;
    public int itemCount;
    /// <summary>
    /// A capacity of 8 creates no elements, so the indexer in AddItem needs the slots to be filled
    /// in beforehand.
    /// </summary>
    public List<GameObject> itemSlots = new List<GameObject>(8);
    public List<Image> imageUISlot = new List<Image>(8);
    public void AddItem(int slotIndex, GameObject item, Image image)
    {
        itemSlots[slotIndex] = item;
        imageUISlot[slotIndex].sprite = image.sprite;

        itemCount++;
    }
}
