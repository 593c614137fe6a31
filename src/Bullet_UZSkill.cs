/*
 * Projectile aimed at a target point that explodes once it comes within 0.1 units of that point or
 * after 1.35 seconds, whichever comes first. Init must run before the first Update, since only
 * Init sets the transform and target that Update reads. It has no enemy hit handler, so all its
 * damage comes from the explosion.
 */
using UnityEngine;

public class Bullet_UZSkill : MonoBehaviour
{
    public float damage;
    public int per;
    public int prefabId;
    public float critical;
    public float size;
    public bool cricheck;
    Transform mytransform;

    public Vector3 targetPos;

    Rigidbody2D rigid;

    /// <summary>
    /// Seconds since the projectile last started; reset whenever it explodes.
    /// </summary>
    private float timer;


    void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        timer += Time.deltaTime;
        if (Vector3.Distance(mytransform.position, targetPos) <= 0.1f)
        {
            // The timer is reset before deactivation, so a reused object starts its 1.35-second
            // count from zero.
            timer = 0;
            Explode();
            gameObject.SetActive(false);
        }
        // Runs after the distance check, so a projectile that has just exploded and been
        // deactivated this frame has a timer of 0 and skips this branch.
        if (timer > 1.35f)
        {
            Explode();
            timer = 0;
            gameObject.SetActive(false);
        }
    }

    public  void Init(float damage, int per, Vector3 dir,float critical,float size,Vector3 pos,bool cricheck)
    {
        this.damage = damage;
        this.per = per;
        targetPos = pos;
        this.cricheck = cricheck;
        this.critical = critical;
        this.size = size;
        mytransform = gameObject.GetComponent<Transform>();
        mytransform.localScale = new Vector3(size, size, size);
        rigid.velocity = dir * 7f;
    }


    void Explode()
    {

        AudioManager.instance.PlaySfx(AudioManager.Sfx.Explosion);
        Transform explosion = GameManager.instance.pool.Get(prefabId).transform;
        explosion.position = transform.position;
        // The explosion is 1.5 times the projectile's size, for example size 2 gives scale 3.
        explosion.GetComponent<Explosion>().Init(damage, critical, 1.5f*size, false);
    }

    

    void OnTriggerExit2D(Collider2D collision)
    {
        // Per is only compared with -100 here; nothing in this class counts it down.
        if (!collision.CompareTag("Area") || per == -100)
        {
            return;
        }
        gameObject.SetActive(false);

    }





}
