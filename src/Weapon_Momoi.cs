/*
 * Fires three-round bursts at the nearest scanned target on every weaponRate interval. Every
 * skillTime seconds it fires a stream of skill bullets with a random angular spread. Bursts and
 * skill streams run as coroutines that start independently, so they can play at the same time.
 * From level 5 the stream has ten shots instead of five. LevelUp sets the stats that both kinds of
 * shot read.
 */
using System.Collections;
using UnityEngine;

public class Weapon_Momoi : Weapon
{
    /// <summary>
    /// Seconds between skill streams. minAngle and maxAngle bound the random spread, in degrees,
    /// given to each skill bullet.
    /// </summary>
    public float skillTime = 7f;
    public float minAngle = -15f ; 
    public float maxAngle = 15f; 
    public float skillTimer;
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        skillTimer += Time.deltaTime;

        if(timer > weaponRate)
        {
            timer = 0f;
            StartCoroutine(Burst());
        }
    
        if(skillTimer > skillTime)
        {
            // Level 5 is a fixed threshold here, not maxLevel.
            if(level >= 5)
            {
                skillTimer = 0f;
                StartCoroutine(MomoiskillMax());
            }
            else
            {
                skillTimer = 0f;
                StartCoroutine(Momoiskill());
            }
        }
    }

    /// <summary>
    /// Three shots 0.1 s apart; when weaponRate is under 0.2 s, a new burst starts before the last
    /// one ends.
    /// </summary>
    IEnumerator Burst()
    {
        MomoiShot();

        yield return new WaitForSeconds(0.1f);
        MomoiShot();

        yield return new WaitForSeconds(0.1f);
        MomoiShot();
    }

    /// <summary>
    /// Five skill shots across 0.48 s.
    /// </summary>
    IEnumerator Momoiskill()
    {
        MomoiSkill();

        yield return new WaitForSeconds(0.12f);
        MomoiSkill();

        yield return new WaitForSeconds(0.12f);
        MomoiSkill();

        yield return new WaitForSeconds(0.12f);
        MomoiSkill();

        yield return new WaitForSeconds(0.12f);
        MomoiSkill();
    }

    /// <summary>
    /// Ten skill shots across 1.08 s; the trailing wait only delays the end of the coroutine.
    /// </summary>
    IEnumerator MomoiskillMax()
    {
        MomoiSkill();

        yield return new WaitForSeconds(0.12f);
        MomoiSkill();

        yield return new WaitForSeconds(0.12f);
        MomoiSkill();

        yield return new WaitForSeconds(0.12f);
        MomoiSkill();

        yield return new WaitForSeconds(0.12f);
        MomoiSkill();

        yield return new WaitForSeconds(0.12f);
        MomoiSkill();

        yield return new WaitForSeconds(0.12f);
        MomoiSkill();

        yield return new WaitForSeconds(0.12f);
        MomoiSkill();

        yield return new WaitForSeconds(0.12f);
        MomoiSkill();

        yield return new WaitForSeconds(0.12f);
        MomoiSkill();

        yield return new WaitForSeconds(0.12f);
    }

    public void LevelUp(float damage, int count, float weaponRate, float critical, float size)
    {
        this.damage = damage * Character.Damage;
        this.count += count;
        this.weaponRate = weaponRate * player.weaponRate;
        this.critical = critical + player.critical;
        this.size = size;
    }

    void MomoiShot()
    {
        if (!player.scanner.nearestTarget)
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 dir = targetPos - transform.position;
        dir = dir.normalized;

        Transform bullet = GameManager.instance.pool.Get(prefabId).transform;
        bullet.position = transform.position;
        bullet.rotation = Quaternion.FromToRotation(Vector3.up, dir); 
        
        float randomValue = Random.Range(0f, 100f);
        float Sdamage = GameManager.instance.player.damage;
        float Psize = GameManager.instance.player.size;
        if (randomValue < critical  )
        {
            bullet.GetComponent<Bullet>().Init(damage * 2 * Sdamage, count, dir, critical, Psize * size, true);
        }
        if (randomValue > critical  )
        {
            bullet.GetComponent<Bullet>().Init(damage * Sdamage, count, dir, critical, Psize * size , false);
        }

        AudioManager.instance.PlaySfx(AudioManager.Sfx.Range);
    }

    private void MomoiSkill()
    {
        // Each skill shot re-reads the target, so a shot fired while nothing is in range is
        // skipped without stopping the stream.
        if (!player.scanner.nearestTarget)
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 dir = targetPos - transform.position;
        dir = dir.normalized;

        Transform bullet = GameManager.instance.pool.Get(skillPrefabId).transform;
        bullet.position = transform.position;
        bullet.rotation = Quaternion.FromToRotation(Vector3.up, dir);

        // The spread turns the bullet about Z after it is aimed. For example, an aim of 0 degrees
        // plus a roll of 10 leaves it pointing 10 degrees counterclockwise. Init still receives
        // the unrotated dir.
        float radomAngle = Random.Range(minAngle, maxAngle);
        bullet.Rotate(Vector3.forward * radomAngle);

        float randomValue = Random.Range(0f, 100f);
        float Sdamage = GameManager.instance.player.damage;
        float Psize = GameManager.instance.player.size;
        if (randomValue < critical )
        {
            // The skill damage factor is 2, or 3.5 on a critical; with damage 4 and player damage
            // 1 that gives 8 or 14.
            bullet.GetComponent<Bullet_MomoiSkill>().Init(damage * 3.5f * Sdamage, count, dir, critical, Psize * size, true);
        }
        if (randomValue > critical )
        {
            bullet.GetComponent<Bullet_MomoiSkill>().Init(damage * 2 * Sdamage, count, dir, critical, Psize * size, false);
        }

        AudioManager.instance.PlaySfx(AudioManager.Sfx.Momoi);
    }
}
