/*
 * Adds one gold each time the player's input stays near zero for more than moneytime seconds; any
 * movement resets the count. Init must run before the first LateUpdate, because player is set
 * there.
 */
using UnityEngine;

public class Special_shavel : MonoBehaviour
{
    public float timer;
    public float moneytime = 5f;
    Player player;
    public float vec;
    public void Init()
    {
        player = GameManager.instance.player;
    }
    private void LateUpdate()
    {
        vec = player.inputVec.magnitude;
        if (vec <= 0.01f)
        {
            timer += Time.deltaTime;
            if (moneytime < timer)
            {
                timer = 0f;
                GameManager.instance.gold += 1;
            }
        }
        else
        {
            timer = 0f;
        }
    }
}
