/*
 * Drives a pooled floating damage number. It rises at moveSpeed units per second and fades by
 * easing alpha toward 0 each frame. Hide resets the object and deactivates it, so the pool can
 * hand it out again.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DamageText : MonoBehaviour
{
    public float moveSpeed = 1f;
    public float alphaSpeed = 1f;
    public TextMeshPro text;
    public Color alpha;
    public float damage;
    Vector3 pos;

    private void Awake()
    {
        text = GetComponent<TextMeshPro>();
        alpha = text.color;
        text.text = damage.ToString();
        pos = GetComponent<Transform>().position;
    }
    private void Update()
    {
        transform.Translate(new Vector3(0f, moveSpeed * Time.deltaTime, 0f));
        // Lerping by deltaTime times alphaSpeed fades the text quickly at first and then more
        // slowly.
        alpha.a = Mathf.Lerp(alpha.a, 0, Time.deltaTime * alphaSpeed);
        text.color = alpha;
        // Refreshed every frame because Enemy writes damage after the pool has already enabled the
        // object.
        text.text = damage.ToString();
        StartCoroutine(Hide());
    }

    IEnumerator Hide()
    {     
        yield return new WaitForSeconds(1.5f);
        // Puts back full alpha and zero damage so the next reuse starts clean.
        pos.y = 0;
        alpha.a = 1;
        text.color = alpha;
        damage = 0;
        gameObject.SetActive(false);
    }
}
