/*
 * Drives the level-up panel. Show picks the choices, scales the panel up and pauses through
 * GameManager, while Hide scales it to zero and resumes. Next hides every choice and then shows
 * three distinct random ones. Once the inventory is full they are drawn from its slot objects, and
 * otherwise from the panel's own Item children. A choice already at its last level is replaced by
 * the fifth Item child.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelUp : MonoBehaviour
{
    RectTransform rect;
    public Item[] items;
    public List<GameObject> getItem = new List<GameObject>();

    public InventoryManager inven;

    private void Awake()
    {
        rect = GetComponent<RectTransform>();
    }


    void Start()
    {
        // Inactive children are included, since choices stay hidden between level-ups.
        items = GetComponentsInChildren<Item>(true);
    }

    public void Show()
    {
        Next();

        // Scale, not SetActive, shows and hides the panel, so the object stays active.
        rect.localScale = Vector3.one;
        GameManager.instance.Stop();

        AudioManager.instance.PlaySfx(AudioManager.Sfx.LevelUp);
    }

    public void Hide()
    {
        rect.localScale = Vector3.zero;
        GameManager.instance.resume();

        AudioManager.instance.PlaySfx(AudioManager.Sfx.select);
    }

    public void Select(int index)
    {
        items[index].OnClick();
    }

    void Next()
    {
        foreach (Item item in items)
        {
            // Assigning the list copies the reference, so getItem points at the inventory's own
            // list rather than a copy.
            getItem = inven.itemSlots;
            item.gameObject.SetActive(false);
        }

        if (inven.itemCount == inven.maxitemCount)
        {
            //아이템 슬롯 가득찼으면 활성화
            int[] randNum = new int[3];

            // Rerolls until all three indices differ, so this needs at least three candidates or
            // the loop never ends.
            do
            {
                randNum[0] = Random.Range(0, getItem.Count);
                randNum[1] = Random.Range(0, getItem.Count);
                randNum[2] = Random.Range(0, getItem.Count);
            }
            while (randNum[0] == randNum[1] || randNum[1] == randNum[2] || randNum[0] == randNum[2]);

            for (int i = 0; i < randNum.Length; i++)
            {
                GameObject item = getItem[randNum[i]];
                Item slotItem = item.GetComponent<Item>();

                if (!getItem.Contains(item))
                {
                    return;
                }

                // An item is maxed when its level equals the length of damages. For example, with
                // four damage entries an item at level 4 is swapped for the fifth child.
                if (slotItem.level == slotItem.data.damages.Length)
                {
                    items[4].gameObject.SetActive(true);
                }
                else
                {
                    slotItem.gameObject.SetActive(true);
                }

            }
        }
        else
        {
            int[] ranNum = new int[3];

            do
            {
                ranNum[0] = Random.Range(0, items.Length);
                ranNum[1] = Random.Range(0, items.Length);
                ranNum[2] = Random.Range(0, items.Length);
            }while (ranNum[0] == ranNum[1] || ranNum[1] == ranNum[2] || ranNum[0] == ranNum[2]);

            for (int i = 0; i < ranNum.Length; i++)
            {
                Item ranitem = items[ranNum[i]];
    
                if (ranitem.level == ranitem.data.damages.Length)
                {
                    items[4].gameObject.SetActive(true);
                }
                else
                {
                    ranitem.gameObject.SetActive(true);
                }

            }

        }


    }
}
