using UnityEngine;

/// <summary>
/// Draws editor gizmos for the point on this object's collider nearest to location.
/// </summary>
public class ShowClosestPoint : MonoBehaviour {

    public Transform location;
    public Collider collider;
    public Vector3 closestPoint;

    [SerializeField]
    bool DebugOn;

    /// <summary>
    /// Runs in the editor every gizmo redraw; location must be set or the call after the null check
    /// throws.
    /// </summary>
    public void OnDrawGizmos()
    {
        // Check if there is a Collider component attached to this GameObject.
        //   If so, assign it to the variable collider.
        if (GetComponent<Collider>())
        {
            // A collider on this object replaces one set in the Inspector.
            collider = GetComponent<Collider>();
        }

        // If collider is null, exit.
        if (!collider)
        {
            return;
        }

        // If collider is NOT null, do stuff.
        if (collider)
        {
            // Calculate the closest point on the collider's surface.
            closestPoint = collider.ClosestPoint(location.position);

            // Log it to the console (for testing).
            if (DebugOn)
                Debug.Log(closestPoint);

            // Draw a sphere at location.
            Gizmos.DrawSphere(location.position, 1);

            // Draw a wireframe sphere at closestPoint.
            Gizmos.DrawWireSphere(closestPoint, 1);
        }
    }


}
