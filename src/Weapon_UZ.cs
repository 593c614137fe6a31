/*
 * Fires single launcher rounds and a slower skill volley at the player's nearest scanned target,
 * drawing rounds from the GameManager pool. Update advances timer and skillTimer by frame time.
 * Passing weaponRate fires one round at once, with no burst. Passing skillTime fires one skill
 * round below level 5, or a three-round fan at level 5 and above. Skill rounds also receive the
 * target's position at the moment of firing, along with their direction.
 */
using UnityEngine;

public class Weapon_UZ : Weapon
{
    public float skillTimer;
    /// <summary>
    /// Seconds between skill activations; skillTimer is reset to zero each time it fires, so any
    /// overshoot is dropped.
    /// </summary>
    public float skillTime = 15f;
    void Update()
    {
        timer += Time.deltaTime;
        skillTimer += Time.deltaTime;

        if (timer > weaponRate)
        {
            timer = 0f;
            UzShot();
        }
        if (skillTimer > skillTime)
        {
            if (level >= 5)
            {
                skillTimer = 0f;
                UzSkillMax();
            }
            else
            {
                skillTimer = 0f;
                UzSkill();
            }
        }
    }

    /// <summary>
    /// Damage is replaced and scaled by Character.Damage, count is added, and rate is multiplied
    /// and critical added with the player's values.
    /// </summary>
    public void LevelUp(float damage, int count, float weaponRate, float critical, float size)
    {
        this.damage = damage * Character.Damage;
        this.count += count;
        this.weaponRate = weaponRate * player.weaponRate;
        this.critical = critical + player.critical;
        this.size = size;
    }

    void UzShot()
    {
        if (!player.scanner.nearestTarget)
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 dir = targetPos - transform.position;
        dir = dir.normalized;

        Transform Ubullet = GameManager.instance.pool.Get(prefabId).transform;

        Ubullet.position = transform.position;
        Ubullet.rotation = Quaternion.FromToRotation(Vector3.up, dir);
        float randNum = Random.Range(0.0f, 100.0f);
        float playerDamage = GameManager.instance.player.damage;
        float playerSize = GameManager.instance.player.size;

        // A roll from 0 to 100 under critical doubles damage; critical 25 means about a quarter of
        // rolls land in this branch.
        if (randNum < critical)
        {
            Ubullet.GetComponent<Bullet_UZ>().Init(2f * damage * playerDamage, count, dir, critical, playerSize * size, true);
        }
        if (randNum > critical)
        {
            Ubullet.GetComponent<Bullet_UZ>().Init(damage * playerDamage, count, dir, critical, playerSize * size, false);
        }

        AudioManager.instance.PlaySfx(AudioManager.Sfx.g_launcher);
    }

    void UzSkill()
    {
        if (!player.scanner.nearestTarget)
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 dir = targetPos - transform.position;
        dir = dir.normalized;

        Transform UbulletSkill = GameManager.instance.pool.Get(skillPrefabId).transform;

        UbulletSkill.position = transform.position;
        UbulletSkill.rotation = Quaternion.FromToRotation(Vector3.up, dir);
        float randNum = Random.Range(0.0f, 100.0f);
        float playerDamage = GameManager.instance.player.damage;
        float playerSize = GameManager.instance.player.size;

        if (randNum < critical)
        {
            // Skill damage is 2 times base, or 3.5 times on a critical, at 1.2 times size; damage
            // 10 with player damage 1 gives 20 or 35.
            UbulletSkill.GetComponent<Bullet_UZSkill>().Init(3.5f * damage * playerDamage, count, dir, critical, 1.2f * playerSize * size, targetPos, true);
        }
        if (randNum > critical)
        {
            UbulletSkill.GetComponent<Bullet_UZSkill>().Init(2f * damage * playerDamage, count, dir, critical, 1.2f * playerSize * size, targetPos, false);
        }

        AudioManager.instance.PlaySfx(AudioManager.Sfx.g_launcher);
    }

    void UzSkillMax()
    {
        if (!player.scanner.nearestTarget)
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 dir = targetPos - transform.position;
        dir = dir.normalized;

        Transform UbulletSkill1 = GameManager.instance.pool.Get(skillPrefabId).transform;

        UbulletSkill1.position = transform.position;
        UbulletSkill1.rotation = Quaternion.FromToRotation(Vector3.up, dir);

        // The extra skill rounds fan out 45 degrees to either side of the target direction,
        // rotated about the z axis.
        Vector3 dir2 = Quaternion.AngleAxis(45, Vector3.forward) * dir;

        Transform UbulletSkill2 = GameManager.instance.pool.Get(skillPrefabId).transform;

        UbulletSkill2.position = transform.position;
        UbulletSkill2.rotation = Quaternion.FromToRotation(Vector3.up, dir2);

        Vector3 dir3 = Quaternion.AngleAxis(-45, Vector3.forward) * dir;

        Transform UbulletSkill3 = GameManager.instance.pool.Get(skillPrefabId).transform;

        UbulletSkill3.position = transform.position;
        UbulletSkill3.rotation = Quaternion.FromToRotation(Vector3.up, dir3);

        // A single roll decides only the centre round's critical; both side rounds use normal
        // skill damage but get the same targetPos as the centre round.
        float randNum = Random.Range(0.0f, 100.0f);
        float playerDamage = GameManager.instance.player.damage;
        float playerSize = GameManager.instance.player.size;

        if (randNum < critical)
        {
            UbulletSkill1.GetComponent<Bullet_UZSkill>().Init(3.5f * damage * playerDamage, count, dir, critical, 1.2f * playerSize * size, targetPos, true);
        }
        if (randNum > critical)
        {
            UbulletSkill1.GetComponent<Bullet_UZSkill>().Init(2f * damage * playerDamage, count, dir, critical, 1.2f * playerSize * size, targetPos, false);
        }

        UbulletSkill2.GetComponent<Bullet_UZSkill>().Init(2f * damage * playerDamage, count, dir2, critical, 1.2f * playerSize * size, targetPos, false);
        UbulletSkill3.GetComponent<Bullet_UZSkill>().Init(2f * damage * playerDamage, count, dir3, critical, 1.2f * playerSize * size, targetPos, false);

        AudioManager.instance.PlaySfx(AudioManager.Sfx.g_launcher);
    }
}
