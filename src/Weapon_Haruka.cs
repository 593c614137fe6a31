/*
 * Shoots at the nearest scanned target on every weaponRate interval. On a separate skillTime clock
 * it restores one health point through the shared GameManager. At maxLevel the skill tick also
 * fires a heavier shot from the same prefab right after the heal. LevelUp sets the stats that both
 * shots read.
 */
using UnityEngine;

public class Weapon_Haruka : Weapon
{
    public float skillTime = 10.0f;
    public float skillTimer;
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        skillTimer += Time.deltaTime;

        if (timer > weaponRate)
        {
            timer = 0f;
            HarukaShot();
        }
        if (skillTimer > skillTime)
        {
            // Both branches reset skillTimer before acting, so healing happens at most once per
            // skillTime at any level.
            if (level == maxLevel)
            {
                skillTimer = 0f;
                HarukaSkill();
                MaxHarukaShot();
            }
            else
            {
                skillTimer = 0f;
                HarukaSkill();
            }
        }
        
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

    void HarukaShot() //기본샷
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


        // This Init receives the weapon size without the player size factor that MaxHarukaShot
        // applies.
        if (randomValue < critical)
        {
            bullet.GetComponent<Bullet_Haruka>().Init(damage * 2 * GameManager.instance.player.damage, count, dir, critical, size, true);
        }
        if (randomValue > critical)
        {
            bullet.GetComponent<Bullet_Haruka>().Init(damage * GameManager.instance.player.damage, count, dir, critical, size, false);
        }
        
        AudioManager.instance.PlaySfx(AudioManager.Sfx.SG);
     }

    void MaxHarukaShot()
    {
        // Returns without firing when no target exists; the heal that ran just before it still
        // counts for this tick.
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
            // The max-level shot multiplies damage by 3, or by 5 on a critical; with damage 4 and
            // player damage 1 that gives 12 or 20.
            bullet.GetComponent<Bullet_Haruka>().Init(damage * 5 * Sdamage, count, dir, critical, Psize * size, true);
        }
        if (randomValue > critical)
        {
            bullet.GetComponent<Bullet_Haruka>().Init(damage * 3 * Sdamage, count, dir, critical, Psize * size, false);
        }
        AudioManager.instance.PlaySfx(AudioManager.Sfx.SG);
    }
    void HarukaSkill()
    {
        // Health rises only while it is below MaxHealth, one point per skill tick.
        if (GameManager.instance.health < GameManager.instance.MaxHealth)
        {
            GameManager.instance.health += 1;
        }
      
    }
}
