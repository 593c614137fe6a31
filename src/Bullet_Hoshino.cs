/*
 * Stationary object that keeps the stats given to Init and deactivates itself about 0.6 seconds
 * after it begins updating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet_Hoshino : Bullet
{

    private void LateUpdate()
    {
        // Each frame adds a coroutine; deactivation by the earliest one halts all of them.
        StartCoroutine(Shot());
    }

    IEnumerator Shot()
    {
        yield return new WaitForSeconds(0.6f);

        gameObject.SetActive(false);


    }


    public new void Init(float damage, float critical, float size, bool cricheck)
    {
        this.damage = damage;
        this.critical = critical;
        this.size = size;
        this.cricheck = cricheck;

    }
}
