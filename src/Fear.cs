/*
 * Deactivates itself 1.5 seconds after each time it is enabled, so every activation lasts that
 * long.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fear : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine(EffectTime());
    }

    IEnumerator EffectTime()
    {
        yield return new WaitForSeconds(1.5f);
        gameObject.SetActive(false);
    }
}
