/*
 * Fires bursts at the player's nearest scanned target and, on a separate timer, a skill round that
 * plays the grenade sound, drawing all rounds from the GameManager pool. Update advances timer and
 * skillTimer by frame time. When timer passes weaponRate, it starts a coroutine of three volleys
 * 0.1 seconds apart; each volley is one round up to level 4 and a three-round spread above it.
 * When skillTimer passes skillTime, one skill round fires. LevelUp sets the damage, count, rate,
 * critical and size values that every shot reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Weapon_Shiroko : Weapon
{
    public float skillTimer;
    public float skillTime = 5f;
    void Update()
    {
        timer += Time.deltaTime;
        skillTimer += Time.deltaTime;

        // Above level 4, each burst spawns up to nine pooled rounds instead of three.
        if (timer > weaponRate)
        {
            if (level > 4)
            {
                timer = 0f;
                StartCoroutine(S_Burst());
            }
            else
            {
                timer = 0f;
                StartCoroutine(Burst());
            }
        }
        if (skillTimer > skillTime)
        {
            skillTimer = 0f;
            ShirokoSkill();
        }
    }

    IEnumerator Burst()
    {
        ShirokoShot();
        yield return new WaitForSeconds(0.1f);
        ShirokoShot();
        yield return new WaitForSeconds(0.1f);
        ShirokoShot();
    }

    IEnumerator S_Burst()
    {
        ShirokoMulti();
        yield return new WaitForSeconds(0.1f);
        ShirokoMulti();
        yield return new WaitForSeconds(0.1f);
        ShirokoMulti();
    }

    /// <summary>
    /// Damage is replaced and scaled by Character.Damage, count accumulates across calls, and rate
    /// and critical fold in the player's values; for example, base critical 5 plus player critical
    /// 10 gives a 15 percent roll threshold.
    /// </summary>
    public void LevelUp(float damage, int count, float weaponRate, float critical, float size)
    {
        this.damage = damage * Character.Damage;
        this.count += count;
        this.weaponRate = weaponRate * player.weaponRate;
        this.critical = critical + player.critical;
        this.size = size;
    }

    void ShirokoShot()
    {
        if (!player.scanner.nearestTarget)
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 dir = targetPos - transform.position;
        dir = dir.normalized;

        Transform Sbullet = GameManager.instance.pool.Get(prefabId).transform;

        Sbullet.position = transform.position;
        Sbullet.rotation = Quaternion.FromToRotation(Vector3.up, dir);
        float randNum = Random.Range(0.0f, 100.0f);
        float playerDamage = GameManager.instance.player.damage;
        float playerSize = GameManager.instance.player.size;

        // A roll from 0 to 100 below critical takes the doubled-damage branch; with damage 10 and
        // player damage 1.2, that is 24 instead of 12.
        if (randNum < critical)
        {
            Sbullet.GetComponent<Bullet_Shiroko>().Init(2f * damage * playerDamage, count, dir, critical, playerSize * size, true);
        }
        if (randNum > critical)
        {
            Sbullet.GetComponent<Bullet_Shiroko>().Init(damage * playerDamage, count, dir, critical, playerSize * size, false);
        }

        AudioManager.instance.PlaySfx(AudioManager.Sfx.Range);
    }

    void ShirokoMulti()
    {
        if (!player.scanner.nearestTarget)
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 dir = targetPos - transform.position;
        dir = dir.normalized;

        Transform Sbullet1 = GameManager.instance.pool.Get(prefabId).transform;

        Sbullet1.position = transform.position;
        Sbullet1.rotation = Quaternion.FromToRotation(Vector3.up, dir);

        // The side rounds aim 20 degrees to either side of the target direction, rotated about the
        // z axis in the 2D plane.
        Vector3 dir2 = Quaternion.AngleAxis(20, Vector3.forward) * dir;

        Transform Sbullet2 = GameManager.instance.pool.Get(prefabId).transform;

        Sbullet2.position = transform.position;
        Sbullet2.rotation = Quaternion.FromToRotation(Vector3.up, dir2);

        Vector3 dir3 = Quaternion.AngleAxis(-20, Vector3.forward) * dir;

        Transform Sbullet3 = GameManager.instance.pool.Get(prefabId).transform;

        Sbullet3.position = transform.position;
        Sbullet3.rotation = Quaternion.FromToRotation(Vector3.up, dir3);

        // One roll serves the whole volley, and only the centre round can be critical; the side
        // rounds always get normal damage.
        float randNum = Random.Range(0.0f, 100.0f);
        float playerDamage = GameManager.instance.player.damage;
        float playerSize = GameManager.instance.player.size;

        if (randNum < critical)
        {
            Sbullet1.GetComponent<Bullet_Shiroko>().Init(2f * damage * playerDamage, count, dir, critical, playerSize * size, true);
        }
        if (randNum > critical)
        {
            Sbullet1.GetComponent<Bullet_Shiroko>().Init(damage * playerDamage, count, dir, critical, playerSize * size, false);
        }

        Sbullet2.GetComponent<Bullet_Shiroko>().Init(damage * playerDamage, count, dir2, critical, playerSize * size, false);
        Sbullet3.GetComponent<Bullet_Shiroko>().Init(damage * playerDamage, count, dir3, critical, playerSize * size, false);

        AudioManager.instance.PlaySfx(AudioManager.Sfx.Range);
    }

    /// <summary>
    /// Fires on skillTimer at every level, unlike the burst choice in Update, which depends on
    /// level.
    /// </summary>
    void ShirokoSkill()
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

        // Skill rounds deal 1.5 times base damage, or 3 times on a critical, and use
        // Bullet_ShirokoSkill rather than Bullet_Shiroko.
        if (randNum < critical)
        {
            Sbullet.GetComponent<Bullet_ShirokoSkill>().Init(3f * damage * playerDamage, count, dir, critical, playerSize * size, true);
        }
        if (randNum > critical)
        {
            Sbullet.GetComponent<Bullet_ShirokoSkill>().Init(1.5f * damage * playerDamage, count, dir, critical, playerSize * size, false);
        }

        AudioManager.instance.PlaySfx(AudioManager.Sfx.grenade);
    }
}
