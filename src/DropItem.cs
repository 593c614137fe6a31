/*
 * Pooled experience orb. Init sets the exp it carries and one of four sprites.
 */
using UnityEngine;

public class DropItem : MonoBehaviour, ICollectable
{
    public int exp;
    public int gold = 1;
    int number;
    public Sprite[] expicons;

    public void Init(int exp, int number)
    {
        this.exp = exp;
        this.number = number;

        switch (number)
        {
            case 0:
                gameObject.GetComponent<SpriteRenderer>().sprite = expicons[0];
                break;
            case 1:
                gameObject.GetComponent<SpriteRenderer>().sprite = expicons[1];
                break;
            case 2:
                gameObject.GetComponent<SpriteRenderer>().sprite = expicons[2];
                break;
            case 3:
                gameObject.GetComponent<SpriteRenderer>().sprite = expicons[3];
                break;
        }
    }

    /// <summary>
    /// Gives the exp only if the first LevelManager found is tagged Player. Otherwise the orb stays
    /// active.
    /// </summary>
    public void Collect()
    {
        LevelManager levelManager = FindObjectOfType<LevelManager>();
        if (levelManager.CompareTag("Player"))
        {
            levelManager.GetExp(exp);
            // Deactivating returns the orb to DropItemManager's pool.
            gameObject.SetActive(false);
            return;
        }
    }
}
