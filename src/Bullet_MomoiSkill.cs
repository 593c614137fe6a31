/*
 * Skill bullet at 12 units per second with damage raised to at least 1 and the pierce it is given.
 * Each enemy hit places an effect from the effect pool at the bullet's position and spends one
 * pierce.
 */
using UnityEngine;

public class Bullet_MomoiSkill : Bullet
{
    public new void Init(float damage, int per, Vector3 dir, float critical, float size, bool cricheck)
    {
        if (damage < 1)
        {
            // Example: damage 0.2 becomes 1; values of 1 or more pass unchanged.
            damage = 1;
        }
        this.damage = damage;
        this.per = per;
        this.cricheck = cricheck;
        this.critical = critical;
        this.size = size;
        gameObject.GetComponent<Transform>().localScale = new Vector3(size, size, size);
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


        // Per 0 deactivates it on the first hit, after its effect is placed.
        per--;

        if (per < 0)
        {
            rigid.velocity = Vector2.zero;
            gameObject.SetActive(false);
        }
    }
}
