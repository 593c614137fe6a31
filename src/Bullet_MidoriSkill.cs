/*
 * Skill bullet at 12 units per second with damage raised to at least 1 and a fixed pierce of 3, so
 * it deactivates on its fourth enemy hit. Each hit places an effect from the effect pool at the
 * bullet's position.
 */
using UnityEngine;

public class Bullet_MidoriSkill : Bullet
{
    public new void Init(float damage, int per, Vector3 dir, float critical, float size, bool cricheck)
    {
        if(damage < 1)
        {
            // Example: damage 0.4 becomes 1, while 2.5 stays 2.5.
            damage = 1;
        }
        this.damage = damage;
        this.cricheck = cricheck;
        this.per = 3;
        this.critical = critical;
        this.size = size;
        gameObject.GetComponent<Transform>().localScale = new Vector3(size, size, size);
        // The speed check reads the per passed in, not the fixed 3 stored above.
        if (per >= 0)
        {
            rigid.velocity = dir * 12f;
        }
    }

    new void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Enemy") || per == -100)
        {
            return;
        }

        Transform effect = GameManager.instance.effectPool.Get(prefabId).transform;
        effect.position = transform.position;


        per--;

        if (per < 0)
        {
            rigid.velocity = Vector2.zero;
            gameObject.SetActive(false);
        }
    }
}
