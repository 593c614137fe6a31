/*
 * Win and Lose each activate two of four title objects: 1 and 3 for a win, 0 and 2 for a loss.
 * Neither deactivates the other pair.
 */
using UnityEngine;

public class Result : MonoBehaviour
{
    public GameObject[] titles;

    public void Lose()
    {
        titles[0].SetActive(true);
        titles[2].SetActive(true);
    }

    public void Win()
    {
        titles[1].SetActive(true);
        titles[3].SetActive(true);
    }
}
