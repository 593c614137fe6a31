/*
 * Per-scene setup and end-of-run control. One frame after Start it copies this scene's object
 * references into the GameManager found in the scene, clears the run counters and sets base max
 * health. Update watches gameTime and ends the run with GameVictory. GameOver and GameVictory stop
 * play first, then show the result panel after a delay. Victory also adds gold to LoadManager's
 * player data and saves it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DataBaseManager : MonoBehaviour
{
    private GameManager gameManager;
    private LoadManager loadManager;


    public PoolManager pool;
    public Player player;
    public LevelUp uiLevelUp;
    public Result uiResult;
    public GameObject enemyCleaner;
    public UiManager uiManager;
    public InventoryManager inven;
    public DropItemManager dropItemManager;
    public GameObject GameMenu;
    public EffectPool effectPool;
    public EnemyPool enemyPool;
    public AudioManager audioManager;
    public TalkManager talkManager;
    public AchiveManager achiveManager;
    public GameObject inGameTalk;
    public void Start()
    {
        loadManager = FindObjectOfType<LoadManager>();
        StartCoroutine(Setting());
    }
    IEnumerator Setting()
    {
        // Waits one frame before looking up GameManager and filling it in.
        yield return null;

        gameManager = FindObjectOfType<GameManager>();

        gameManager.player = player;
        gameManager.uiLevelUp = uiLevelUp;
        gameManager.uiResult = uiResult;
        gameManager.enemyCleaner = enemyCleaner;
        gameManager.dropItemManager = dropItemManager;
        gameManager.uiManager = uiManager;
        gameManager.inven = inven;
        gameManager.pool = pool;
        gameManager.effectPool = effectPool;
        gameManager.GameMenu = GameMenu;
        gameManager.enemyPool = enemyPool;

        gameManager.exp = 0;
        gameManager.level = 0;
        gameManager.gameTime = 0;
        gameManager.kill = 0;
        gameManager.gold = 0;

        // Starts again from base 100 plus the shop bonus; CharacterSelect.GameStart applies the
        // character's factor. For example, 100 plus _pmaxHealth 20, times 1.2 for id 7, gives 144.
        gameManager.MaxHealth = 100 + loadManager.playerData._pmaxHealth;
    }

    /// <summary>
    /// Entry point for a lost run. The work runs as a coroutine so the result can wait 1 s.
    /// </summary>
    public void GameOver()
    {
        StartCoroutine(GameOverRoutine());
    }
    IEnumerator GameOverRoutine()
    {
        gameManager.isLive = false;
        // WaitForSeconds runs on scaled time, so Stop, which sets timeScale to 0, can only come
        // after this wait. Otherwise the wait would never end.
        yield return new WaitForSeconds(1f);
        uiResult.gameObject.SetActive(true);
        uiResult.Lose();
        Stop();

        AudioManager.instance.PlayBgm(false);
        AudioManager.instance.PlaySfx(AudioManager.Sfx.Lose);
    }
    /// <summary>
    /// Rewards are paid and saved at once, before the 2 s delay in GameVictoryRoutine. For example,
    /// winning MissionMap2 with 35 run gold adds 235.
    /// </summary>
    public void GameVictory()
    {
        StartCoroutine(GameVictoryRoutine());

        if (SceneManager.GetActiveScene().name == "MissionMap1") // 미션 1
        { 
            LoadManager.instance.playerData._pgold += 100;
            // Sets the player data's _MissionTwo flag to 1.
            LoadManager.instance.playerData._MissionTwo = 1;
            Debug.Log("map1");
        }
        if (SceneManager.GetActiveScene().name == "MissionMap2") // 미션 2
        {
            LoadManager.instance.playerData._pgold += 200;
            Debug.Log("map2");
        }
        LoadManager.instance.playerData._pgold += GameManager.instance.gold;
        LoadManager.instance.SaveData();
    }
    IEnumerator GameVictoryRoutine()
    {
        // This runs synchronously up to the first yield, so isLive is false before GameVictory
        // returns. Update then leaves early on later frames, and victory fires once.
        gameManager.isLive = false;
        // Turns on the enemy cleaner as soon as the run is won.
        enemyCleaner.SetActive(true);
        yield return new WaitForSeconds(2f);
        uiResult.gameObject.SetActive(true);
        uiResult.Win();
        Stop();

        AudioManager.instance.PlayBgm(false);
        AudioManager.instance.PlaySfx(AudioManager.Sfx.win);
    }
    public void GameRetry()
    {
        AudioManager.instance.SfxStop();
        GameManager.instance.GameRetry();
        
    }
    public void Stop()
    {
        gameManager.isLive = false;
        Time.timeScale = 0;
    }
    public void resume()
    {
        gameManager.isLive = true;
        Time.timeScale = 1;
    }

    private void Update()
    {
        if (!GameManager.instance.isLive)
        {
            return;
        }

        // Clamps gameTime to maxGameTime before ending the run.
        if (GameManager.instance.gameTime > GameManager.instance.maxGameTime)
        {
            GameManager.instance.gameTime = GameManager.instance.maxGameTime;
            GameVictory();
            
        }
    }
}
