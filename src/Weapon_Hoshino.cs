/*
 * Shoots at the nearest scanned target with a number of shots that grows with level, and carries
 * an emergency heal that can be used twice. On each weaponRate tick, Update starts a four-shot
 * coroutine at maxLevel, a two-shot coroutine from level 5 up to just below maxLevel, and fires a
 * single shot otherwise. Every frame it also calls HoshinoSkill while uses remain. That method
 * refills health to MaxHealth when it drops under 10 and spends one use.
 */
using System.Collections;
using UnityEngine;

public class Weapon_Hoshino : Weapon
{
    /// <summary>
    /// Remaining uses of the heal; once it reaches zero, Update stops calling HoshinoSkill.
    /// </summary>
    private int skillcount = 2;
    void Update()
    {
        timer += Time.deltaTime;

        if (timer > weaponRate)
        {
            if (level == maxLevel)
            {
                timer = 0f;
                StartCoroutine(Maxlevel());
            }
            else if (level >= 5 && level < maxLevel)
            {
                timer = 0f;
                StartCoroutine(Mlevel());
            }
            else
            {
                timer = 0f;
                HoshinoShot();
            }
        }

        if(skillcount >0)
        {
            HoshinoSkill();
        }
    }

    /// <summary>
    /// Fires four shots 0.3 s apart, and the final wait only delays the end of the coroutine. Each
    /// tick starts its own coroutine, so bursts overlap when weaponRate is under 0.9 s.
    /// </summary>
    IEnumerator Maxlevel()
    {
        HoshinoShot();

        yield return new WaitForSeconds(0.3f);
        HoshinoShot();

        yield return new WaitForSeconds(0.3f);
        HoshinoShot();

        yield return new WaitForSeconds(0.3f);
        HoshinoShot();

        yield return new WaitForSeconds(0.3f);
    }

    /// <summary>
    /// Two shots 0.5 s apart.
    /// </summary>
    IEnumerator Mlevel()
    {
        HoshinoShot();

        yield return new WaitForSeconds(0.5f);
        HoshinoShot();
    }

    public void LevelUp(float damage, int count, float weaponRate, float critical, float size)
    {
        this.damage = damage * Character.Damage;
        this.count += count;
        this.weaponRate = weaponRate * player.weaponRate;
        this.critical = critical + player.critical;
        this.size = size;
      
    }

    void HoshinoShot()
    {
        if (!player.scanner.nearestTarget)
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 dir = (targetPos - transform.position)/3;
        dir = dir.normalized;

        Transform bullet = GameManager.instance.pool.Get(prefabId).transform;
        bullet.position = transform.position;
        bullet.rotation = Quaternion.FromToRotation(Vector3.up, dir);

        // A critical doubles damage; with damage 5 and player damage 1.2, a hit deals 6, or 12 on
        // a critical.
        float randomValue = Random.Range(0f, 100f);
        float Sdamage = GameManager.instance.player.damage;
        float psize = GameManager.instance.player.size;
        if (randomValue < critical )
        {
            bullet.GetComponent<Bullet_Hoshino>().Init(damage * 2 * Sdamage, count, dir, critical , psize * size ,true);
        }
        if (randomValue > critical  )
        {
            bullet.GetComponent<Bullet_Hoshino>().Init(damage * Sdamage, count, dir, critical, psize * size , false);
        }

        
      
       AudioManager.instance.PlaySfx(AudioManager.Sfx.SG);
    }

    void HoshinoSkill()
    {
        // The threshold is a fixed 10 health, not a fraction of MaxHealth.
        if(GameManager.instance.health < 10f)
        {
            GameManager.instance.health = GameManager.instance.MaxHealth;
            skillcount--;
        }
    }
}
