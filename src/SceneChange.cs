/*
 * Loads a scene by build index, picked from the name of the object this component sits on: Main
 * gives 1, MissonMap1Bt gives 2, MissonMap2Bt gives 3, and any other name does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChange : MonoBehaviour
{
    public void LoadScene()
    {
        switch (gameObject.name)
        {
            case "Main":
                SceneManager.LoadScene(1);
                break;
            case "MissonMap1Bt":
                SceneManager.LoadScene(2);
                break;
            case "MissonMap2Bt":
                SceneManager.LoadScene(3);
                break;
            default:
                break;
        }
    }
}
