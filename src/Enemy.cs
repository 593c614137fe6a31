/*
 * Regular pooled enemy. OnEnable resets it, and Init or EventInit loads spawn stats. FixedUpdate
 * chases the player while isMoving is set. A bullet hit lowers health, shows pooled damage text
 * and applies knockback. At zero health it drops exp and items through Drop, counts the kill and
 * plays the Dead animation. CC and IoriSkill-style callers pause movement through speed and
 * isMoving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float speed;
    public float health;
    public float maxHealth;
    public int exp;
    public RuntimeAnimatorController[] animCon;
    public Rigidbody2D target;
    public bool isLive;
    public Animator anim;
    public Rigidbody2D rigid;
    public Collider2D coll;
    public SpriteRenderer spriter;
    /// <summary>
    /// A single reusable instance, so KnockBack doesn't create one on every hit.
    /// </summary>
    public WaitForFixedUpdate wait;
    public Drop drop;
    public GameObject hudDamageText;
    public GameObject hudCriDamageText;
    public Transform hudPos;

    

    private void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
        coll = GetComponent<Collider2D>();
        anim = GetComponent<Animator>();
        spriter = GetComponent<SpriteRenderer>();
        drop = GetComponent<Drop>();
        wait = new WaitForFixedUpdate();
        
    }

    public void FixedUpdate()
    {
        if (!GameManager.instance.isLive)
        {
            return;
        }

        // While the Hit animation plays, this skips the step that zeroes velocity, so the
        // knockback impulse can move the enemy.
        if (!isLive || anim.GetCurrentAnimatorStateInfo(0).IsName("Hit"))
        {
            return;
        }

        Vector2 dirvec = target.position - rigid.position;
        Vector2 nextVec = dirvec.normalized * speed * Time.fixedDeltaTime;

        if (isMoving)
        {
            rigid.MovePosition(rigid.position + nextVec);
            // Clears leftover velocity so knockback ends once chasing resumes.
            rigid.velocity = Vector2.zero;
        }
        else if (!isMoving)
        {
            StartCoroutine(ReMove());
        }
        
    }

    /// <summary>
    /// Holds the enemy still, then makes it move again after 1.5 s.
    /// </summary>
    public IEnumerator ReMove()
    {
        rigid.velocity = Vector2.zero;
        yield return new WaitForSeconds(1.5f);
        isMoving = true;
    }

    public void LateUpdate()
    {
        

        if (!GameManager.instance.isLive)
        {
            return;
        }

        if (!isLive)
        {
            return;
        }

        spriter.flipX = target.position.x < rigid.position.x;
    }

    /// <summary>
    /// Resets state each time the pool reactivates this enemy. Stats come from Init or EventInit
    /// afterwards.
    /// </summary>
    public void OnEnable()
    {
        target = GameManager.instance.player.GetComponent<Rigidbody2D>();
        isLive = true;
        coll.enabled = true;
        rigid.simulated = true;
        spriter.sortingOrder = 2;
        anim.SetBool("Dead", false);
        health = maxHealth;
    }

    public void Init(SpawnData data)
    {
        // spriteType must be a valid index into animCon.
        anim.runtimeAnimatorController = animCon[data.spriteType];
        speed = data.speed;
        maxHealth = data.health;
        health = data.health;
        exp = data.exp;
    }

    public void EventInit(SpawnEventData data)
    {
        anim.runtimeAnimatorController = animCon[data.spriteType];
        speed = data.speed;
        maxHealth = data.health;
        health = data.health;
        exp = data.exp;
    }

    public void Explosion(float damage)
    {
        Debug.Log("enemy explosion");
        health -= damage;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Bullet") || !isLive)
        {
            return;
        }
        float hitDamage = collision.GetComponent<Bullet>().damage;
        health -= collision.GetComponent<Bullet>().damage;
        // A critical hit takes text from uiManager entry 1, and a normal hit from entry 0.
        bool criCheck = collision.GetComponent<Bullet>().cricheck;

        if (criCheck == true)
        {
            CriDamageText(hitDamage);
        }
        else if(criCheck == false)
        {
            DamageText(hitDamage);
        }
        StartCoroutine(KnockBack());

        if (health > 0)
        {
            anim.SetTrigger("Hit");
            AudioManager.instance.PlaySfx(AudioManager.Sfx.Hit);
        }
        else
        {
            isLive = false;
            coll.enabled = false;
            rigid.simulated = false;
            spriter.sortingOrder = 1;
            anim.SetBool("Dead", true);
            GameManager.instance.kill++;
            // The whole exp value goes into one orb, whose tier comes from Drop.DropExp.
            drop.DropExp(exp);
            drop.Dropitem();

            GameManager.instance.KillExp();

            if (GameManager.instance.isLive)
            {
                AudioManager.instance.PlaySfx(AudioManager.Sfx.Hit);
            }
        }
    }

    public IEnumerator KnockBack()
    {
        yield return wait;

        Vector3 playerPos = GameManager.instance.player.transform.position;
        Vector3 dirVec = transform.position - playerPos;
        rigid.AddForce(dirVec.normalized * 1.5f, ForceMode2D.Impulse);
    }

    /// <summary>
    /// Deactivating returns the enemy to the pool.
    /// </summary>
    public void Dead()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The cast drops any fraction, so a 12.7 hit shows as 12.
    /// </summary>
    public void DamageText(float damage)
    {
        Transform text = GameManager.instance.uiManager.Get(0).transform;
        text.transform.position = hudPos.position;
        text.GetComponent<DamageText>().damage = (int)damage;
    }

    public void CriDamageText(float damage)
    {
        Transform text = GameManager.instance.uiManager.Get(1).transform;
        text.transform.position = hudPos.position;
        text.GetComponent<DamageText>().damage = (int)damage;
    }

    public bool isMoving = true;

    /// <summary>
    /// Starts a 1.5 s stop. See Slow.
    /// </summary>
    public void CC()
    {
        StartCoroutine(Slow());
    }

    /// <summary>
    /// Stops the enemy for 1.5 s, then restores the speed saved at the start. A CC while one is
    /// running adds nothing, so the first one restores the real speed.
    /// </summary>
    IEnumerator Slow()
    {
        float bfspeed = speed;
        if (bfspeed == 0)
        {
            yield break;
        }
        speed = 0;
        yield return new WaitForSeconds(1.5f);
        speed = bfspeed;
    }
}
