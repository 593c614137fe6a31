/*
 * Makes a companion follow the player's rigidbody and keeps its weapon scaled to the player's
 * stats. OnEnable fetches the player before Start, which relies on it. Start caches the components
 * and the weapon's initial damage and size. Each physics step moves the pet toward the player at 3
 * units per second when it is far enough away, then recomputes weapon stats in BaseUp.
 */
using UnityEngine;

public class Pet : MonoBehaviour
{
    public Rigidbody2D target;
    public SpriteRenderer spriter;

    public float distance = 1f;
    float tele = 3f;

    public Animator anim;
    public Rigidbody2D rigid;

    public float size;
    public Weapon weapon;
    public float damage;

    public Player player;
    Transform pPosion;

    void Start()
    {
        rigid = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        spriter = GetComponent<SpriteRenderer>();
        target = GameManager.instance.player.GetComponent<Rigidbody2D>();

        weapon = GetComponent<Weapon>();
        pPosion = player.transform;

        damage = weapon.damage;
        size = weapon.size;


    }
    void OnEnable()
    {
        player = GameManager.instance.player;
    }

    void BaseUp()
    {
        // Uses the damage captured in Start, so repeated calls don't compound. For example, player
        // damage 2, captured damage 5 and level 1 give 10.
        weapon.damage = player.damage * damage * player.baseWeaponlevel;
        weapon.size = player.size;
    }

    void FixedUpdate()
    {
        if (!GameManager.instance.isLive)
            return;

        Vector2 target_dir = target.position - rigid.position;
        // The step is 3 units per second. With a 0.02 s physics step, that is 0.06 per step.
        Vector2 next_pos = target_dir.normalized * 3 * Time.fixedDeltaTime;

        // The pet moves when either the x or the y gap exceeds distance.
        if (Mathf.Abs(rigid.position.x - target.position.x) > distance
            || Mathf.Abs(rigid.position.y - target.position.y) > distance)
        {
            rigid.MovePosition(rigid.position + next_pos);
            rigid.velocity = Vector2.zero;
            anim.SetBool("isMove", true);
            spriter.flipX = target.position.x < rigid.position.x;
        }
        else
        {
            anim.SetBool("isMove", false);
        }
        BaseUp();
    }


}
