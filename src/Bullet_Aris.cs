/*
 * Variant of Bullet that flies at 12 units per second and spends one pierce on every enemy hit,
 * whatever its id.
 */
using UnityEngine;

public class Bullet_Aris : Bullet
{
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
            rigid.velocity = dir * 12f;
        }
    }
    new void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Enemy") || per == -100)
        {
            return;
        }

        
        // With per 0 the first enemy hit already deactivates it.
        per--;

        if (per < 0)
        {
            rigid.velocity = Vector2.zero;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Leaving the Area-tagged region deactivates it rather than destroying it, unless per is -100.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (!collision.CompareTag("Area") || per == -100)
        {
            return;
        }
        gameObject.SetActive(false);

    }
}
