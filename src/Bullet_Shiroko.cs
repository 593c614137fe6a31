/*
 * Straight bullet at 10 units per second that always spends a pierce on enemy contact, unlike
 * Bullet's id check. It turns itself off once pierce is below zero or once it leaves the region
 * tagged Area.
 */
using UnityEngine;

public class Bullet_Shiroko : Bullet
{
    /// <summary>
    /// Own Rigidbody2D, filled in Awake for use by Init and the hit handler.
    /// </summary>
    Rigidbody2D rigid;

    void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
    }
    public new void Init(float damage, int per, Vector3 dir,float critical,float size,bool cricheck)
    {
        this.damage = damage;
        this.per = per;
        this.cricheck = cricheck;
        this.critical = critical;
        this.size = size;
        gameObject.GetComponent<Transform>().localScale = new Vector3(size, size, size);
        if (per >= 0)
        {
            rigid.velocity = dir * 10f;
        }
    }
    new void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Enemy") || per == -100)
        {
            return;
        }

        
        // Example: per 1 gives two hits, the second of which deactivates it.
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
