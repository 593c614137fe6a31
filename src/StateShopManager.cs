/*
 * A stat upgrade shop. Each frame it shows six saved levels and six saved prices from the player
 * data in the counts and costCounts labels. An upgrade method checks gold against the cost held by
 * the matching button. It then raises the stat, spends the cost, adds one to that price and level
 * in the player data, and saves. Button indexes 0 to 5 map to health, rate, damage, speed, size
 * and critical, the same order as the label arrays.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StateShopManager : Shop
{
    /// <summary>
    /// Copies of the saved levels and, further down, the saved prices; both are rewritten every
    /// frame.
    /// </summary>
    public int healthCount;
    public int rateCount;
    public int damageCount;
    public int speedCount;
    public int sizeCount;
    public int criCount;

    public ShopButton[] shopButton;

    public Text[] counts;

    public int healthCC;
    public int rateCC;
    public int damageCC;
    public int speedCC;
    public int sizeCC;
    public int criCC;

    public Text[] costCounts;

    public GameObject cancel;

    public void Start()
    {
        pData = LoadManager.instance.playerData;

        // Start collects every ShopButton below this object. LateUpdate then replaces the array
        // with the ShopBt_State buttons only, in hierarchy order.
        shopButton = GetComponentsInChildren<ShopButton>();

        LoadCount();
    }

    private void LateUpdate()
    {
        pData = LoadManager.instance.playerData;
        // GetComponentsInChildren skips inactive objects by default, so a hidden button shifts the
        // indexes the upgrade methods rely on.
        shopButton = GetComponentsInChildren<ShopBt_State>();
        LoadCount();
        LoadCostCount();
    }

    /// <summary>
    /// counts needs six entries, in the order health, rate, damage, speed, size, critical.
    /// </summary>
    public void LoadCount()
    {
        healthCount = pData._shopHealthNum;
        rateCount = pData._shopWeaponRateNum;
        damageCount = pData._shopDamageNum;
        speedCount = pData._shopSpeedNum;
        sizeCount = pData._shopSizeNum;
        criCount = pData._shopCriticalNum;

        counts[0].text = healthCount.ToString();
        counts[1].text = rateCount.ToString();
        counts[2].text = damageCount.ToString();
        counts[3].text = speedCount.ToString();
        counts[4].text = sizeCount.ToString();
        counts[5].text = criCount.ToString();
    }

    public void LoadCostCount()
    {
        healthCC = pData._shopHealthCostNum;
        rateCC = pData._shopWeaponRateCostNum;
        damageCC = pData._shopDamageCostNum;
        speedCC = pData._shopSpeedCostNum;
        sizeCC = pData._shopSizeCostNum;
        criCC = pData._shopCriticalCostNum;

        costCounts[0].text = healthCC.ToString();
        costCounts[1].text = rateCC.ToString();
        costCounts[2].text = damageCC.ToString();
        costCounts[3].text = speedCC.ToString();
        costCounts[4].text = sizeCC.ToString();
        costCounts[5].text = criCC.ToString();
    }

    public void HealthUp()
    {

        // The price is the button's cost, which ShopBt_State parses from its cost label each
        // frame. With 30 gold and a cost of 10, a purchase leaves 20 gold, adds 5 max health and
        // saves a price one higher.
        if(pData._pgold >= shopButton[0].cost)
        {
            pData._pmaxHealth += 5f;
            pData._pgold -= shopButton[0].cost;
            pData._shopHealthCostNum += 1;
            pData._shopHealthNum += 1;

            LoadManager.instance.SaveData();
        }
        else
        {
            // The cancel object is only shown here and is not hidden by this class.
            cancel.SetActive(true);
        }

    }



    public void RateUp()
    {
        if (pData._pgold >= shopButton[1].cost)
        {
            // One purchase lowers weapon rate by 0.01 and raises weapon speed by 1.5.
            pData._pweaponRate -= 0.01f;
            pData._pweaponSpeed += 1.5f;
            pData._pgold -= shopButton[1].cost;
            pData._shopWeaponRateCostNum += 1;
            pData._shopWeaponRateNum += 1;

            LoadManager.instance.SaveData();
        }
        else
        {
            cancel.SetActive(true);
        }
    }

    public void DamageUp()
    {
        if (pData._pgold >= shopButton[2].cost)
        {
            // Per purchase, damage rises by 0.01 here; below, speed rises by 0.03, size by 0.01
            // and critical by 1.
            pData._pdamage += 0.01f;
            pData._pgold -= shopButton[2].cost;
            pData._shopDamageCostNum += 1;
            pData._shopDamageNum += 1;

            LoadManager.instance.SaveData();
        }
        else
        {
            cancel.SetActive(true);
        }
    }

    public void SpeedUp()
    {
        if (pData._pgold >= shopButton[3].cost)
        {
            pData._pspeed += 0.03f;
            pData._pgold -= shopButton[3].cost;
            pData._shopSpeedCostNum += 1;
            pData._shopSpeedNum += 1;

            LoadManager.instance.SaveData();
        }
        else
        {
            cancel.SetActive(true);
        }
    }

    public void SizeUp()
    {
        if (pData._pgold >= shopButton[4].cost)
        {
            pData._psize += 0.01f;
            pData._pgold -= shopButton[4].cost;
            pData._shopSizeCostNum += 1;
            pData._shopSizeNum += 1;

            LoadManager.instance.SaveData();
        }
        else
        {
            cancel.SetActive(true);
        }
    }

    public void CriUp()
    {
        if (pData._pgold >= shopButton[5].cost)
        {
            pData._pcritical += 1;
            pData._pgold -= shopButton[5].cost;
            pData._shopCriticalCostNum += 1;
            pData._shopCriticalNum += 1;

            LoadManager.instance.SaveData();
        }
        else
        {
            cancel.SetActive(true);
        }
    }
}
