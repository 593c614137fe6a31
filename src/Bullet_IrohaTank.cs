/*
 * On a trigger contact with an Enemy-tagged collider it plays the explosion sound and deactivates
 * its object 0.85 seconds later. Init stores damage, critical values and size on the base Bullet
 * and scales the object uniformly by size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet_IrohaTank : Bullet
{
    private void LateUpdate()
    {
    }

    IEnumerator Boom()
    {
        yield return new WaitForSeconds(0.85f);

        this.gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A per of -100 makes every contact do nothing, with no sound and no deactivation.
        if (!collision.CompareTag("Enemy") || per == -100)
            return;

        AudioManager.instance.PlaySfx(AudioManager.Sfx.Explosion);
        StartCoroutine(Boom());
    }

    public void Init(float damage, float critical, float size, bool cricheck)
    {
        this.damage = damage;
        this.cricheck = cricheck;
        this.critical = critical;
        this.size = size;

        gameObject.GetComponent<Transform>().localScale = new Vector3(size, size, size);
    }
}
