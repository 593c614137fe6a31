/*
 * Keeps eight unlock flags in PlayerPrefs, one key per enum member, and reflects them in the
 * scene. Awake writes every key as 0 the first time the marker key is missing. Start then shows
 * either the locked or the unlocked object for each character. Every LateUpdate polls the shop
 * fields of LoadManager's player data. When a field reads 1 while its key is still 0, the key is
 * set to 1 and the matching uiNotice child is shown for five real-time seconds with a sound.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AchiveManager : MonoBehaviour
{
    /// <summary>
    /// Declaration order matters: each member's ordinal is the index into lockCharacter,
    /// unlockCharacter and the children of uiNotice.
    /// </summary>
    enum Achive { UnlockAru, UnlockMutsuki, UnlockKayoko, UnlockHaruka, UnlockAris, UnlockUZ, UnlockMomoi, UnlockMidori}
    Achive[] achives;
    /// <summary>
    /// Created once and reused by every NoticeRoutine; real time is unaffected by Time.timeScale.
    /// </summary>
    WaitForSecondsRealtime wait;


    public GameObject[] lockCharacter;
    public GameObject[] unlockCharacter;
    public GameObject uiNotice;
    public void Awake()
    {
        achives = (Achive[])System.Enum.GetValues(typeof(Achive));
        wait = new WaitForSecondsRealtime(5f);

        // The marker key guards Init, so saved unlock flags are not reset on later launches.
        if (!PlayerPrefs.HasKey("MyData"))
        {
            Init();
        }
    }

    void Init()
    {
        PlayerPrefs.SetInt("MyData", 1);

        foreach (Achive achive in achives)
        {
            // Keys are the member names, for example "UnlockAru".
            PlayerPrefs.SetInt(achive.ToString(), 0);
        }
    }
    void Start()
    {
        UnlockCharacter();
    }

    void UnlockCharacter()
    {
        // The loop is bounded by lockCharacter, so unlockCharacter and achives need at least as
        // many entries.
        for (int i = 0; i < lockCharacter.Length; i++)
        {
            string achiveName = achives[i].ToString();
            bool isUnlock = PlayerPrefs.GetInt(achiveName) == 1;
            lockCharacter[i].SetActive(!isUnlock);
            unlockCharacter[i].SetActive(isUnlock);
        }
    }


    void LateUpdate()
    {
        foreach(Achive achive in achives)
        {
            CheckAchive(achive);
        }
    }

    void CheckAchive(Achive achive)
    {
        bool isAchive = false;
        switch (achive)
        {
            case Achive.UnlockAru:
                isAchive = LoadManager.instance.playerData._shopAru == 1;
                break;

            case Achive.UnlockMutsuki:
                isAchive = LoadManager.instance.playerData._shopMutsuki == 1;
                break;
            case Achive.UnlockKayoko:
                isAchive = LoadManager.instance.playerData._shopKayoko == 1;
                break;
            case Achive.UnlockHaruka:
                isAchive = LoadManager.instance.playerData._shopHaruka == 1;
                break;
            case Achive.UnlockAris:
                isAchive = LoadManager.instance.playerData._shopAris == 1;
                break;
            case Achive.UnlockUZ:
                isAchive = LoadManager.instance.playerData._shopUZ == 1;
                break;
            case Achive.UnlockMomoi:
                isAchive = LoadManager.instance.playerData._shopMomoi == 1;
                break;
            case Achive.UnlockMidori:
                isAchive = LoadManager.instance.playerData._shopMidori == 1;
                break;


        }
        // The stored flag makes each notice fire once; after it becomes 1, later frames skip this
        // block even though the shop field stays 1.
        if (isAchive && PlayerPrefs.GetInt(achive.ToString())==0)
        {
            PlayerPrefs.SetInt(achive.ToString(), 1);
            for (int i = 0; i < uiNotice.transform.childCount; i++)
            {
                // For example, UnlockKayoko has ordinal 2, so only child 2 stays active.
                bool isActive = i == (int)achive;
                uiNotice.transform.GetChild(i).gameObject.SetActive(isActive);
            }
            StartCoroutine(NoticeRoutine());
        }
    }

    IEnumerator NoticeRoutine()
    {
        uiNotice.SetActive(true);
        AudioManager.instance.PlaySfx(AudioManager.Sfx.LevelUp);
        yield return wait;
        uiNotice.SetActive(false);
    }
}
