/*
 * Fires seven-shot bursts at the nearest scanned target on every weaponRate interval. Every
 * skillTime seconds it fires a skill projectile from skillPrefabId, repeated three times at
 * maxLevel. Each shot re-reads the target and the player's live damage and size. LevelUp supplies
 * the base stats, replacing them on each call except count, which accumulates.
 */
using System.Collections;
using UnityEngine;

public class Weapon_Mutsuki : Weapon
{
    public float skillTime = 8f;
    public float skillTimer;
    void Update()
    {
        timer += Time.deltaTime;
        skillTimer += Time.deltaTime;

        if (timer > weaponRate)
        {
            timer = 0f;
            // Each interval starts a new coroutine. Seven shots take 0.48 s, so bursts overlap
            // when weaponRate drops below that.
            StartCoroutine(Shot());
        }
        if(skillTimer > skillTime)
        {
            // Only the exact maxLevel value triggers the triple skill; every lower level fires one
            // skill shot directly.
            if(level == maxLevel)
            {
                skillTimer = 0f;
                StartCoroutine(Maxlevel());
            }
            else
            {
                skillTimer = 0f;
                MutsukiSkill();
            }
        }
    }

    /// <summary>
    /// Seven shots with six gaps of 0.08 s between them.
    /// </summary>
    IEnumerator Shot()
    {
        MutsukiShot();

        yield return new WaitForSeconds(0.08f);
        MutsukiShot();

        yield return new WaitForSeconds(0.08f);
        MutsukiShot();

        yield return new WaitForSeconds(0.08f);
        MutsukiShot();

        yield return new WaitForSeconds(0.08f);
        MutsukiShot();

        yield return new WaitForSeconds(0.08f);
        MutsukiShot();

        yield return new WaitForSeconds(0.08f);
        MutsukiShot();
    }

    /// <summary>
    /// Three skill shots 0.5 s apart; the trailing wait adds only delay before the coroutine ends.
    /// </summary>
    IEnumerator Maxlevel()
    {
        MutsukiSkill();

        yield return new WaitForSeconds(0.5f);
        MutsukiSkill();

        yield return new WaitForSeconds(0.5f);
        MutsukiSkill();

        yield return new WaitForSeconds(0.5f);

    }

    public void LevelUp(float damage, int count, float weaponRate, float critical, float size)
    {
        this.damage = damage * Character.Damage;
        this.count += count;
        this.weaponRate = weaponRate * player.weaponRate;
        this.critical = critical + player.critical;
        this.size = size;
        Debug.Log("시로레벨업");
    }

    void MutsukiShot()  //기본샷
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
        // A critical doubles damage; with damage 3 and player damage 1, a hit deals 3, or 6 on a
        // critical.
        if (randomValue < critical )
        {
            bullet.GetComponent<Bullet_Mutsuki>().Init(damage * 2 * Sdamage, count, dir, critical , Psize * size , true);
        }
        if (randomValue > critical)
        {
            bullet.GetComponent<Bullet_Mutsuki>().Init(damage * Sdamage, count, dir, critical , Psize * size , false);
        }
        AudioManager.instance.PlaySfx(AudioManager.Sfx.Range);
    }

    void MutsukiSkill()
    {
        if (!player.scanner.nearestTarget)
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 dir = targetPos - transform.position;
        dir = dir.normalized;

        Transform bullet = GameManager.instance.pool.Get(skillPrefabId).transform;
        bullet.position = transform.position;
        bullet.rotation = Quaternion.FromToRotation(Vector3.up, dir);
        
        float randomValue = Random.Range(0f, 100f);
        float Sdamage = GameManager.instance.player.damage;
        float Psize = GameManager.instance.player.size;
        if (randomValue < critical)
        {
            // Skill damage uses the factors 1.3 and 2.6; for example, damage 10 with player damage
            // 1 deals 13, or 26 on a critical.
            bullet.GetComponent<Bullet_MutsukiSkill>().Init(damage * 2.6f * Sdamage, count, dir, critical, Psize * size , true);
        }
        if (randomValue > critical)
        {
            bullet.GetComponent<Bullet_MutsukiSkill>().Init(damage * 1.3f * Sdamage, count, dir, critical, Psize * size , false);
        }
        AudioManager.instance.PlaySfx(AudioManager.Sfx.grenade);
    }
}
