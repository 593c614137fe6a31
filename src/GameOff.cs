/*
 * Gameturnoff quits the built application; Application.Quit has no effect inside the Editor.
 */
using UnityEngine;

public class GameOff : MonoBehaviour
{
    public void Gameturnoff()
    {
        Application.Quit();
    }
}
