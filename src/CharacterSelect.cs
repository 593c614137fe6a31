/*
 * Starts a run for the chosen character, and steps a one-visible-at-a-time carousel through
 * characterList. num is the shown index. Edges are clamped to 0 and maxNum, so the list needs at
 * least maxNum + 1 entries.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelect : MonoBehaviour
{
    public List<GameObject> characterList = new List<GameObject>();

    int maxNum = 3;
    int num;
    int minNum = 0;

    public void GameStart(int id)
    {
        // Must come before the MaxHealth line, because Character.health reads playerId.
        GameManager.instance.playerId = id;
        // Scales the current MaxHealth, which DataBaseManager.Setting resets to base plus the shop
        // bonus. Health then starts full.
        GameManager.instance.MaxHealth *= Character.health;
        GameManager.instance.health = GameManager.instance.MaxHealth;

        GameManager.instance.player.gameObject.SetActive(true);
        GameManager.instance.uiLevelUp.Select(1);
        GameManager.instance.isSkill = true;
        // Unpauses the game: isLive becomes true and timeScale goes back to 1.
        resume();

        AudioManager.instance.PlayBgm(true);
        AudioManager.instance.PlaySfx(AudioManager.Sfx.select);
    }

    public void resume()
    {
        GameManager.instance.isLive = true;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Shows the previous entry. At index 0 it shows entry 0 again and hides entry 1. From num 2 it
    /// moves to 1, showing entry 1 and hiding entry 2.
    /// </summary>
    public void BeforeCharacterSelect()
    {
        if (num == minNum)
        {
            characterList[minNum].gameObject.SetActive(true);
            characterList[minNum + 1].gameObject.SetActive(false);
        }
        else
        {
            num--;
            characterList[num].gameObject.SetActive(true);
            characterList[num + 1].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the next entry. At maxNum (3) it stays and hides entry 2. From num 0 it moves to 1,
    /// showing entry 1 and hiding entry 0.
    /// </summary>
    public void NextCharacterSelect()
    {
        if (num == maxNum)
        {
            characterList[maxNum].gameObject.SetActive(true);
            characterList[maxNum - 1].gameObject.SetActive(false);
        }
        else
        {
            num++;
            characterList[num].gameObject.SetActive(true);
            characterList[num - 1].gameObject.SetActive(false);
        }
        
    }

}
