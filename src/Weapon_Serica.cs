/*
 * Fires timed bursts and a periodic skill shot at the player's nearest scanned target, drawing
 * each round from the GameManager pool. Update adds frame time to two timers. When timer passes
 * weaponRate, it starts a coroutine that fires three shots 0.1 seconds apart. When skillTimer
 * passes skillTime, it fires one skill round, or three spaced 0.1 seconds apart at maxLevel. Each
 * shot re-reads the nearest target, so later shots of a burst are skipped if the target is gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Weapon_Serica : Weapon
{
    public float skillTimer;
    /// <summary>
    /// Seconds between skill activations; skillTimer is reset to zero each time this is exceeded.
    /// </summary>
    public float skillTime = 5f;
    void Update()
    {
        timer += Time.deltaTime;
        skillTimer += Time.deltaTime;

        if (timer > weaponRate)
        {
            timer = 0f;
            StartCoroutine(Burst());
        }
        if (skillTimer > skillTime)
        {
            if (level == maxLevel)
            {
                skillTimer = 0f;
                StartCoroutine(SkillMax());
            }
            else
            {
                skillTimer = 0f;
                SericaSkill();
            }
        }

    }

    IEnumerator Burst()
    {
        SericaShot();
        yield return new WaitForSeconds(0.1f);
        SericaShot();
        yield return new WaitForSeconds(0.1f);
        SericaShot();
    }

    IEnumerator SkillMax()
    {
        SericaSkill();
        yield return new WaitForSeconds(0.1f);
        SericaSkill();
        yield return new WaitForSeconds(0.1f);
        SericaSkill();        
    }

    /// <summary>
    /// Damage is replaced, not added, and scaled by Character.Damage, while count accumulates.
    /// weaponRate and critical combine with the player's values, so a player weaponRate of 0.8
    /// turns a base of 1 second into 0.8 seconds.
    /// </summary>
    public void LevelUp(float damage, int count, float weaponRate, float critical, float size)
    {
        this.damage = damage * Character.Damage;
        this.count += count;
        this.weaponRate = weaponRate * player.weaponRate;
        this.critical = critical + player.critical;
        this.size = size;
    }

    void SericaShot()
    {
        if (!player.scanner.nearestTarget)
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 dir = targetPos - transform.position;
        dir = dir.normalized;

        Transform Sbullet = GameManager.instance.pool.Get(prefabId).transform;

        Sbullet.position = transform.position;
        // Turns the round so its local up axis points along dir, the same direction handed to
        // Init.
        Sbullet.rotation = Quaternion.FromToRotation(Vector3.up, dir);
        float randNum = Random.Range(0.0f, 100.0f);
        float playerDamage = GameManager.instance.player.damage;
        float playerSize = GameManager.instance.player.size;

        // critical works as a percentage against a roll from 0 to 100; with critical 20, rolls
        // below 20 take the doubled-damage branch.
        if (randNum < critical)
        {
            Sbullet.GetComponent<Bullet>().Init(2f * damage * playerDamage, count, dir, critical, playerSize * size, true);
        }
        if (randNum > critical)
        {
            Sbullet.GetComponent<Bullet>().Init(damage * playerDamage, count, dir, critical, playerSize * size, false);
        }

        AudioManager.instance.PlaySfx(AudioManager.Sfx.Range);
    }

    void SericaSkill()
    {
        if (!player.scanner.nearestTarget)
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 dir = targetPos - transform.position;
        dir = dir.normalized;

        Transform Sbullet = GameManager.instance.pool.Get(skillPrefabId).transform;

        Sbullet.position = transform.position;
        Sbullet.rotation = Quaternion.FromToRotation(Vector3.up, dir);
        float randNum = Random.Range(0.0f, 100.0f);
        float playerDamage = GameManager.instance.player.damage;
        float playerSize = GameManager.instance.player.size;

        if (randNum < critical)
        {
            // Skill rounds deal four times base damage, six times on a critical, at 1.5 times
            // size; with damage 10 and player damage 1, that is 40 or 60.
            Sbullet.GetComponent<Bullet_Serica>().Init(6f * damage * playerDamage, count, dir, critical, playerSize * size * 1.5f, true);
        }
        if (randNum > critical)
        {
            Sbullet.GetComponent<Bullet_Serica>().Init(4f * damage * playerDamage, count, dir, critical, playerSize * size * 1.5f, false);
        }

        AudioManager.instance.PlaySfx(AudioManager.Sfx.Range);
    }
}
