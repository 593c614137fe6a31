/*
 * Switches the display between full-screen and windowed mode by setting Screen.fullScreen.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoOption : MonoBehaviour
{
    public void FullScreenSet()
    {
        Screen.fullScreen = true;
    }

    public void WindowScreenSet()
    {
        Screen.fullScreen = false;
    }




    
}
