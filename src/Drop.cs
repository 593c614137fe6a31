/*
 * Spawns loot at this object's position through GameManager.instance.dropItemManager. Each roll
 * uses the integer Random.Range, giving 0 to 99. Pool indices used: 0 (special item), 2 (heal
 * pack), 3 (experience orb), 4 (box).
 */
using UnityEngine;

public class Drop : MonoBehaviour
{
    int number;
    int boxNumber;

    public void Dropitem() 
    {
        // A roll of exactly 4 gives pool item 0 (1%). Rolls of 0 to 3 give pool item 2 (4%). Any
        // other roll drops nothing.
        int dropNum = Random.Range(0, 100);

        if (dropNum <= 4 && dropNum > 3) // 파이어미라 드랍
        { 
            GameObject dropItem = GameManager.instance.dropItemManager.Get(0);
            dropItem.transform.position = transform.position;
        }

        if (dropNum <= 3) // 힐팩 드랍
        {
            GameObject dropItem = GameManager.instance.dropItemManager.Get(2);
            dropItem.transform.position = transform.position;
        }

    }

    /// <summary>
    /// Picks the orb's sprite tier from the exp value, then spawns the orb carrying the full exp.
    /// For example, exp 50 gives tier 1 and exp 600 gives tier 3.
    /// </summary>
    public void DropExp(int exp)
    {
        if (exp <= 10) // 연두색
        { 
            number = 0;
        }

        if (exp > 10 && exp <= 100) // 파란색
        {
            number = 1;
        }

        if (exp > 100 && exp <= 300) // 금색
        {
            number = 2;
        }

        if(exp > 500) // 보라색
        {
            number = 3;
        }

        GameObject dropExp = GameManager.instance.dropItemManager.Get(3);
        dropExp.GetComponent<DropItem>().Init(exp, number);
        dropExp.transform.position = transform.position;
    }

    /// <summary>
    /// Box tier by roll: 31 to 99 gives tier 0 (69%), 4 to 30 gives tier 1 (27%), and 0 to 3 gives
    /// tier 2 (4%).
    /// </summary>
    public void DropBox()
    {
        int dropNum = Random.Range(0, 100);

        if (dropNum > 30) // 플레이어 경험치 50 트루퍼 필요
        {
            boxNumber = 0;
        }

        if (dropNum > 3 && dropNum <= 30) // 트루퍼 10
        {
            boxNumber = 1;
        }

        if (dropNum <= 3) // 트루퍼 100
        {
            boxNumber = 2;
        }

        GameObject dropbox = GameManager.instance.dropItemManager.Get(4);
        dropbox.GetComponent<DropBox>().Init(boxNumber);
        dropbox.transform.position = transform.position;
    }
}
