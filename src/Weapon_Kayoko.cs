/*
 * Shoots at the nearest scanned target on every weaponRate interval. At maxLevel it switches to a
 * three-way spread made from the same prefab. Only the center bullet of the spread rolls for a
 * critical; the two side bullets always go out as normal hits with the weapon's own size.
 */
using UnityEngine;

public class Weapon_Kayoko : Weapon
{
    void Update()
    {
        timer += Time.deltaTime;

        if (timer > weaponRate)
        {
            // Only the exact maxLevel value selects the spread; every lower level fires a single
            // bullet.
            if (level == maxLevel  )
            {
                timer = 0f;
                KayokoSkillShot();
            }
            else
            {
                timer = 0f;
                KayokoShot();
            }
        }
    }

    public void LevelUp(float damage, int count, float weaponRate, float critical, float size)
    {
        this.damage = damage * Character.Damage;
        this.count += count;
        this.weaponRate = weaponRate * player.weaponRate;
        // critical is taken as passed, without adding player.critical as the other weapons'
        // LevelUp methods do.
        this.critical = critical;
        this.size = size;
        
    }

    void KayokoSkillShot()
    {
        if (!player.scanner.nearestTarget)
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 dir = targetPos - transform.position;
        dir = dir.normalized;

        // All three bullets are taken from the pool and aimed before any Init call. The rotation
        // points each bullet's up axis along its own direction.
        Transform bullet = GameManager.instance.pool.Get(prefabId).transform;
        bullet.position = transform.position;
        bullet.rotation = Quaternion.FromToRotation(Vector3.up, dir);


        // Rotating around Vector3.forward turns the direction within the XY plane. For example,
        // dir (0,1,0) becomes about (-0.71,0.71,0) at 45 degrees, and the -45 copy mirrors it to
        // (0.71,0.71,0).
        Vector3 dir2 = Quaternion.AngleAxis(45f, Vector3.forward) * dir;

        Transform bullet1 = GameManager.instance.pool.Get(prefabId).transform;
        bullet1.position = transform.position;
        bullet1.rotation = Quaternion.FromToRotation(Vector3.up, dir2);


        Vector3 dir3 = Quaternion.AngleAxis(-45f, Vector3.forward) * dir;

        Transform bullet2 = GameManager.instance.pool.Get(prefabId).transform;
        bullet2.position = transform.position;
        bullet2.rotation = Quaternion.FromToRotation(Vector3.up, dir3);

        // One roll decides the critical for the center bullet only.
        float randomValue = Random.Range(0f, 100f);
        float Sdamage = GameManager.instance.player.damage;
        float psize = GameManager.instance.player.size;
        if (randomValue < critical  )
        {
            bullet.GetComponent<Bullet_Kayoko>().Init(damage * 2 * Sdamage, count, dir, critical, psize * size, true);
        }
        if (randomValue > critical  )
        {
            bullet.GetComponent<Bullet_Kayoko>().Init(damage * Sdamage, count, dir, critical, psize * size, false);
        }

        // Side bullets use the weapon size alone, not multiplied by the player size as the center
        // bullet's size is.
        bullet1.GetComponent<Bullet_Kayoko>().Init(damage * Sdamage, count, dir2, critical, size, false);
        bullet2.GetComponent<Bullet_Kayoko>().Init(damage * Sdamage, count, dir3, critical, size, false);

         AudioManager.instance.PlaySfx(AudioManager.Sfx.Range);
    }

    void KayokoShot()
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
        float psize = GameManager.instance.player.size;
        if (randomValue < critical  )
        {
            bullet.GetComponent<Bullet_Kayoko>().Init(damage * 2 * Sdamage, count, dir, critical, psize * size, true);
        }
        if (randomValue > critical  )
        {
            bullet.GetComponent<Bullet_Kayoko>().Init(damage * Sdamage, count, dir, critical, psize * size, false);
        }

        
        AudioManager.instance.PlaySfx(AudioManager.Sfx.Range);
    }
}
