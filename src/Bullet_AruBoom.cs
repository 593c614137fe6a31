/*
 * Short-lived object that, only when its id is 2, deactivates itself about 0.6 seconds after it
 * starts updating. Init stores its stats without scaling or moving it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet_AruBoom : Bullet
{
    private void LateUpdate()
    {
        if(id == 2)
        {
            // A new coroutine starts every frame; the first one to finish deactivates the object,
            // which stops the rest.
            StartCoroutine(Boom());
        }
        else
        {
            return;
        }
    }

    IEnumerator Boom()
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
