using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the level-up cards. Each card fills the icon and texts in its own Awake.
/// </summary>
public class Item : MonoBehaviour
{
    public ItemData data;
    public int level;
    public Image icon;
    public Text textLevel;
    public Text textName;
    public Text textDesc;

    /// <summary>
    /// Runs the card's Button, whose listener is the card's own click method.
    /// </summary>
    public void OnClick()
    {
        GetComponent<Button>().onClick.Invoke();
    }
}
