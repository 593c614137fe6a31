/*
 * Bullet at 8 units per second. On every enemy hit it spawns a pooled explosion with its own
 * damage, critical chance and size, then spends one pierce, so per 1 gives two explosions before
 * it is deactivated.
 */
using UnityEngine;

public class Bullet_UZ : Bullet
{
    /// <summary>
    /// Own Rigidbody2D, filled in Awake and used by Init and the hit handler.
    /// </summary>
    Rigidbody2D rigid;

    void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
    }
    public new void Init(float damage, int per, Vector3 dir , float critical, float size, bool cricheck)
    {
        this.damage = damage;
        this.per = per;
        this.cricheck = cricheck;
        this.critical = critical;
        this.size = size;
        gameObject.GetComponent<Transform>().localScale = new Vector3(size, size, size);
        if (per >= 0)
        {
            rigid.velocity = dir * 8f;
        }
    }
    new void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Enemy") || per == -100)
        {
            return;
        }

        Transform boom = GameManager.instance.pool.Get(prefabId).transform;
        boom.position = transform.position;
        // The explosion copies this bullet's damage and size without scaling them.
        boom.GetComponent<Explosion>().Init(damage, critical, size, false);
        per--;

        if (per < 0)
        {
            rigid.velocity = Vector2.zero;
            gameObject.SetActive(false);
        }
    }

    new void OnTriggerExit2D(Collider2D collision)
    {
        if (!collision.CompareTag("Area") || per == -100)
        {
            return;
        }
        gameObject.SetActive(false);

    }
}
