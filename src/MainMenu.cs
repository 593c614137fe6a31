/*
 * Declares an empty behaviour with no fields or methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    
}
