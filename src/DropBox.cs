/*
 * Pooled pickup box. Init stores a tier from 0 to 2 and picks the matching sprite. When the player
 * touches the box, it calls the matching RandomboxManager reward and deactivates, which sends it
 * back to DropItemManager's pool.
 */
using UnityEngine;

public class DropBox : MonoBehaviour
{
    public int number;
    public Sprite[] boxColor;
    public RandomboxManager ranManager;

    public void OnEnable()
    {
        // Found again on every enable, because a pooled box can be reused after a scene change.
        ranManager = FindObjectOfType<RandomboxManager>();
    }

    /// <summary>
    /// boxColor needs at least three sprites. Other numbers keep the current sprite.
    /// </summary>
    public void Init(int number)
    {
        this.number = number;

        switch (number)
        {
            case 0:
                gameObject.GetComponent<SpriteRenderer>().sprite = boxColor[0];
                break;
            case 1:
                gameObject.GetComponent<SpriteRenderer>().sprite = boxColor[1];
                break;
            case 2:
                gameObject.GetComponent<SpriteRenderer>().sprite = boxColor[2];
                break;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Player"))
        {
            return;
        }

        // Tier 0 calls Blue, tier 1 calls Gold and tier 2 calls Pink. Any other number leaves the
        // box active.
        switch (number)
        {
            case 0:
                ranManager.Blue();
                gameObject.SetActive(false);
                break;
            case 1:
                ranManager.Gold();
                gameObject.SetActive(false);
                break;
            case 2:
                ranManager.Pink();
                gameObject.SetActive(false);
                break;
        }
    }
}
