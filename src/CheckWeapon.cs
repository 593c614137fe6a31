/*
 * Holds empty Start and Update methods and does nothing at run time.
 */
using UnityEngine;

public class CheckWeapon : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
