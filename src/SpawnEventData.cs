using UnityEngine;

/// <summary>
/// An enemy that appears once, such as the boss, read by Enemy.EventInit. prefabId is its
/// EnemyPool prefab index and spawnTime the game time at which it appears.
/// </summary>
[System.Serializable]
public class SpawnEventData
{
    public int spriteType;
    public int prefabId;
    public float spawnTime;
    public int health;
    public float speed;
    public int exp;
}
