/*
 * Fires one bullet at the nearest scanned target each time the accumulated frame time passes
 * weaponRate, using stats set by LevelUp and scaled again by the player's live damage and size at
 * the moment of firing.
 */
using UnityEngine;

public class Weapon_BaseGun : Weapon
{

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if(timer > weaponRate)
        {
            // The timer resets to zero before Fire runs, so a skipped shot still costs a full
            // interval.
            timer = 0f;
            Fire();
        }
    }

    public void LevelUp(float damage, int count, float weaponRate, float critical, float size)
    {
        this.damage = damage * Character.Damage;
        // count accumulates across level-ups, while damage, rate, critical and size are replaced
        // on each call.
        this.count += count;
        this.weaponRate = weaponRate * player.weaponRate;
        this.critical = critical +player.critical;
        this.size = size;
    }

    void Fire()
    {
        if (!player.scanner.nearestTarget)
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 dir = targetPos - transform.position;
        dir = dir.normalized;

        Transform bullet = GameManager.instance.pool.Get(prefabId).transform;
        bullet.position = transform.position;
        bullet.rotation = Quaternion.FromToRotation(Vector3.up, dir);
        
        // A roll below critical gives a critical hit; critical is read as a percent, because the
        // roll spans 0 to 100.
        float randomValue = Random.Range(0f, 100f);
        float Sdamage = GameManager.instance.player.damage;
        float Psize = GameManager.instance.player.size;
        if (randomValue < critical )  
        {
            // A critical doubles damage; size is the weapon's size times the player's.
            bullet.GetComponent<Bullet>().Init(damage * 2 * Sdamage, count, dir, critical , Psize * size , true);
        }
        if (randomValue > critical  )
        {
            bullet.GetComponent<Bullet>().Init(damage * Sdamage, count, dir, critical , Psize * size , false);
        }

         
       AudioManager.instance.PlaySfx(AudioManager.Sfx.Range);
    }
}
