/*
 * Weapon subclass that fires every weaponRate seconds, counting time even when the game is not
 * live. Fire needs a nearest target from the player's scanner. It plays the attack animations,
 * takes a pooled prefabId object and places it on the target. It then initialises
 * Bullet_IrohaTank, doubling the damage on a critical roll.
 */
using UnityEngine;

public class Uniqe_IrohaTank : Weapon
{
    public Animator anim;
    void Start()
    {
        player = GameManager.instance.player;
        anim = GetComponent<Animator>();
    }
    void Update()
    {

        timer += Time.deltaTime;

        if (timer > weaponRate)
        {
            Fire();

            timer = 0f;
        }
    }
    void Fire()
    {
        // Without a target nothing is fired, yet Update still resets timer, so the next try waits
        // a full interval.
        if (!player.scanner.nearestTarget)
            return;

        anim.SetTrigger("Attack");
        anim.SetTrigger("Move");

        Vector3 targetPos = player.scanner.nearestTarget.position; //위치
        // The bullet is placed directly on the target rather than fired from the randomValue.
        Transform bullet = GameManager.instance.pool.Get(prefabId).transform; //가져옴
        bullet.position = targetPos;
        // The roll is out of 100: with critical 30, a roll of 12.5 is critical and a roll of 55 is
        // normal.
        float randomValue = UnityEngine.Random.Range(0f, 100f);
        if (randomValue < critical)
        {
            // The weapon damage is multiplied by the player's damage again at fire time.
            bullet.GetComponent<Bullet_IrohaTank>().Init(2 * damage * GameManager.instance.player.damage, critical, size, true);
        }
        if (randomValue > critical)
        {
            bullet.GetComponent<Bullet_IrohaTank>().Init(damage * GameManager.instance.player.damage, critical, size, false);
        }


        AudioManager.instance.PlaySfx(AudioManager.Sfx.Range);

    }
}
