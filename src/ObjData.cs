/*
 * Marks a talkable object by id and NPC flag. The trigger callbacks store the Player's object in
 * scanObj while it is inside the trigger. While scanObj is set, pressing Jump passes this object
 * to the TalkManager found on enable.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class ObjData : MonoBehaviour
{
    public int id;
    public bool isNpc;
    public GameObject scanObj;
    public TalkManager talkManager;
    void OnEnable()
    {
        talkManager = FindObjectOfType<TalkManager>();
    }
    void LateUpdate()
    {
        if (scanObj == null)
            return;
        
        if (!scanObj.CompareTag("Player"))
            return;

        if (scanObj.CompareTag("Player") && Input.GetButtonDown("Jump"))
        {
            talkManager.Action(gameObject);
        }

    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Player"))
            return;

        // Only the most recent Player object is kept; any Player leaving clears it.
        scanObj = collision.gameObject;
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (!collision.CompareTag("Player"))
            return;

        scanObj = null;
    }
}
