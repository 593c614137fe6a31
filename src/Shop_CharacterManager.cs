/*
 * A character shop that copies eight saved unlock flags from the player data onto its eight
 * buttons every frame, and sells each unlock. An unlock call with enough gold sets that flag to 1,
 * deducts the price and saves at once. The price is 20 for Aru, Mutsuki, Kayoko and Haruka, and
 * 120 for Aris, UZ, Momoi and Midori. Without enough gold the call shows the cancel object
 * instead. A ShopBt_Character button then disables itself once its characterCheck reads 1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Shop_CharacterManager : Shop
{
    /// <summary>
    /// Local copies of the saved unlock flags, refreshed by CheckCha.
    /// </summary>
    public int aru;
    public int mutsuki;
    public int kayoko;
    public int haruka;
    public int aris;
    public int UZ;
    public int momoi;
    public int midori;

    public ShopButton[] shopBt;
    public GameObject cancel;


    public void Start()
    {
        pData = LoadManager.instance.playerData;

        CheckCha();
    }

    private void LateUpdate()
    {
        // pData is fetched again each frame, so a player data object replaced in LoadManager is
        // picked up.
        pData = LoadManager.instance.playerData;
        CheckCha();
    }

    private void CheckCha()
    {
        aru = pData._shopAru;
        mutsuki = pData._shopMutsuki;
        kayoko = pData._shopKayoko;
        haruka = pData._shopHaruka;
        aris = pData._shopAris;
        UZ = pData._shopUZ;
        momoi = pData._shopMomoi;
        midori = pData._shopMidori;

        // shopBt must hold eight buttons in this order, Aru at 0 through Midori at 7, or a flag
        // lands on the wrong button.
        shopBt[0].characterCheck = aru;
        shopBt[1].characterCheck = mutsuki;
        shopBt[2].characterCheck = kayoko;
        shopBt[3].characterCheck = haruka;
        shopBt[4].characterCheck = aris;
        shopBt[5].characterCheck = UZ;
        shopBt[6].characterCheck = momoi;
        shopBt[7].characterCheck = midori;
    }

    /// <summary>
    /// With 25 gold, this unlock leaves 5 gold and sets the flag to 1; with 19 gold nothing changes
    /// and cancel appears. SaveData runs right after the change so the purchase persists.
    /// </summary>
    public void AruUnlock()
    {
        if (pData._pgold >= 20)
        {
            pData._shopAru = 1;
            pData._pgold -= 20;
            LoadManager.instance.SaveData();
            return;
        }
        else
        {
            // The cancel object is only shown here; nothing in this class hides it again.
            cancel.SetActive(true);
        }
    }

    public void MutsukiUnlock()
    {
        if (pData._pgold >= 20)
        {
            pData._shopMutsuki = 1;
            pData._pgold -= 20;

            LoadManager.instance.SaveData();
            return;
        }
        else
        {
            cancel.SetActive(true);
        }
    }

    public void KayokoUnlock()
    {
        if (pData._pgold >= 20)
        {
            pData._shopKayoko = 1;
            pData._pgold -= 20;

            LoadManager.instance.SaveData();
            return;
        }
        else
        {
            cancel.SetActive(true);
        }
    }

    public void HaruUnlock()
    {
        if (pData._pgold >= 20)
        {
            pData._shopHaruka = 1;
            pData._pgold -= 20;

            LoadManager.instance.SaveData();
            return;
        }
        else
        {
            cancel.SetActive(true);
        }
    }

    /// <summary>
    /// The last four unlocks follow the same steps at the higher price of 120.
    /// </summary>
    public void ArisUnlock()
    {
        if (pData._pgold >= 120)
        {
            pData._shopAris = 1;
            pData._pgold -= 120;

            LoadManager.instance.SaveData();
            return;
        }
        else
        {
            cancel.SetActive(true);
        }
    }

    public void UZUnlock()
    {
        if (pData._pgold >= 120)
        {
            pData._shopUZ = 1;
            pData._pgold -= 120;

            LoadManager.instance.SaveData();
            return;
        }
        else
        {
            cancel.SetActive(true);
        }
    }

    public void MomoiUnlock()
    {
        if (pData._pgold >= 120)
        {
            pData._shopMomoi = 1;
            pData._pgold -= 120;

            LoadManager.instance.SaveData();
            return;
        }
        else
        {
            cancel.SetActive(true);
        }
    }

    public void MidoriUnlock()
    {
        if (pData._pgold >= 120)
        {
            pData._shopMidori = 1;
            pData._pgold -= 120;

            LoadManager.instance.SaveData();
            return;
        }
        else
        {
            cancel.SetActive(true);
        }
    }
}
