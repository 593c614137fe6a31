/*
 * Area damage object that, once initialised, sets its scale, plays the explosion sound and
 * deactivates itself after 0.8 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Explosion : Bullet

{
    IEnumerator Boom()
    {
        AudioManager.instance.PlaySfx(AudioManager.Sfx.Explosion);
        yield return new WaitForSeconds(0.8f);

        gameObject.SetActive(false);
    }

    public  void Init(float damage , float critical, float size,bool cricheck)
    {
        this.damage = damage;
        this.critical = critical;
        this.size = size;
        this.cricheck = cricheck;
        
        // -100 makes the inherited trigger handlers ignore enemy hits and exits from the Area
        // region, so only the timer ends the explosion.
        per = -100;
        gameObject.GetComponent<Transform>().localScale = new Vector3(size,size,size);
        StartCoroutine(Boom());
    }

    
}
