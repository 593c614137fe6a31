using UnityEngine;

/// <summary>
/// The enemies' pool, which also spawns them around the player while the run is live. The
/// spawnData stage follows the game time, split evenly over maxGameTime.
/// </summary>
public class EnemyPool : PoolManager
{
    public SpawnData[] spawnData;
    public SpawnEventData[] spawnEventData;
    public float spawnRadius = 12f;

    float timer;
    int level;
    bool[] spawned;

    void Update()
    {
        if (!GameManager.instance.isLive)
        {
            return;
        }

        timer += Time.deltaTime;
        level = Mathf.Min(Mathf.FloorToInt(GameManager.instance.gameTime / (GameManager.instance.maxGameTime / spawnData.Length)), spawnData.Length - 1);

        if (timer > spawnData[level].spawnTime)
        {
            timer = 0;
            Spawn();
        }

        // Each event enemy appears once, on the first frame its time has been reached.
        if (spawned == null)
        {
            spawned = new bool[spawnEventData.Length];
        }

        for (int i = 0; i < spawnEventData.Length; i++)
        {
            if (spawned[i] || spawnEventData[i].spawnTime > GameManager.instance.gameTime)
            {
                continue;
            }

            spawned[i] = true;
            SpawnEvent(spawnEventData[i]);
        }
    }

    /// <summary>
    /// A regular enemy from prefab 0, placed spawnRadius away from the player at a random angle.
    /// </summary>
    void Spawn()
    {
        GameObject enemy = Get(0);
        enemy.transform.position = GameManager.instance.player.transform.position + Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.forward) * Vector3.up * spawnRadius;
        enemy.GetComponent<Enemy>().Init(spawnData[level]);
    }

    void SpawnEvent(SpawnEventData data)
    {
        GameObject enemy = Get(data.prefabId);
        enemy.transform.position = GameManager.instance.player.transform.position + Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.forward) * Vector3.up * spawnRadius;
        enemy.GetComponent<Enemy>().EventInit(data);
    }
}
