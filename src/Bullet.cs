/*
 * Moves a projectile in a straight line and counts how many enemies it may still pass through.
 * Init sets its stats, scale and speed. The trigger handlers then spend pierce on enemy hits and
 * deactivate the object once the count drops below zero or it leaves the region tagged Area.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float damage;
    /// <summary>
    /// Pierce left; -100 is the value Explosion sets, and it makes both trigger handlers return at
    /// once.
    /// </summary>
    public int per;
    public int id;
    public int prefabId;
    public float critical;
    public float size;
    public bool cricheck;

    public Rigidbody2D rigid;

    void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
    }

    
    public void Init(float damage, int per, Vector3 dir,float critical,float size,bool cricheck)
    {
        this.damage = damage;
        this.per = per;
        this.cricheck = cricheck;
        this.critical = critical;
        this.size = size;
        gameObject.GetComponent<Transform>().localScale = new Vector3(size, size, size);
        // A negative pierce leaves the velocity untouched, so such a bullet stays where it is
        // placed; otherwise speed is dir times 10.
        if (per >= 0)
        {
            rigid.velocity = dir * 10f;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Enemy") || per == -100)
        {
            return;
        }

        // A bullet with id 0 never spends pierce, so it survives any number of hits unless per
        // already starts below zero.
        if (id != 0)
        {
            per--;
        }

        // Example: per 2 drops to 1 and then 0, and the third hit takes it to -1 and deactivates
        // it.
        if (per < 0)
        {
            rigid.velocity = Vector2.zero;
            gameObject.SetActive(false);
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (!collision.CompareTag("Area") || per == -100)
        {
            return;
        }
        gameObject.SetActive(false);
        
    }

}
