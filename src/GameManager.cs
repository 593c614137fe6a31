using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the run's state. The first instance is kept across scene loads, and DataBaseManager
/// rewires each scene's parts into it one frame after the load.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public Player player;
    public PoolManager pool;
    public EffectPool effectPool;
    public EnemyPool enemyPool;
    public DropItemManager dropItemManager;
    public UiManager uiManager;
    public LevelUp uiLevelUp;
    public Result uiResult;
    public InventoryManager inven;
    public GameObject enemyCleaner;
    public GameObject GameMenu;

    public int playerId;
    public bool isLive;
    public bool isSkill;
    public float health;
    public float MaxHealth = 100;
    public float gameTime;
    public float maxGameTime;

    public int level;
    public int exp;
    public int kill;
    public int gold;
    /// <summary>
    /// Exp needed for each level. Levels past the end reuse the last entry.
    /// </summary>
    public int[] nextExp;

    /// <summary>
    /// Only the first instance is kept; later copies destroy their own object.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (!isLive)
        {
            return;
        }

        gameTime += Time.deltaTime;
    }

    /// <summary>
    /// Reaching the level's threshold raises the level, resets exp to 0 and shows the level-up
    /// panel.
    /// </summary>
    public void GetExp(int exp)
    {
        this.exp += exp;

        if (this.exp >= nextExp[Mathf.Min(level, nextExp.Length - 1)])
        {
            level++;
            this.exp = 0;
            uiLevelUp.Show();
        }
    }

    /// <summary>
    /// One point of exp per kill, only while the run is live.
    /// </summary>
    public void KillExp()
    {
        if (!isLive)
        {
            return;
        }

        GetExp(1);
    }

    public void Stop()
    {
        isLive = false;
        Time.timeScale = 0;
    }

    public void resume()
    {
        isLive = true;
        Time.timeScale = 1;
    }

    /// <summary>
    /// The scene's DataBaseManager holds the result screen.
    /// </summary>
    public void GameOver()
    {
        FindObjectOfType<DataBaseManager>().GameOver();
    }

    public void GameRetry()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
