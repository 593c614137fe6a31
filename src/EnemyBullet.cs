using UnityEngine;

/// <summary>
/// The boss's shot. Player subtracts damage when it touches the player.
/// </summary>
public class EnemyBullet : MonoBehaviour
{
    public int damage;

    Rigidbody2D rigid;

    void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
    }

    public void Init(int damage, Vector3 dir)
    {
        this.damage = damage;
        rigid.velocity = dir * 10f;
    }

    /// <summary>
    /// Leaving the collider tagged Area deactivates the shot so the pool can reuse it.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (!collision.CompareTag("Area"))
        {
            return;
        }
        gameObject.SetActive(false);
    }
}
