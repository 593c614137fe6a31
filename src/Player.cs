/*
 * Controls the player character. It reads move input, moves the rigidbody in FixedUpdate and
 * drives animation and facing. It takes damage from enemy contact and enemy bullets, and triggers
 * GameOver once GameManager's health drops below zero. On enable it combines base stats with the
 * chosen character's modifiers and the saved shop bonuses. Picked items go into the
 * InventoryManager on the same object, filling slots in order.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public PlusPlayerData pluspData = new PlusPlayerData();

    public float speed = 3f;
    public float damage = 1f;
    public float size = 1f;
    public float critical = 1f;
    public float weaponRate = 1.5f; // 공격 속도
    public float weaponSpeed = 100f; // 발사체 속력/ 발사체 사거리
    public int baseWeaponlevel = 1;


    public Vector2 inputVec;
    public int count;
    public Scanner scanner;

    public RuntimeAnimatorController[] animCon;
    SpriteRenderer spriter;
    Rigidbody2D rigid;
    Animator anim;

    public InventoryManager invenManager;
    public int weaponIndex;
    public int gearIndex;
    public int ItemIndex;

    public TalkManager talkManager;

    PlayerData pData;


    void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
        spriter = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        scanner = GetComponent<Scanner>();
        invenManager = GetComponent<InventoryManager>();
        // LoadManager.instance must already exist here, or this throws a NullReferenceException.
        pData = LoadManager.instance.playerData;
    }

    void OnEnable()
    {
        // Runs on every enable and builds on the current field values. Critical adds the character
        // value, while weapon rate is multiplied by the saved factor; with both factors at 1 it
        // stays 1.5.
        speed = speed * Character.Speed + pData._pspeed;
        damage = damage * Character.Damage + pData._pdamage;
        critical = critical + Character.Critical + pData._pcritical;
        size = size * Character.Size + pData._psize;
        weaponRate = weaponRate * Character.WeaponRate * pData._pweaponRate;
        weaponSpeed = weaponSpeed * Character.WeaponSpeed + pData._pweaponSpeed;
        count += Character.Count;

        // playerId indexes animCon, so it must be within the array's bounds.
        anim.runtimeAnimatorController = animCon[GameManager.instance.playerId];

    }

    void Update()
    {
        if (!GameManager.instance.isLive)
            return;

    }

    void FixedUpdate()
    {
        if (!GameManager.instance.isLive)
            return;

        // Normalizing keeps diagonal movement as fast as straight movement.
        Vector2 nextVec = inputVec.normalized * speed * Time.fixedDeltaTime;
        rigid.MovePosition(rigid.position + nextVec);
    }

    void OnMove(InputValue value)
    {
        inputVec = value.Get<Vector2>();
    }

    void LateUpdate()
    {
        if (!GameManager.instance.isLive)
            return;

        anim.SetFloat("Speed", inputVec.magnitude);

        // The current facing is kept when there is no horizontal input.
        if (inputVec.x != 0)
        {
            spriter.flipX = inputVec.x < 0;
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (!GameManager.instance.isLive)
            return;

        if (collision.gameObject.CompareTag("Enemy"))
        {
            // Contact drains 10 health per second. At 0.02 s per frame, that is 0.2 per frame.
            GameManager.instance.health -= Time.deltaTime * 10;
        }

        // The test is strictly below zero, so a player at exactly 0 health is still alive.
        // Children from index 2 onward are hidden, and the first two stay visible.
        if (GameManager.instance.health < 0)
        {
            for (int i = 2; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }

            anim.SetTrigger("Dead");
            GameManager.instance.GameOver();
        }
    }

    public void SpwanItem(GameObject item, Image image)
    {

        // ItemIndex advances on each call, so items fill slots 0, 1 and 2 in order.
        invenManager.AddItem(ItemIndex, item.gameObject, image);
        ItemIndex++;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("EnemyBullet"))
            return;

        GameManager.instance.health -= collision.GetComponent<EnemyBullet>().damage;

        if (GameManager.instance.health < 0)
        {
            for (int i = 2; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }

            anim.SetTrigger("Dead");
            GameManager.instance.GameOver();
        }
    }

}
