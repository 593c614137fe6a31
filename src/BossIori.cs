/*
 * Runs the two-phase Iori boss on top of the base enemy's members (target, rigid, anim, health,
 * drop and others come from the base type). During the first phase it only faces the player. Once
 * secPase revives it with animCon2, LateUpdate counts time and starts ExSkill every colltime
 * seconds. ExSkill calls IoriSkill three times, and each call jumps the boss and fires one pooled
 * bullet. Hits on the boss go through OnTriggerEnter2D. A death under animCon2 stops coroutines
 * and drops a box, while a death under the first controller does neither.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossIori : EnemyBoss
{
    /// <summary>
    /// Index passed to GameManager.instance.pool.Get when IoriSkill spawns a bullet.
    /// </summary>
    public int prefabId;
    public int damage;
    /// <summary>
    /// Seconds between ExSkill starts in phase two. An ExSkill lasts 4 s (1 + 1 + 2), so with 5 s
    /// one burst ends before the next starts.
    /// </summary>
    public float colltime = 5f;
    public float timer;

    /// <summary>
    /// Set only by secPase, and never cleared here. It turns on the ExSkill timer and the lighter
    /// knockback.
    /// </summary>
    bool second;

    public RuntimeAnimatorController animCon2;

    public void LateUpdate()
    {
        if (!GameManager.instance.isLive)
        {
            return;
        }

        if (!isLive)
        {
            return;
        }
        // Flips the sprite whenever the player is to the left, in both phases.
        spriter.flipX = target.position.x < rigid.position.x;
        
        if (second)
        {
            timer += Time.deltaTime;

            if (timer > colltime)
            {
                // Reset before starting the coroutine, so the next burst is counted from this
                // frame.
                timer = 0;
                StartCoroutine(ExSkill());
            }
        }
    }


    /// <summary>
    /// Revives the boss in place for phase two. It restores collision and physics, refills health
    /// to maxHealth and swaps in the phase-two animator. OnTriggerEnter2D tells the phases apart
    /// through that animator.
    /// </summary>
    public void secPase()
    {
        isLive = true;
        coll.enabled = true;
        rigid.simulated = true;
        second = true;
        isMoving = true;
        health = maxHealth;
        anim.runtimeAnimatorController = animCon2;
    }
    /// <summary>
    /// Makes three jumps 1 s apart, then pauses 2 s before giving movement back. IoriSkill clears
    /// isMoving on each call, so the boss stays still for the whole burst.
    /// </summary>
    IEnumerator ExSkill()
    {
        IoriSkill();
        yield return new WaitForSeconds(1f);
        IoriSkill();
        yield return new WaitForSeconds(1f);
        IoriSkill();
        yield return new WaitForSeconds(2f);
        isMoving = true;
    }

    /// <summary>
    /// Jumps the boss and fires one aimed bullet. Does nothing when there is no target.
    /// </summary>
    public void IoriSkill()
    {
        if (!target)
        {
            return;
        }
        isMoving = false;

        Vector2 dirvec = target.position - rigid.position;
        Vector2 offset1 = new Vector2(2.5f, 2.5f);
        Vector2 offset2 = new Vector2(-2.5f, 2.5f);
        Vector2 offset3 = new Vector2(2.5f, -2.5f);
        Vector2 offset4 = new Vector2(-2.5f, -2.5f);
        // The step toward the target is 20 times a normal chase step. For example, with speed 2
        // and a fixedDeltaTime of 0.02 it moves 0.8 units toward the player.
        Vector2 nextVec = dirvec.normalized * speed * 20f * Time.fixedDeltaTime;
        // The integer overload of Random.Range excludes the maximum, so this picks 0 to 3 and each
        // diagonal offset of 2.5 per axis has a one-in-four chance.
        int ranVec = Random.Range(0, 4);
        switch (ranVec)
        {
            case 0:
                rigid.MovePosition(rigid.position + nextVec + offset1);
                break;
            case 1:
                rigid.MovePosition(rigid.position + nextVec + offset2);
                break;
            case 2:
                rigid.MovePosition(rigid.position + nextVec + offset3);
                break;
            case 3:
                rigid.MovePosition(rigid.position + nextVec + offset4);
                break;
        }
        // Clears leftover velocity so the jump doesn't carry on as a slide.
        rigid.velocity = Vector2.zero;
        // MovePosition is applied on the next physics step, so this aim and the bullet's start use
        // the position from before the jump.
        Vector3 fireDir = (Vector3)target.position - transform.position;
        fireDir = fireDir.normalized;

        Transform bullet = GameManager.instance.pool.Get(prefabId).transform;
        bullet.position = transform.position;
        // Turns the bullet so its local up axis points along the firing direction.
        bullet.rotation = Quaternion.FromToRotation(Vector3.up, fireDir);
        bullet.GetComponent<EnemyBullet>().Init(damage, fireDir);
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Bullet") || !isLive)
        {
            return;
        }
        // Reads the hit's damage for the floating text. Health takes the same value.
        float hitDamage = collision.GetComponent<Bullet>().damage;
        health -= collision.GetComponent<Bullet>().damage;
        DamageText(hitDamage);
        // Knockback starts on every hit, including the killing one.
        StartCoroutine(KnockBack());

        if (health > 0)
        {
            anim.SetTrigger("Hit");
            AudioManager.instance.PlaySfx(AudioManager.Sfx.Hit);
        }
        else
        {
            isLive = false;
            coll.enabled = false;
            rigid.simulated = false;
            spriter.sortingOrder = 1;
            anim.SetBool("Dead", true);
            // Counted on both deaths, so a boss that reaches phase two adds two kills and calls
            // KillExp twice.
            GameManager.instance.kill++;

            // Only the phase-two animator marks the final death. A phase-one death leaves the drop
            // to whatever calls secPase.
            if(anim.runtimeAnimatorController.Equals(animCon2))
            {
                // A running ExSkill would keep moving and firing the dead boss. The first death
                // keeps its coroutines, so a running stun still gives the speed back.
                StopAllCoroutines();
                drop.DropBox();
            }

            GameManager.instance.KillExp();

            if (GameManager.instance.isLive)
            {
                AudioManager.instance.PlaySfx(AudioManager.Sfx.Hit);
            }
        }
    }

    /// <summary>
    /// Waits one physics step, then pushes the boss straight away from the player.
    /// </summary>
    public IEnumerator KnockBack()
    {
        yield return wait;

        Vector3 playerPos = GameManager.instance.player.transform.position;
        Vector3 dirVec = transform.position - playerPos;

        if (second)
        {
            // Phase two takes half the phase-one push (0.5 against 1).
            rigid.AddForce(dirVec.normalized * 0.5f, ForceMode2D.Impulse);
        }
        else
        {
            rigid.AddForce(dirVec.normalized * 1f, ForceMode2D.Impulse);
        }

        
    }
}
