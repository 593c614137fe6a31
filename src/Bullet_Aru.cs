/*
 * Fast bullet at 15 units per second. On every enemy hit it takes an explosion from the pool and
 * places it at its own position, with 1.5 times its damage and the same critical chance and size.
 */
using UnityEngine;

public class Bullet_Aru : Bullet
{
    /// <summary>
    /// Own Rigidbody2D field, filled by this class's Awake and used by its Init and hit handler.
    /// </summary>
    Rigidbody2D rigid;

    void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
    }
    public new void Init(float damage, int per, Vector3 dir, float critical, float size, bool cricheck)
    {
        this.damage = damage;
        // Pierce is halved by integer division before rounding: per 5 gives 2, so the bullet lasts
        // three hits.
        this.per = Mathf.RoundToInt(per/2);
        this.cricheck = cricheck;
        this.critical = critical;
        this.size = size;
        gameObject.GetComponent<Transform>().localScale = new Vector3(size, size, size);
        if (per >= 0)
        {
            rigid.velocity = dir * 15f;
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
        // Explosion's Init sets the explosion's per to -100, so the explosion ignores the bullet
        // trigger handlers.
        boom.GetComponent<Explosion>().Init(1.5f*damage, critical, size, false);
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
