/*
 * Moves this object toward a target transform each frame while following is on, turning it to face
 * the target and setting the clip number on its SinglePlayer component from the distance and the
 * target's TriggerNext settings. The target comes from StartPassage or the P key, taken from the
 * player's ManagerOnTruck Follow or FollowDrop object (its first child). Entering TriggerNext
 * volumes then moves the target along their chain of Next waypoints. Arriving within disArea of a
 * target that has no TriggerNext snaps the object onto it and stops following.
 */
using UnityEngine;


public class SObjController : MonoBehaviour
{
    public Transform target;
    public bool FollowOn;
    public bool FollowOnDrop;
    /// <summary>
    /// Last measured distance to the target, refreshed on each CheckTargetDis call and serialized
    /// so it shows in the inspector.
    /// </summary>
    [SerializeField]
    private float dis;
    /// <summary>
    /// Movement speed in units per second; at 20 with a 0.02 s frame, one step moves at most 0.4
    /// units.
    /// </summary>
    public float speed = 20f;
    /// <summary>
    /// Arrival radius: once dis is at or below this, the target counts as reached.
    /// </summary>
    [SerializeField]
    private float disArea = 0.2f;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {
            FollowOn = !FollowOn;

        }

        // FollowOnDrop picks the pickup route (Follow) or the drop route (FollowDrop); if that
        // object is unassigned, the player transform itself becomes the target.
        if (Input.GetKeyDown(KeyCode.P))
        {
            if (!FollowOnDrop)
            {
                if (MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().Follow)
                {
                    target = MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().Follow.transform.GetChild(0);
                }
                else
                {
                    target = MissionManager.instance.PlayerIns.transform;
                }

            }
            else
            {
                if (MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().FollowDrop)
                {
                    target = MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().FollowDrop.transform.GetChild(0);
                }
                else
                {
                    target = MissionManager.instance.PlayerIns.transform;
                }

            }
        }

        // Nothing moves unless following is enabled and a target exists, so a destroyed target
        // halts movement.
        if (FollowOn && target)
        {
            CheckTargetDis();
        }
    }
    void CheckTargetDis()
    {
        // Moving before measuring means dis reflects this frame's new position.
        FollowPath();
        dis = Vector3.Distance(this.transform.position, target.transform.position);
        this.transform.LookAt(target);
        // A plain target is the end of the route: clip 5, snap onto it, stop following, and with
        // AutoDoor the object is destroyed 5 seconds later.
        if (dis <= disArea && !target.GetComponent<TriggerNext>()) // Destination
        {
            GetComponent<SinglePlayer>().ClipNum = 5;
            this.transform.position = target.position;
            this.transform.rotation = target.rotation;
            FollowOn = false;

            if (MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().AutoDoor)
            {
                Destroy(this.gameObject, 5);
            }
        }
        else if (dis <= disArea && target.GetComponent<TriggerNext>().ClipTrigg != 4)
        {
            GetComponent<SinglePlayer>().ClipNum = 5;
            this.transform.position = target.position;
            this.transform.rotation = target.rotation;
        }
        // For waypoint targets the clip is set again each frame: 4 at a ClipTrigg 4 seat once in
        // range, otherwise 2, which replaces the 5 set just above.
        if (target && target.GetComponent<TriggerNext>())
        {
            if (target.GetComponent<TriggerNext>().ClipTrigg == 4 && dis <= disArea) // Sit
            {
                GetComponent<SinglePlayer>().ClipNum = target.GetComponent<TriggerNext>().ClipTrigg;
                this.transform.rotation = target.rotation;

            }
            else
            {
                GetComponent<SinglePlayer>().ClipNum = 2;
            }
        }
    }
    public void FollowPath()
    {
        // Scaled by frame time; MoveTowards never overshoots, so the last step lands exactly on
        // the target.
        float step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target.position, step);
    }
    private void OnTriggerEnter(Collider other)
    {

        // A TriggerNext with a Next object hands the follower on to that waypoint; otherwise the
        // follower is parented to the trigger's object and moves with it.
        if (other.name == "Follow" || other.GetComponent<TriggerNext>())
        {
            if (other.GetComponent<TriggerNext>() && (other.GetComponent<TriggerNext>().Next != null || other.GetComponent<TriggerNext>().Next))
            {
                target = other.GetComponent<TriggerNext>().Next.transform;
            }
            else // Passanger 
            {
                transform.parent = other.gameObject.transform;
            }
        }
    }
    public void StartPassage()
    {
        // Unlike the P key path, this has no fallback to the player transform, so Follow or
        // FollowDrop must be assigned and have a child.
        if (!FollowOnDrop)
        {
            target = MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().Follow.transform.GetChild(0);
        }
        else
        {
            target = MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().FollowDrop.transform.GetChild(0);
        }
        FollowOn = true;
    }

}
