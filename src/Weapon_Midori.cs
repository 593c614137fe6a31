/*
 * Shoots regular bullets at the nearest scanned target on every weaponRate interval. On a separate
 * skillTime clock it launches a volley of skill bullets from skillPrefabId. From level 5 the
 * volley has five skill shots instead of three, each 0.5 s apart and each aimed at whatever target
 * is nearest at that moment. LevelUp sets the stats that both kinds of shot read, and each shot
 * multiplies them by the player's live damage and size.
 */
using System.Collections;
using UnityEngine;

public class Weapon_Midori : Weapon
{
    public float skillTime = 10f;
    public float skillTimer;
    void Update()
    {
        timer += Time.deltaTime;
        skillTimer += Time.deltaTime;

        if (timer > weaponRate)
        {
            timer = 0f;
            MidoriShot();
        }
        // The skill clock runs apart from the regular timer, so a volley can start in the same
        // frame as a regular shot.
        if(skillTimer > skillTime)
        {
            // Level 5 is a fixed threshold here, not maxLevel.
            if(level >= 5)
            {
                skillTimer = 0f;
                StartCoroutine(MidoriMax());
            }
            else
            {
                skillTimer = 0f;
                StartCoroutine(Midori());
            }
        }
    }

    /// <summary>
    /// Three skill shots span 1 s, well inside the default 10 s skill clock, so volleys do not
    /// overlap unless skillTime drops below that.
    /// </summary>
    IEnumerator Midori()
    {
        MidoriSkill();

        yield return new WaitForSeconds(0.5f);
        MidoriSkill();

        yield return new WaitForSeconds(0.5f);
        MidoriSkill();
    }

    /// <summary>
    /// Five skill shots span 2 s.
    /// </summary>
    IEnumerator MidoriMax()
    {
        MidoriSkill();

        yield return new WaitForSeconds(0.5f);
        MidoriSkill();

        yield return new WaitForSeconds(0.5f);
        MidoriSkill();

        yield return new WaitForSeconds(0.5f);
        MidoriSkill();

        yield return new WaitForSeconds(0.5f);
        MidoriSkill();
    }


    public void LevelUp(float damage, int count, float weaponRate, float critical, float size)
    {
        this.damage = damage * Character.Damage;
        this.count += count;
        this.weaponRate = weaponRate * player.weaponRate;
        this.critical = critical + player.critical;
        this.size = size;

        
    }

    void MidoriShot()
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
            bullet.GetComponent<Bullet>().Init(damage * Sdamage, count, dir, critical, Psize * size, false);
        }

        AudioManager.instance.PlaySfx(AudioManager.Sfx.Range);
    }

     void MidoriSkill()
    {
        if (!player.scanner.nearestTarget)
            return;

        // Aim is recomputed on each call, so a volley can switch targets between shots. When no
        // target exists at a given moment, only that shot is skipped and the rest of the volley
        // goes on.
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
            // Skill bullets use the same critical rule as regular ones: the roll is read against
            // critical as a percent, and a critical doubles damage.
            bullet.GetComponent<Bullet_MidoriSkill>().Init(damage * 2 * Sdamage, count, dir, critical, Psize * size, true);
        }
        if (randomValue > critical)
        {
            bullet.GetComponent<Bullet_MidoriSkill>().Init(damage * Sdamage, count, dir, critical, Psize * size, false);
        }

        // Skill shots play their own sound effect instead of the regular shot's.
        AudioManager.instance.PlaySfx(AudioManager.Sfx.Midori);
    }
}
