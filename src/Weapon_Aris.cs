/*
 * Fires Weapon_Aris shots on a timer and, once fully upgraded, a charged skill. Update counts
 * time, and ArisShot and ArisSkill aim at the scanner's nearest target and set up pooled
 * Bullet_Aris objects. Charge plays an effect, then waits 3 seconds before the skill. Its LevelUp
 * replaces the base stats directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Weapon_Aris : Weapon
{
    public float skillTimer;
    public float skillTime = 15.0f;

    private void Update()
    {
        timer += Time.deltaTime;

        // weaponRate is the gap in seconds between shots; the timer resets to 0, so any overshoot
        // past it is dropped.
        if (timer > weaponRate)
        {
            timer = 0f;
            ArisShot();
        }

        if (level == maxLevel)
        {
            // The skill timer runs only at maxLevel and keeps counting during the 3-second charge,
            // so charges start every 15 seconds.
            skillTimer += Time.deltaTime;

            if (skillTimer > skillTime)
            {
                skillTimer = 0f;
                StartCoroutine(Charge());
            }
        }
    }

    //충전 모션 수행 후, 3초 후에 스킬 사용
    private IEnumerator Charge()
    {
        ChargeMosion();
        yield return new WaitForSeconds(3);
        ArisSkill();
    }

    //Level Up
    public void LevelUp(float damage, int count, float weaponRate, float critical, float size)
    {
        this.damage = damage * Character.Damage;
        // Count adds the card's per-level entry, while damage, rate, critical and size are
        // replaced; size skips Character.Size and no ApplyGear is broadcast. Damage 13 with
        // Character.Damage 1.2 gives 15.6.
        this.count += count;
        this.weaponRate = weaponRate * player.weaponRate;
        this.critical = critical + player.critical;
        this.size = size;
    }

    //아리의 샷
    void ArisShot()
    {
        if (!player.scanner.nearestTarget) //타겟(발사방향)이 없을 시 불발
            return;

        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 direction = targetPos - transform.position;
        direction = direction.normalized;

        Transform bullet = GameManager.instance.pool.Get(prefabId).transform;
        bullet.position = transform.position;
        bullet.rotation = Quaternion.FromToRotation(Vector3.up, direction);

        // critical acts as a percent chance: with critical 25, rolls under 25 double the damage.
        float rand = Random.Range(0f, 100f);

        float playerSize = GameManager.instance.player.size;
        float playerDamage = GameManager.instance.player.damage;
        if (rand < critical)
        {
            bullet.GetComponent<Bullet_Aris>().Init(2 * this.damage * playerDamage, this.count, direction, critical, playerSize * this.size, true);
        }

        if (rand > critical)
        {
            bullet.GetComponent<Bullet_Aris>().Init(this.damage * playerDamage, this.count, direction, critical, playerSize * this.size, false);
        }

        AudioManager.instance.PlaySfx(AudioManager.Sfx.arisShot);
    }

    //아리의 스킬
    public void ArisSkill()
    {
        if (!player.scanner.nearestTarget) //타겟(발사방향)이 없을 시 불발
            return;

        // Runs after Charge's 3-second wait, so this aims at whatever is nearest at that moment.
        Vector3 targetPos = player.scanner.nearestTarget.position;
        Vector3 direction = targetPos - transform.position;
        direction = direction.normalized;

        Transform bullet = GameManager.instance.pool.Get(skillPrefabId).transform;
        bullet.position = transform.position;
        bullet.rotation = Quaternion.FromToRotation(Vector3.up, direction);

        float rand = Random.Range(0f, 100f);

        float playerSize = GameManager.instance.player.size;
        float playerDamage = GameManager.instance.player.damage;
        if (rand < critical)
        {
            bullet.GetComponent<Bullet_Aris>().Init(4 * this.damage * playerDamage, this.count, direction, critical, playerSize * this.size, true);
        }
        if(rand > critical)
        {
            bullet.GetComponent<Bullet_Aris>().Init(3 * this.damage * playerDamage, this.count, direction, critical, playerSize * this.size, false);
        }

        AudioManager.instance.PlaySfx(AudioManager.Sfx.arisSkill);
    }

    //아리의 스킬 차징 모션
    void ChargeMosion()
    {
        // Uses effect pool index 3, placed at the weapon, which sits at the player's position.
        GameObject mosion = GameManager.instance.effectPool.Get(3);

        mosion.transform.position = transform.position;

        AudioManager.instance.PlaySfx(AudioManager.Sfx.arisCharge);
    }
}
