/*
 * Takes the loaded player data from LoadManager on Start. Every LateUpdate it copies that data's
 * gold into _gold and the gold label; subclasses change the same pData.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Shop : MonoBehaviour
{
    [SerializeField]
    public PlayerData pData;

    StateShopManager ssManager;

    public int _gold;

    public Text gold;

    private void Start()
    {
        pData = LoadManager.instance.playerData;

        _gold = pData._pgold;
    }

    private void LateUpdate()
    {
         _gold = pData._pgold;
        gold.text = _gold.ToString();
    }
}
