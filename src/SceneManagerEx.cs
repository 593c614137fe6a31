/*
 * Declares a SceneName enum numbered 0 to 2 and a Scene field; Start does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManagerEx : MonoBehaviour
{
    public enum SceneName
    {
        Main = 0,
        MissionMap1 = 1,
        MissionMap2 = 2
    }

    public Scene scene;
    public void Start()
    {

    }
}
