/*
 * Fires at the nearest scanned target in volleys of seven. Below maxLevel, each weaponRate tick
 * calls NonomiShot, which reschedules itself with Invoke every 0.15 s and counts its shots in
 * bulletCount until the limit. At maxLevel the tick instead starts a coroutine of seven three-way
 * spreads 0.08 s apart. Neither path waits for a running volley to finish before the next tick
 * starts another.
 */
using System.Collections;
using UnityEngine;

public class Weapon_Nonomi : Weapon
{

    /// <summary>
    /// Shots fired in the current Invoke chain; reset to zero when the chain completes.
    /// </summary>
    int bulletCount;
    /// <summary>
    /// Shots per chain: seven shots 0.15 s apart span 0.9 s.
    /// </summary>
    int maxbulletCount = 7;
    void Update()
    {
        timer += Time.deltaTime;

        if (timer > weaponRate)
        {
           
            if (level == maxLevel)
            {
                timer = 0f;
                StartCoroutine(SkillShot());
            }
            else
            {
                timer = 0f;
                NonomiShot();
            }
        }
    }

    /// <summary>
    /// This coroutine is never started. Bursts come from the Invoke chain in NonomiShot.
    /// </summary>
    IEnumerator Shot()
    {
         NonomiShot();

        yield return new WaitForSeconds(0.08f);
         NonomiShot();

        yield return new WaitForSeconds(0.08f);
         NonomiShot();

        yield return new WaitForSeconds(0.08f);
         NonomiShot();

        yield return new WaitForSeconds(0.08f);
         NonomiShot();

        yield return new WaitForSeconds(0.08f);
         NonomiShot();

        yield return new WaitForSeconds(0.08f);
         NonomiShot();
    }

    /// <summary>
    /// Seven volleys of three bullets, 21 in all, over 0.48 s.
    /// </summary>
    IEnumerator SkillShot()
    {
        NonomiSkillShot();

        yield return new WaitForSeconds(0.08f);
        NonomiSkillShot();

        yield return new WaitForSeconds(0.08f);
        NonomiSkillShot();

        yield return new WaitForSeconds(0.08f);
        NonomiSkillShot();

        yield return new WaitForSeconds(0.08f);
        NonomiSkillShot();

        yield return new WaitForSeconds(0.08f);
        NonomiSkillShot();

        yield return new WaitForSeconds(0.08f);
        NonomiSkillShot();
    }

    public void LevelUp(float damage, int count, float weaponRate, float critical, float size)
    {
        this.damage = damage * Character.Damage;
        this.count += count;
        this.weaponRate = weaponRate * player.weaponRate;
        this.critical = critical + player.critical;
        this.size = size;
    }

    void NonomiShot()  
    {
        // Returning here also skips the Invoke, so the chain stops and the next one starts from
        // its first shot.
        if (!player.scanner.nearestTarget)
        {
            bulletCount = 0;
            return;
        }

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
            // A critical doubles damage for this single bullet; each shot in the chain rolls on
            // its own.
            bullet.GetComponent<Bullet_Nonomi>().Init(damage * 2 * Sdamage, count, dir, critical, size * Psize, true);
        }
        if (randomValue > critical )
        {
            bullet.GetComponent<Bullet_Nonomi>().Init(damage * Sdamage, count, dir, critical, size * Psize, false);
        }

        AudioManager.instance.PlaySfx(AudioManager.Sfx.Range);

        // The count includes the shot just fired. Calls 1 through 6 each schedule the next; the
        // seventh call reaches 7, skips Invoke and resets the count.
        bulletCount++;
        if(bulletCount < maxbulletCount)
        {
            // Invoke finds the method by its name string, so renaming NonomiShot breaks the chain
            // without a compile error.
            Invoke("NonomiShot",0.15f);
        }
        else
        {
            bulletCount = 0;
        }
    }

    private void NonomiSkillShot()
    {
        if (!player.scanner.nearestTarget)
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 dir = targetPos - transform.position;
        dir = dir.normalized;

        

        Transform bullet = GameManager.instance.pool.Get(prefabId).transform;
        bullet.position = transform.position;
        bullet.rotation = Quaternion.FromToRotation(Vector3.up, dir);


        // The side bullets are turned 25 degrees either way about Z from the center direction.
        Vector3 dir2 = Quaternion.AngleAxis(25f, Vector3.forward) * dir;

        Transform bullet1 = GameManager.instance.pool.Get(prefabId).transform;
        bullet1.position = transform.position;
        bullet1.rotation = Quaternion.FromToRotation(Vector3.up, dir2);


        Vector3 dir3 = Quaternion.AngleAxis(-25f, Vector3.forward) * dir;

        Transform bullet2 = GameManager.instance.pool.Get(prefabId).transform;
        bullet2.position = transform.position;
        bullet2.rotation = Quaternion.FromToRotation(Vector3.up, dir3);

        // One roll decides the critical for the center bullet only.
        float randomValue = Random.Range(0f, 100f);
        float Psize = GameManager.instance.player.size;
        float Sdamage = GameManager.instance.player.damage;
        if (randomValue < critical )
        {
            bullet.GetComponent<Bullet_Nonomi>().Init(damage * 2 * Sdamage, count, dir, critical, size * Psize, true);
        }
        if (randomValue > critical )
        {
            bullet.GetComponent<Bullet_Nonomi>().Init(damage * Sdamage, count, dir, critical, size * Psize , false);
        }

        // Side bullets always deal normal damage, never critical damage.
        bullet1.GetComponent<Bullet_Nonomi>().Init(damage * Sdamage, count, dir2, critical, size * Psize , false);
        bullet2.GetComponent<Bullet_Nonomi>().Init(damage * Sdamage, count, dir3, critical, size * Psize , false);

        AudioManager.instance.PlaySfx(AudioManager.Sfx.Range);

       
    }
}
