/*
 * Holds an ordered list of waypoint transforms and draws them in the scene view as spheres joined
 * by green lines. When ForAnimation is set, it links each waypoint's TriggerNext to the following
 * waypoint. At Start it also gives this object a kinematic Rigidbody with gravity off.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaypointsContainer : MonoBehaviour

{
   public bool ForAnimation;
    public List<Transform> waypoints = new List<Transform>();
   
    private void OnDrawGizmos()
    {
        for (int i = 0; i < waypoints.Count; i++)
        {
            Gizmos.color = new Color(0, 1, 1, 0.3f);
            Gizmos.DrawSphere(waypoints[i].transform.position, 0.5f);
            Gizmos.DrawWireSphere(waypoints[i].transform.position, 2f);

            if (i < waypoints.Count - 1 && waypoints[i] && waypoints[i + 1] && waypoints.Count > 0)
            {
                Gizmos.color = Color.green;
                if (i < waypoints.Count - 1)
                {
                    Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);
                }
                if (i < waypoints.Count - 2)
                {
                    // Closes the loop from the last waypoint back to the first, redrawn on each
                    // pass where i < Count - 2. With only two waypoints this line is never drawn.
                    Gizmos.DrawLine(waypoints[waypoints.Count - 1].position, waypoints[0].position);
                }
            }
        }

        if (ForAnimation)
        {
            for (int i = 0; i < waypoints.Count; i++)
            {
                if (i < waypoints.Count)
                {
                    if (i < waypoints.Count - 1)
                    {
                        // Runs whenever gizmos are drawn and needs a TriggerNext component on each
                        // waypoint except the last. The last waypoint's Next is left unchanged.
                        waypoints[i].GetComponent<TriggerNext>().Next = waypoints[i + 1].gameObject;
                    }
                }
            }
        }
    }

    void Start()
    {
        if (ForAnimation)
        {
            Rigidbody body = gameObject.AddComponent<Rigidbody>();

            body.isKinematic = true;
            body.useGravity = false;
        }
    }

}
