using UnityEngine;

/// <summary>
/// Base of the bosses. It is an Enemy, spawned through EnemyPool's events.
/// </summary>
public class EnemyBoss : Enemy
{

}
