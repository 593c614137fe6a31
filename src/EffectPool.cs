using UnityEngine;

/// <summary>
/// Gives PoolManager's behaviour a separate type, so it can be assigned as GameManager's
/// effectPool.
/// </summary>
public class EffectPool : PoolManager
{

}
