/*
 * Reacts to clicks on this sprite through the Input System. A ray from the mouse must hit this
 * object's collider, and clicks count only while getItem is set. Up to the 101st click, Check
 * alternates between a pose with sound and a one-second pose that returns to the first sprite.
 * After that the sprite switches to image[3].
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class Marie : MonoBehaviour
{
    private Camera _mainCamera;
    public int count;
    public Sprite[] image;
    bool clickCheck;
    public bool getItem;

    private void Awake()
    {
        _mainCamera = Camera.main;
        // The image array needs at least five sprites, since indices up to 4 are used.
        gameObject.GetComponent<SpriteRenderer>().sprite = image[0];
    }

    public void OnClick(InputAction.CallbackContext context)
    {
        if (!context.started)
            return ;

        var ray = _mainCamera.ScreenPointToRay(Mouse.current.position.ReadValue());
        var hit = Physics2D.GetRayIntersection(ray);

        if (!hit.collider)
            return ;

        if (hit.collider.gameObject == gameObject)
        {
            if (getItem)
            {
                // For example, at count 100 Check still runs, then count becomes 101 and image[3]
                // is set.
                if(count <= 100)
                {
                    Check();
                }
                count++;
                if(count > 100)
                {
                    gameObject.GetComponent<SpriteRenderer>().sprite = image[3];
                }
            }
        }
    }

    void Check()
    {
        if(!clickCheck)
        {
             AudioManager.instance.PlaySfx(AudioManager.Sfx.Marie);
            gameObject.GetComponent<SpriteRenderer>().sprite = image[4];
            clickCheck = true;
        }
        else if(clickCheck == true)
        {
            StartCoroutine(Stand());
            clickCheck = false;
        }

    }

    IEnumerator Stand()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = image[2];
        yield return new WaitForSeconds(1f);
        gameObject.GetComponent<SpriteRenderer>().sprite = image[0];
    }
}
