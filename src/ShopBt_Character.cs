/*
 * A character shop button that disables itself each frame once characterCheck is 1 or more. A
 * click with enough gold also disables it and sets characterCheck to 1, but spends no gold.
 */
using UnityEngine;

public class ShopBt_Character : ShopButton
{
    private void LateUpdate()
    {
        CharaCheck();
    }

    private void CharaCheck()
    {
        if(characterCheck >= 1)
        {
            button.interactable = false;
            Debug.Log("interact");
        }
    }

    public void OnCharacterButtonClick()
    {
        if(playerData._pgold >= cost)
        {
            button.interactable = false;
            characterCheck = 1;
            return;
        }
        else
        {
            // Without enough gold, the button stays usable.
            button.interactable = true;
            return;
        }
    }

}
