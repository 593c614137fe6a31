/*
 * Follows the player at 2.5 units per second while the straight-line distance exceeds 1.5,
 * flipping the sprite to face the player. It pulls items on objectLayer within radius toward
 * itself. Pulls come from two separate 2-second clocks, the MagnetStart loop and the FixedUpdate
 * timer, so each period can start two scans. Each glide disables the item's collider until the
 * item is within 0.1 of the spot where the robot stood when that glide started. For playerId 8 it
 * also shows a speech object for two seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class Uniqe_RobotAris : MonoBehaviour
{
    public Rigidbody2D target;
    public SpriteRenderer spriter;
    public Rigidbody2D rigid;
    public Player player;
    private float timer;
    public LayerMask objectLayer;
    private float distance = 1.5f;
    private float tele = 3f;
    private ContactFilter2D filter;

    public float radius = 50f;
    public float moveSpeed = 0.2f;
    public Collider2D collider2d;
    public GameObject talkAris;

    void Start()
    {
        rigid = GetComponent<Rigidbody2D>();
        spriter = GetComponent<SpriteRenderer>();
        target = GameManager.instance.player.GetComponent<Rigidbody2D>();
        player = GameManager.instance.player;
        // This takes the first DataBaseManager found in the scene, which must exist.
        talkAris = FindObjectOfType<DataBaseManager>().inGameTalk;



        StartCoroutine(MagnetStart());
        // The speech bubble appears only when playerId is 8.
        if(GameManager.instance.playerId == 8)
        {
            StartCoroutine(Talk());
        }
    }
    IEnumerator Talk()
    {
        talkAris.SetActive(true);
        talkAris.GetComponentInChildren<Text>().text = "이건 아리스가 아닙니다!";
        // Scaled time, so a timeScale of 0 holds the bubble open.
        yield return new WaitForSeconds(2f);
        talkAris.SetActive(false);
    }
    IEnumerator MagnetStart()
    {
        // This runs until the component's coroutines stop, for example when its object is disabled
        // or destroyed.
        while (true)
        {
            yield return new WaitForSeconds(2f);
            StartCoroutine(MoveObjectsToPlayer());
        }
    }

    private void FixedUpdate()
    {
        if (!GameManager.instance.isLive)
            return;

        Vector2 dirVec = target.position - rigid.position;
        // Example: with a 0.02 fixed step, each step moves 0.05 units.
        Vector2 nextVec = dirVec.normalized * 2.5f * Time.fixedDeltaTime;

        // Straight-line distance here, unlike the drone's per-axis check.
        if (Vector2.Distance(rigid.position, target.position) > distance)
        {
            rigid.MovePosition(rigid.position + nextVec);
            rigid.velocity = Vector2.zero;
            spriter.flipX = target.position.x < rigid.position.x;
        }
        // A second clock, independent of MagnetStart, that also starts a pull every 2 seconds.
        timer += Time.deltaTime;
        if (timer >= 2f)
        {
            timer = 0;
            StartCoroutine(MoveObjectsToPlayer());
        }
    }
    IEnumerator MoveObjectsToPlayer()
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, radius, objectLayer);

        foreach (Collider2D collider in colliders)
        {
            
            DropItem pooledObject = collider.GetComponent<DropItem>();
            if (pooledObject.gameObject.activeSelf)
            {
                StartCoroutine(MoveObjectToPlayer(pooledObject));
            }
        }
        yield return null;
    }


    IEnumerator MoveObjectToPlayer(DropItem pooledObject)
    {
        Collider2D collider;

        if (pooledObject.TryGetComponent<Collider2D>(out collider))
        {
            collider.enabled = false; // Collider 끄기
        }

        Vector2 targetPosition = transform.position;
        float startTime = Time.time;
        float startDistance = Vector2.Distance(pooledObject.transform.position, targetPosition);

        while (Vector2.Distance(pooledObject.transform.position, targetPosition) > 0.1f)
        {
            // Example: startDistance 5, moveSpeed 0.2, 1 s elapsed gives 0.04 of the remaining gap
            // per frame.
            float progress = (Time.time - startTime) / startDistance * moveSpeed;
            pooledObject.transform.position = Vector2.Lerp(pooledObject.transform.position, targetPosition, progress);

            yield return null;
        }

        if (collider != null)
        {
            collider.enabled = true; // Collider 켜기
        }
    }
}
