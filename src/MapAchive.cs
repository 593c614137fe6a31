/*
 * Each time the object is enabled, reads LoadManager's player data and makes the first map button
 * clickable once _MissionTwo equals 1; otherwise the button keeps its current state.
 */
using UnityEngine;
using UnityEngine.UI;


public class MapAchive : MonoBehaviour
{
    LoadManager loadManager;
    public Button[] mapButton;
    void OnEnable()
    {
        loadManager = LoadManager.instance;
        MapCheck();
    }
    void MapCheck()
    {
        if(loadManager.playerData._MissionTwo == 1)
        {
            mapButton[0].interactable = true;
        }
    }

}
