/*
 * Keeps one growable list of instances per prefab. Get hands back the first inactive instance
 * after reactivating it, or creates a new child of this object. Lists never shrink, and the index
 * must be below prefabs.Length.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropItemManager : MonoBehaviour
{
    public GameObject[] prefabs;

    List<GameObject>[] pools;
    private void Awake()
    {
        // Built in Awake, so Get can only be used after this object has woken.
        pools = new List<GameObject>[prefabs.Length];
        for(int i = 0; i < pools.Length; i++)
        {
            pools[i] = new List<GameObject>();
        }
    }

    public GameObject Get(int index)
    {
        GameObject select = null;

        foreach (GameObject item in pools[index])
        {
            if (!item.activeSelf)
            {
                select = item;
                select.SetActive(true);
                break;
            }
        }

        if (!select)
        {
            select = Instantiate(prefabs[index], transform);
            pools[index].Add(select);
        }
        return select;
    }
}
