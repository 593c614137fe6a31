/*
 * Follows the player's Rigidbody2D and at intervals pulls nearby dropped items toward itself.
 * FixedUpdate steps the drone toward the player at 3 units per second while either axis gap
 * exceeds 2, flipping the sprite to face the player. A timer fires every magnettime seconds: first
 * 60 to 89, then 30 to 99. Each firing collects colliders on objectLayer within radius and starts
 * one glide per active DropItem. Each glide disables the item's collider until the item is within
 * 0.1 of where the drone stood when that glide began.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Special_drone : MonoBehaviour
{
    public Rigidbody2D target;
    public SpriteRenderer spriter;
    public Rigidbody2D rigid;
    public Player player;
    private int magnettime;
    private float timer;
    public LayerMask objectLayer;
    private float distance = 2f;
    private float tele = 3f;

    public float radius = 50f;
    public float moveSpeed = 0.05f;
    public string objectLayerName = "Item";

    void Start()
    {
        rigid = GetComponent<Rigidbody2D>();
        spriter = GetComponent<SpriteRenderer>();
        target = GameManager.instance.player.GetComponent<Rigidbody2D>();
        player = GameManager.instance.player;
        // The integer Range excludes 90, so the first pull comes after 60 to 89 seconds.
        magnettime = Random.Range(60, 90);
    }
    private void FixedUpdate()
    {
        if (!GameManager.instance.isLive)
            return;

        Vector2 dirVec = target.position - rigid.position;
        // Example: with a fixedDeltaTime of 0.02, each step covers 0.06 units.
        Vector2 nextVec = dirVec.normalized * 3f * Time.fixedDeltaTime;


        // Moves while more than 2 units away on either axis.
        if (Mathf.Abs(rigid.position.x - target.position.x) > distance ||
            Mathf.Abs(rigid.position.y - target.position.y) > distance)
        {
            rigid.MovePosition(rigid.position + nextVec);
            // Velocity is cleared so the body moves only through MovePosition.
            rigid.velocity = Vector2.zero;
            // 드론 회전
            spriter.flipX = target.position.x < rigid.position.x;
        }

        // 일정 간격으로 마그넷
        timer += Time.deltaTime;
        // Inside FixedUpdate, Time.deltaTime equals the fixed step, so timer counts game seconds.
        if (timer >= magnettime)
        {
            timer = 0;
            StartCoroutine(MoveObjectsToPlayer());
        }
    }
    IEnumerator MoveObjectsToPlayer()
    {
        
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, radius, objectLayer);
        Debug.Log(colliders);
        
        foreach (Collider2D collider in colliders)
        {
            // Each collider on objectLayer is expected to carry a DropItem.
            DropItem pooledObject = collider.GetComponent<DropItem>();
            Debug.Log(pooledObject);
            if (pooledObject.gameObject.activeSelf)
            {
                StartCoroutine(MoveObjectToPlayer(pooledObject));
                Debug.Log("실행");
            }
        }
        // The next interval is drawn from 30 to 99 seconds; timer was already reset.
        magnettime = Random.Range(30, 100);
        yield return null;
    }


    IEnumerator MoveObjectToPlayer(DropItem pooledObject)
    {
        Collider2D collider;

        if (pooledObject.TryGetComponent<Collider2D>(out collider))
        {
            collider.enabled = false; // Collider 끄기
        }

        // The destination is fixed when the glide starts; later drone movement is not followed.
        Vector2 targetPosition = transform.position;
        float startTime = Time.time;
        float startDistance = Vector2.Distance(pooledObject.transform.position, targetPosition);

        while (Vector2.Distance(pooledObject.transform.position, targetPosition) > 0.1f)
        {
            // Example: startDistance 10, moveSpeed 0.05, 2 s elapsed gives 0.01 of the remaining
            // gap per frame, so the pull speeds up over time and starts slower for far items.
            float progress = (Time.time - startTime) / startDistance * moveSpeed;
            pooledObject.transform.position = Vector2.Lerp(pooledObject.transform.position, targetPosition, progress);

            yield return null;
        }

        // The collider comes back only after the item arrives.
        if (collider != null)
        {
            collider.enabled = true; // Collider 켜기
        }
    }
}
