/*
 * Fires at the nearest target found by the player's scanner. It has a regular shot on each
 * weaponRate interval and a stronger skill shot on its own skillTime interval. Update drives both
 * timers, and at maxLevel the regular interval fires the skill shot too, so the skill then comes
 * from two clocks at once. LevelUp sets the stats both shots read, scaled by Character and player
 * values. Each shot also multiplies damage and size by the player's live stats when it fires.
 */
using UnityEngine;

public class Weapon_Aru : Weapon
{
    /// <summary>
    /// Seconds between skill shots; skillTimer counts up toward it separately from the regular
    /// timer.
    /// </summary>
    public float skillTime = 10.0f;
    public float skillTimer;
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        skillTimer += Time.deltaTime;

        // The timer is reset to zero instead of having weaponRate subtracted, so any time past the
        // threshold is dropped and the real interval runs slightly longer than weaponRate.
        if (timer > weaponRate)
        {
            // At maxLevel the regular interval fires the skill shot in place of the basic shot.
            if (level == maxLevel)
            {
                timer = 0f;
                AruSkill();
            }
            else
            {
                timer = 0f;
                AruShot();
            }
        }
        if (skillTimer > skillTime)
        {
            skillTimer = 0f;
            AruSkill();
        }
    }

    public void LevelUp(float damage, int count, float weaponRate, float critical, float size)
    {
        this.damage = damage * Character.Damage;
        // count is set from the argument plus Character.Count on each call, not added to the
        // previous value; damage, rate, critical and size are replaced the same way.
        this.count = count + Character.Count;
        this.weaponRate = weaponRate * player.weaponRate;
        this.critical = critical + player.critical;
        this.size = size;
    }

    void AruShot()  //기본샷
    {
        // With no target the shot is skipped, but Update has already reset the timer, so the next
        // try waits a full interval.
        if (!player.scanner.nearestTarget)
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 dir = targetPos - transform.position;
        dir = dir.normalized;

        Transform bullet = GameManager.instance.pool.Get(prefabId).transform;
        bullet.position = transform.position;
        bullet.rotation = Quaternion.FromToRotation(Vector3.up, dir);

        // randomValue lies in [0,100) and is compared with critical, so critical works as a
        // percent chance; for example, critical 20 gives a critical on about one roll in five.
        float randomValue = Random.Range(0f, 100f);
        float psize = GameManager.instance.player.size;
        float Sdamage = GameManager.instance.player.damage;
        if (randomValue < critical)
        {
            bullet.GetComponent<Bullet>().Init(damage * 2 * Sdamage, count, dir, critical, psize * size, true);
        }
        if (randomValue > critical)
        {
            bullet.GetComponent<Bullet>().Init(damage * Sdamage, count, dir, critical, psize * size, false);
        }
        AudioManager.instance.PlaySfx(AudioManager.Sfx.Range);
    }
    void AruSkill()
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
        float psize = GameManager.instance.player.size;
        float Sdamage = GameManager.instance.player.damage;
        if (randomValue < critical)
        {
            // Skill damage is twice the regular shot's: with damage 6 and player damage 1.5, a
            // normal skill hit deals 18 and a critical deals 36.
            bullet.GetComponent<Bullet_Aru>().Init(damage * 4 * Sdamage, count, dir, critical, psize * size, true);
        }
        if (randomValue > critical)
        {
            bullet.GetComponent<Bullet_Aru>().Init(damage * 2 * Sdamage, count, dir, critical, psize * size, false);
        }
        AudioManager.instance.PlaySfx(AudioManager.Sfx.SR);
    }
}
