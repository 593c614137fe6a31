/*
 * On start, gets its own Rigidbody2D and launches it at speed 5 along the direction to tagetpos
 * turned 45 degrees about the z axis, then logs a fixed message ten times.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public Rigidbody2D rigid;

    public Transform tagetpos;
    public void Start()
    {
        rigid = GetComponent<Rigidbody2D>();
        Shot();
        LogTenTimes();
    }

    void LogTenTimes()
    {
        for(int i=0; i<10; i++)
        {
            Debug.Log("gg");
        }
    }

    public void Shot()
    {
        Vector3 dir = tagetpos.position - transform.position;
        dir = dir.normalized;

        Vector3 target = Quaternion.AngleAxis(45, Vector3.forward) * dir;

        rigid.velocity = target * 5;
    }
}
