/*
 * An upgrade button whose level and price live in two text labels. Each frame it parses the price
 * into cost and disables the button at level 20; a click with enough gold raises both labels by
 * one.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopBt_State : ShopButton
{
    int maxLevel = 20;

    public Text costCount;
    public Text stateCount;

    private void LateUpdate()
    {
        StateCheck();
    }

    private void StateCheck()
    {
        // The label is the source of cost, so its text must parse as an integer or int.Parse
        // throws.
        cost = int.Parse(costCount.text);

        if(int.Parse(stateCount.text) >= maxLevel)
        {
            button.interactable = false;
        }
    }

    public void OnStateButtonClick()
    {
        if (playerData._pgold >= cost)
        {
            int count = int.Parse(stateCount.text);
            int costNum = int.Parse(costCount.text);

            costNum++;
            count++;
            cost ++;

            // From level 19, a click makes count 20 and disables the button, and the labels still
            // update. No gold is spent here.
            if (count == maxLevel)
            {
                button.interactable= false;
            }
            
            stateCount.text = count.ToString();
            costCount.text = costNum.ToString();
        }
        else
        {
            return;
        }
    }

    
}
