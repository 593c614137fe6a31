/*
 * Moves ground tiles and enemies when they leave the trigger tagged Area. A ground tile jumps 60
 * units toward the player along the axis with the larger offset, or along both axes on a tie. An
 * enemy whose collider is enabled jumps past the player to its far side, with a small random
 * offset.
 */
using UnityEngine;

public class Reposition : MonoBehaviour
{
    Collider2D coll;

    private void Awake()
    {
        coll = GetComponent<Collider2D>();
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (!collision.CompareTag("Area"))
            return;
        Vector3 playerPos = GameManager.instance.player.transform.position;
        Vector3 myPos = transform.position;

        switch (transform.tag)
        {
            case "Ground":
                float diffx = playerPos.x - myPos.x;
                float diffy = playerPos.y - myPos.y;
                // Mathf.Sign returns 1 for 0, so a zero offset still moves the tile in the
                // positive direction.
                float dirx = Mathf.Sign(diffx);
                float diry = Mathf.Sign(diffy);
                diffx = Mathf.Abs(diffx);
                diffy = Mathf.Abs(diffy);

                // If the player is 40 units right of and 10 units above the tile, the tile moves
                // 60 to the right only.
                if(diffx > diffy)
                {
                    // Translate uses local space by default, so the 60-unit steps follow the
                    // object's own axes.
                    transform.Translate(Vector3.right * dirx * 60);
                }
                else if(diffx < diffy)
                {
                    transform.Translate(Vector3.up * diry * 60);
                }
                else
                {
                    transform.Translate(Vector3.right * dirx * 60);
                    transform.Translate(Vector3.up * diry * 60);
                }
                break;

            case "Enemy":
                if (coll.enabled)
                {
                    Vector3 dist = playerPos - myPos;
                    // Integer Random.Range gives each component a whole number from -3 to 2.
                    Vector3 ran = new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), 0f);
                    // dist points from this enemy to the player, so moving by four times it puts
                    // the enemy three times as far away on the opposite side. An enemy 10 units
                    // left of the player ends up 30 units to its right, plus the random offset.
                    transform.Translate(ran + dist * 4);
                }
                break;

            default:
                break;
        }
    }
}
