/*
 * Slows enemies that enter its trigger. Every three seconds it switches its collider off for 0.1
 * seconds, so enemies still inside can register a new enter. Init copies damage, per and critical
 * values, but not size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet_MariAura : Bullet
{
    public Collider2D coll;
    public float timer;

    public void Start()
    {
        coll = GetComponent<Collider2D>();
    }

    private void LateUpdate()
    {
        timer += Time.deltaTime;
        // The timer resets to 0 instead of subtracting 3, so any time past 3 seconds is dropped
        // from the next cycle.
        if(timer > 3)
        {
            StartCoroutine(Coll());
            timer = 0;
        }
    }

    IEnumerator Coll()
    {
        coll.enabled = false;
        yield return new WaitForSeconds(0.1f);

        coll.enabled = true;
    }

    public void Init(float damage, int per, float critical, bool cricheck)
    {
        this.damage = damage;
        this.per = per;
        this.cricheck = cricheck;
        this.critical = critical;

        gameObject.GetComponent<Transform>().localScale = new Vector3(size, size, size);
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Enemy"))
            return;

        Enemy enemy = collision.GetComponent<Enemy>();

        // Speed is halved on each enter only while it is above 1: 4 becomes 2, then 1, and later
        // contacts leave it at 1.
        if (collision.GetComponent<Enemy>() && enemy.speed >1)
        {
            enemy.speed = enemy.speed * 0.5f;
        }
    }
}
