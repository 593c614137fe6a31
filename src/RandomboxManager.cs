/*
 * Runs the box reward panel. Blue, Gold and Pink show a box prompt and pause the game; the
 * matching click handler then shows the panel and draws cards. A blue draw reveals one special
 * card not yet held, a gold draw reveals two different ones, and a pink draw reveals one unique
 * card and, five seconds later, hides the box animation and resumes the game. Each draw first
 * hides all cards of its kind, then records the pick in the held list and copies its icon into the
 * next UI slot. When the caps of six special or three unique picks are reached, or every card is
 * held, the draw closes the panel and resumes the game instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RandomboxManager : MonoBehaviour
{
    /// <summary>
    /// Counts of picks made, checked against maxsp and maxuni. They rise in step with the slot
    /// indexes, and nothing here resets them.
    /// </summary>
    int specialIndex;
    int uniqeIndex;

    public int spUiSlotindex;
    public int uniUiSlotindex;
    public RectTransform rect;

    /// <summary>
    /// Cards already picked. The draws compare against this list, so a held card is not offered
    /// again.
    /// </summary>
    public List<SpecialItem> specialItemSlots = new List<SpecialItem>();
    private int maxsp = 6;

    public List<UniqeItem> uniqItemSlots = new List<UniqeItem>();
    private int maxuni = 3;

    public SpecialItem[] spItem;
    public UniqeItem[] uniqeItem;

    /// <summary>
    /// The 10 and 5 are only initial capacities. Any index passed to the add methods must refer to
    /// a slot that is actually assigned.
    /// </summary>
    public List<Image> specialimageUISlot = new List<Image>(10);
    public List<Image> uniqeimageUISlot = new List<Image>(5);
    public List<Transform> uniqBoximage = new List<Transform>();

    public GameObject[] boxClick;
    public GameObject boxAnimation;

    private void Awake()
    {
        rect = GetComponent<RectTransform>();
        // The true argument also collects inactive cards, since cards stay hidden until drawn.
        spItem = GetComponentsInChildren<SpecialItem>(true);
        uniqeItem = GetComponentsInChildren<UniqeItem>(true);
    }

    /// <summary>
    /// Appends the card to the held list and shows its icon in the UI slot at index. Callers pass
    /// spUiSlotindex, and because it rises here, the next call fills the following slot.
    /// </summary>
    public void AddSpecialItem(int index, SpecialItem item, Image image)
    {
        specialItemSlots.Add(item);

        specialimageUISlot[index].sprite = image.sprite;
        specialimageUISlot[index].gameObject.transform.localScale = Vector3.one;

        specialIndex++;
        spUiSlotindex++;
    }

    /// <summary>
    /// Works like AddSpecialItem for unique cards, except that scale one is set on the slot's entry
    /// in uniqBoximage rather than on the icon image.
    /// </summary>
    public void AddUniqeItem(int index, UniqeItem item, Image image)
    {
        uniqItemSlots.Add(item);

        uniqeimageUISlot[index].sprite = image.sprite;
        uniqBoximage[index].localScale = Vector3.one;
        Debug.Log(uniqBoximage[index]);

        uniUiSlotindex++;
        uniqeIndex++;
    }

    public void Show()
    {
        Debug.Log(" show;");

        rect.localScale = Vector3.one;

        GameManager.instance.Stop();
        AudioManager.instance.PlaySfx(AudioManager.Sfx.LevelUp);
    }

    /// <summary>
    /// Scale zero hides the panel but leaves the object active, so PinkAni keeps running after a
    /// capped or full pink draw calls this.
    /// </summary>
    public void Hide()
    {
        rect.localScale = Vector3.zero;
        GameManager.instance.resume();
        AudioManager.instance.PlaySfx(AudioManager.Sfx.select);
    }

    /// <summary>
    /// boxClick is indexed blue 0, gold 1, pink 2. Each opener shows its prompt and pauses the game
    /// until Hide or the end of PinkAni resumes it.
    /// </summary>
    public void Blue()
    {
        boxClick[0].gameObject.SetActive(true);
        GameManager.instance.Stop();
    }
    public void Gold()
    {
        boxClick[1].gameObject.SetActive(true);
        GameManager.instance.Stop();
    }
    public void Pink()
    {
        boxClick[2].gameObject.SetActive(true);
        GameManager.instance.Stop();
    }
    /// <summary>
    /// Shows the panel like Show does, but without pausing again, since Blue already paused the
    /// game.
    /// </summary>
    public void BlueItemClick()
    {
        rect.localScale = Vector3.one;
        BlueItem();
        AudioManager.instance.PlaySfx(AudioManager.Sfx.LevelUp);
    }

    public void GoldItemClick()
    {
        rect.localScale = Vector3.one;
        GoldItem();
        AudioManager.instance.PlaySfx(AudioManager.Sfx.LevelUp);
    }

    /// <summary>
    /// Only the pink path resumes the game on its own, at the end of PinkAni.
    /// </summary>
    public void PinkItemClick()
    {
        rect.localScale = Vector3.one;
        StartCoroutine(PinkAni());
        AudioManager.instance.PlaySfx(AudioManager.Sfx.Pink);
    }

    /// <summary>
    /// The draw happens at once; the five-second wait only delays hiding boxAnimation and resuming
    /// the game.
    /// </summary>
    IEnumerator PinkAni()
    {
        PinkItem();
        yield return new WaitForSeconds(5f);
        boxAnimation.SetActive(false);
        GameManager.instance.resume();
    }

    /// <summary>
    /// Hides every card, then reveals one unheld card. With none held, any card is taken at once.
    /// Otherwise the loop rerolls until it hits an unheld card, which must exist because a full
    /// collection returned above. With 6 cards and 4 held, each roll succeeds with chance 2 in 6.
    /// </summary>
    public void BlueItem()
    {
        foreach (SpecialItem item in spItem)
        {
            item.gameObject.SetActive(false);
        }
        
        rect.localScale = Vector3.one;
         if (specialItemSlots.Count == 0)
         {
             // Integer Random.Range excludes its upper bound, so random lies from 0 to Length
             // minus 1.
             int random = UnityEngine.Random.Range(0, spItem.Length);
             SpecialItem ranitem = spItem[random];
             ranitem.gameObject.SetActive(true);
             AddSpecialItem(spUiSlotindex, ranitem, ranitem.icon);
             return;
         }
         // With every card held there is nothing to draw.
         if (specialItemSlots.Count == spItem.Length)
         {
             Hide();
             return;
         }
         do
         {
             int random = UnityEngine.Random.Range(0, spItem.Length);

             // Equals here matches the same card object, so only the exact held instance is
             // rejected.
             if (specialItemSlots.Any(item => item.Equals(spItem[random])))
             {
                 continue;
             }
             else
             {
                 // The cap is checked after an unheld card is found. A capped draw closes the panel
                 // and resumes the game, as a card click would.
                 if (specialIndex >= maxsp)
                 {
                     Hide();
                     return;
                 }
                 spItem[random].gameObject.SetActive(true);
                 AddSpecialItem(spUiSlotindex, spItem[random], spItem[random].icon);
                 break;
             }
         } while (true);
    }

    /// <summary>
    /// Reveals two different unheld cards for a gold box and adds both to consecutive UI slots.
    /// </summary>
    void GoldItem()
    {
        foreach (SpecialItem item in spItem)
        {
            item.gameObject.SetActive(false);
        }

        rect.localScale = Vector3.one;
        if (specialItemSlots.Count == 0)
        {
            int[] pick = new int[2];

            // When nothing is held, the only rule is that the two indexes differ, so spItem needs
            // at least two cards for this loop to finish.
            do
            {
                pick[0] = UnityEngine.Random.Range(0, spItem.Length);
                pick[1] = UnityEngine.Random.Range(0, spItem.Length);
            } while (pick[0] == pick[1]);

            SpecialItem ran1 = spItem[pick[0]];
            SpecialItem ran2 = spItem[pick[1]];

            ran1.gameObject.SetActive(true);
            ran2.gameObject.SetActive(true);

            AddSpecialItem(spUiSlotindex, ran1, ran1.icon);
            // The first add raised spUiSlotindex, so this card lands in the next slot.
            AddSpecialItem(spUiSlotindex, ran2, ran2.icon);
            return;
        }

        // Two unheld cards are needed, or the draw below would never end.
        if (spItem.Length - specialItemSlots.Count < 2)
        {
            Hide();
            return;
        }

        int[] ran = new int[2];
        // Both indexes are rerolled together until they differ and neither card is held. With 6
        // cards and 2 held, a roll passes with chance 4/6 times 3/6, which is one in three.
        while(true)
        {
            ran[0] = UnityEngine.Random.Range(0, spItem.Length);
            ran[1] = UnityEngine.Random.Range(0, spItem.Length);

            if (ran[0] != ran[1])
            {
                if(!specialItemSlots.Any(item => item.Equals(spItem[ran[0]])))
                {
                    if (!specialItemSlots.Any(item => item.Equals(spItem[ran[1]])))
                    {
                        break;
                    }
                }
            }
            else
            {
                continue;
            }
        }
        {
            // Both cards must fit under maxsp. At specialIndex 5, 5 + 2 is 7, which is above 6, so
            // the panel closes even though one slot is left.
            if (specialIndex + 2 > maxsp)
            {
                Hide();
                return;
            }

            spItem[ran[0]].gameObject.SetActive(true);
            spItem[ran[1]].gameObject.SetActive(true);

            AddSpecialItem(spUiSlotindex, spItem[ran[0]], spItem[ran[0]].icon);
            AddSpecialItem(spUiSlotindex, spItem[ran[1]], spItem[ran[1]].icon);
        }
    }

    /// <summary>
    /// The unique-card version of BlueItem, capped by maxuni.
    /// </summary>
    void PinkItem()
    {
        foreach (UniqeItem item in uniqeItem)
        {
            item.gameObject.SetActive(false);
        }

        rect.localScale = Vector3.one;
        if (uniqItemSlots.Count == 0)
        {
            int random = UnityEngine.Random.Range(0, uniqeItem.Length);
            UniqeItem ranitem = uniqeItem[random];
            ranitem.gameObject.SetActive(true);
            AddUniqeItem(uniUiSlotindex, ranitem, ranitem.icon);
            return;
        }
        if (uniqItemSlots.Count == uniqeItem.Length)
        {
            Hide();
            return;
        }
        do
        {
            int random = UnityEngine.Random.Range(0, uniqeItem.Length);

            if (uniqItemSlots.Any(item => item.Equals(uniqeItem[random])))
            {
                continue;
            }
            else
            {
                // Once uniqeIndex reaches 3, further pink draws close the panel instead of
                // revealing a card.
                if (uniqeIndex >= maxuni)
                {
                    Hide();
                    return;
                }
                uniqeItem[random].gameObject.SetActive(true);
                AddUniqeItem(uniUiSlotindex, uniqeItem[random], uniqeItem[random].icon);
                break;
            }
        } while (true);
    }
}
