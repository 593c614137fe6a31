/*
 * Each physics step collects every collider on targerLayer within scanRange of this object, using
 * a circle cast of zero distance. It stores the closest one's transform in nearestTarget, or null
 * if none qualifies.
 */
using UnityEngine;

public class Scanner : MonoBehaviour
{
    public float scanRange;
    public LayerMask targerLayer;
    public RaycastHit2D[] targets;
    public Transform nearestTarget;

    private void FixedUpdate()
    {
        targets = Physics2D.CircleCastAll(transform.position, scanRange, Vector2.zero, 0, targerLayer);
        nearestTarget = GetNearest();
    }

    Transform GetNearest()
    {
        Transform result = null;

        // Starting at 100 means a hit 100 or more units away is never chosen, even when scanRange
        // is larger.
        float dist = 100f;

        foreach (RaycastHit2D target in targets)
        {
            Vector3 myPos = transform.position;
            Vector3 taregetPos = target.transform.position;
            float curDist = Vector3.Distance(myPos, taregetPos);

            if(curDist < dist)
            {
                dist = curDist;

                result = target.transform;
            }
        }
        return result;
    }
}
