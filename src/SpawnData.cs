using UnityEngine;

/// <summary>
/// One stage of regular enemies, read by Enemy.Init. spawnTime is the seconds between spawns.
/// </summary>
[System.Serializable]
public class SpawnData
{
    public int spriteType;
    public float spawnTime;
    public int health;
    public float speed;
    public int exp;
}
