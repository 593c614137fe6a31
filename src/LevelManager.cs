/*
 * Handles pickups that touch this object's trigger. Experience goes to GameManager, the item
 * tagged "Posion" refills health to MaxHealth, and gold is added to the shared total. Each picked
 * object is deactivated rather than destroyed.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public int _exp;

    public Collider2D player;
    public Collider2D range;

    private void Awake()
    {
        player = GetComponent<Collider2D>();
    }


    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Exp"))
        {
            GetExp(collision.GetComponent<DropItem>().exp);
            collision.gameObject.SetActive(false);
        }
        else if (collision.CompareTag("Posion"))
        {
            GetFood();
            collision.gameObject.SetActive(false);
        }
        else if (collision.CompareTag("Gold"))
        {
            GameManager.instance.gold += collision.GetComponent<DropItem>().gold;
            collision.gameObject.SetActive(false);
        }

    }

    public void GetFood()
    {
        GameManager.instance.health = GameManager.instance.MaxHealth;
    }
    public void GetExp(int exp)
    {
        // Experience is ignored while the game isn't live. _exp holds only the latest amount, not
        // a running sum.
        if (!GameManager.instance.isLive)
            return;
        _exp = exp;
        GameManager.instance.GetExp(exp);
    }



}
