/*
 * Slow skill bullet at 5 units per second that bursts on its first enemy hit. The burst spawns a
 * pooled explosion with 1.5 times its damage and the enlarged stored size.
 */
using UnityEngine;

public class Bullet_ShirokoSkill : Bullet
{
    Rigidbody2D rigid;

    void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
    }
    public new void Init(float damage, int per, Vector3 dir, float critical, float size, bool cricheck)
    {
        this.damage = damage;
        // A skill bullet bursts on its first hit, whatever pierce count it is given.
        this.per = 0;
        this.cricheck = cricheck;
        this.critical = critical;
        // The stored size is 1.5 times the given one, for example 2 to 3; the scale on the next
        // line still uses the given size.
        this.size = size*1.5f;
        gameObject.GetComponent<Transform>().localScale = new Vector3(size, size, size);
        // Velocity depends on the per argument; a negative value leaves the bullet in place.
        if (per >= 0)
        {
            rigid.velocity = dir * 5f;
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
        // With damage 10 and a given size 2, the explosion gets damage 15 and scale 3 while the
        // bullet itself was scaled 2.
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
