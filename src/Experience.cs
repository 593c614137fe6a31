/*
 * Experience pickup. Collect gives exp to the first LevelManager in the scene and turns the pickup
 * off.
 */
using UnityEngine;

public class Experience : MonoBehaviour, ICollectable
{
    public int exp;
   public void Collect()
    {
        FindObjectOfType<LevelManager>().GetExp(exp);
        gameObject.SetActive(false);
    }
}
