/*
 * Shared base for shop buttons. It caches its Button on Awake and the loaded player data on Start;
 * subclasses and shop managers fill in cost and characterCheck.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopButton : MonoBehaviour
{
    public PlayerData playerData;
    public Button button;
    
    public int cost;

    public int characterCheck;

    public void Awake()
    {
        button = GetComponent<Button>();
    }

    public void Start()
    {
        playerData = LoadManager.instance.playerData;
    }
}
