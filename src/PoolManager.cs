using System.Collections.Generic;
using UnityEngine;

public class PoolManager : MonoBehaviour
{
    public GameObject[] prefabs;
    List<GameObject>[] pools;

    void Awake()
    {
        // Each prefab gets its own list at the same index.
        pools = new List<GameObject>[prefabs.Length];

        for(int i=0; i < pools.Length; i++)
        {
            pools[i] = new List<GameObject>();
        }
    }

    /// <summary>
    /// Returns the first inactive pooled object after reactivating it, or a new instance parented
    /// here. Nothing is ever removed, and index must be valid for prefabs.
    /// </summary>
    public GameObject Get(int index)
    {
        GameObject select = null;
        //선택한 풀의 놀고 있는(비활성화 된) 게임 오브젝트 접근

        //발견하면? 선택한 게임 오브젝트 필요 없는 것 처럼 처리
        foreach(GameObject item in pools[index])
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
            //발견 못하면 새로 생성 
            select = Instantiate(prefabs[index], transform);
            pools[index].Add(select);
        }

        return select;
    }

}
