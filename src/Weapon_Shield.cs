/*
 * Keeps count rounds orbiting evenly around this object and spins the whole ring while the game is
 * live. Update calls Batch every frame. Batch reuses existing children, pulls extra rounds from
 * the pool and parents them here, then lays each one out afresh.
 */
using UnityEngine;

public class Weapon_Shield : Weapon
{
    void Update()
    {
        if (!GameManager.instance.isLive)
            return;
        
        timer += Time.deltaTime;
        
        Batch();

        transform.Rotate(Vector3.back * weaponSpeed * Time.deltaTime);
    }

    public void LevelUp(float damage, int count, float weaponSpeed, float critical, float size)
    {
        this.damage = damage * Character.Damage;
        this.count += count;
        this.weaponSpeed = weaponSpeed;
        this.critical = critical;
        this.size = size;

        if (id == 0)
            Batch();
    }

    void Batch()
    {
        for (int i = 0; i < count; i++)
        {
            Transform bullet;

            if (i < transform.childCount)
            {
                bullet = transform.GetChild(i);
            }
            else
            {
                bullet = GameManager.instance.pool.Get(prefabId).transform;
                bullet.parent = transform;
            }

            // Resetting local position and rotation first stops the rotate and translate below
            // from stacking across frames.
            bullet.localPosition = Vector3.zero;
            bullet.localRotation = Quaternion.identity;

            // 360°/count → 원 둘레를 count만큼 등분
            Vector3 rotVec = Vector3.forward * 360f * i / count;
            bullet.Rotate(rotVec);
            // After the rotation, up points outward, so each round sits 1.5 world units out along
            // its angle; with count 3, the rounds sit at 0, 120 and 240 degrees.
            bullet.Translate(bullet.up * 1.5f, Space.World);
            // Because Batch runs every frame, the critical roll and damage are recomputed for
            // every round every frame.
            float randNum = Random.Range(0.0f, 100.0f);
            float playerDamage = GameManager.instance.player.damage;
            float playerSize = GameManager.instance.player.size;

            if (randNum < critical)
            {
                bullet.GetComponent<Bullet>().Init(2f * damage * playerDamage, -100, Vector3.zero, critical, playerSize * size, true);
            }
            if (randNum > critical)
            {
                bullet.GetComponent<Bullet>().Init(damage * playerDamage, -100, Vector3.zero, critical, playerSize * size, false);
            }
        }
    }
}
