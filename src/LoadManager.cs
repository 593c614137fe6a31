/*
 * Keeps player progress in a JSON file and a version stamp in PlayerPrefs. PlayerData holds shop
 * costs, purchased stat bonuses, shop counters and progress flags as public fields for
 * JsonUtility. LoadManager is a persistent singleton: Awake sets the save folder, and Start
 * creates it, checks the version stamp and loads the file. SaveData writes the whole PlayerData
 * back.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class PlayerData
{
    [SerializeField]
    public int _shopHealthCostNum = 5;
    [SerializeField]
    public int _shopWeaponRateCostNum = 10;
    [SerializeField]
    public int _shopDamageCostNum = 10;
    [SerializeField]
    public int _shopSpeedCostNum = 5;
    [SerializeField]
    public int _shopSizeCostNum = 5;
    [SerializeField]
    public int _shopCriticalCostNum = 10;

    public float _pmaxHealth;
    public float _pweaponSpeed; // 발사체 속력/ 발사체 사거리
    /// <summary>
    /// Defaults to 1 because Player multiplies its weapon rate by this value.
    /// </summary>
    public float _pweaponRate = 1f; // 공격 속도
    public float _pdamage;
    public float _pspeed;
    public float _psize;
    public float _pcritical;
    public int _pgold;

    public int _shopHealthNum = 0;
    public int _shopWeaponRateNum = 0;
    public int _shopDamageNum = 0;
    public int _shopSpeedNum = 0;
    public int _shopSizeNum = 0;
    public int _shopCriticalNum = 0;

    public int _shopAru;
    public int _shopMutsuki;
    public int _shopKayoko;
    public int _shopHaruka;
    public int _shopAris;
    public int _shopUZ;
    public int _shopMomoi;
    public int _shopMidori;

    public int _MissionTwo;
    public int _StoryOne;
}




public class LoadManager : MonoBehaviour
{
    public static LoadManager instance;

    public PlayerData playerData = new PlayerData();
    public string fileName = "/save.txt";
    public string path;

    private float currentVersion = 0.01f;
    private float savedVersion;

    public void Awake()
    {
        // The first instance survives scene loads, and any later copy destroys its own object.
        if (instance == null)
        {
            instance = this;
        }
        else if(instance != this)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
        

        path = Application.persistentDataPath + "/save/";
        Debug.Log(path);

    }
    // --------------------------------
    // PlayerPrefs 함수
    // --------------------------------
    private void PrefsVersionInit()
    {

        // For example, a stored 0.005 is below 0.01, so all prefs are wiped and the save file is
        // deleted, while a stored 0.01 keeps everything.
        savedVersion = PlayerPrefs.GetFloat("version", savedVersion);
        //저장된 데이터가 있는 경우 이전 버전을 가져옴
        if (savedVersion < currentVersion)
        //저장된 버전이 현재 버전보다 작다면
        {
            PlayerPrefs.DeleteAll(); //데이터 전체 초기화
            Debug.Log("프리팹전체삭제");
            File.Delete(path + "/save.txt");
        }
        Debug.Log("현재버전정보저장");
        // Runs in both cases, so the stamp matches currentVersion afterwards.
        PlayerPrefs.SetFloat("version", currentVersion); //현재버전 정보 저장
    }

   

    private void CheckPrefsVersion()
    {
        if (PlayerPrefs.HasKey("version"))
        {
            Debug.Log("has version");
            PrefsVersionInit();
        }

        // Only a first run reaches this, since the branch above always writes the key. It stamps
        // the version without deleting anything.
        if (!PlayerPrefs.HasKey("version"))
        {
            Debug.Log("versionsave");
            PlayerPrefs.SetFloat("version", currentVersion);
        }
    }

    public void Start()
    {
        if (Directory.Exists(path) == false)
        {
            Directory.CreateDirectory(path);
        }
        CheckPrefsVersion(); 

        LoadData();
    }

    public void SaveData()
    {
        string json = JsonUtility.ToJson(playerData);
        File.WriteAllText(path + fileName, json);
        Debug.Log("savedata");
        Debug.Log(path + fileName);
    }

    public void LoadData()
    {
        if (File.Exists(path + fileName))
        {
            string json = File.ReadAllText(path + fileName);
            // Replaces the PlayerData object, so any reference taken earlier still points to the
            // old one.
            playerData = JsonUtility.FromJson<PlayerData>(json);
            Debug.Log("loadData");
        }
        else
        {
            // With no file, playerData keeps its field defaults.
            return;
        }
    }
}
