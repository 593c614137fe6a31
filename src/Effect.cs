using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns its object off 1 s after each enable, so a pooled effect returns itself without outside
/// calls.
/// </summary>
public class Effect : MonoBehaviour
{
    public void OnEnable()
    {
        StartCoroutine(Off());
    }

    IEnumerator Off()
    {
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }
}
