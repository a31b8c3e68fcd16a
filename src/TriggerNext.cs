/*
 * Marks a trigger volume that passengers walk through or sit in, and tracks who has arrived. Start
 * turns the collider into a trigger so that OnTriggerEnter fires. In Sit mode, each entering
 * SinglePlayer object takes the next free SittingPosition in order of arrival, and reaching count
 * passengers either closes the auto door or shows the drop panel. In StopDrop mode, each entering
 * SObjController gets the next free seat as its target, and the door state drives level
 * completion. The Passanger list is reset whenever the component is enabled or disabled, or the
 * object loses all its children.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TriggerNext : MonoBehaviour
{
    /// <summary>
    /// Waypoint that SObjController switches its target to when it enters this trigger.
    /// </summary>
    public GameObject Next;
    /// <summary>
    /// Clip number given to followers; 4 marks a seat where the follower sits instead of walking.
    /// </summary>
    public int ClipTrigg = 1; 
    public bool Sit;
    public bool StopDrop;
    /// <summary>
    /// Number of seated passengers at which the Sit branch ends boarding.
    /// </summary>
    [SerializeField] private int count = 5;
    private int DropPassCount;
    [SerializeField]private bool DebugTest;
    /// <summary>
    /// Seats are filled by index: the n-th passenger takes SittingPosition[n-1].
    /// </summary>
    public List<GameObject> SittingPosition;
    public List<GameObject> Passanger;
    Collider m_ObjectCollider;
    int i;
    private void OnEnable()
    {
        Passanger.Clear();
    }
    private void OnDisable()
    {
        Passanger.Clear();
    }
    private void OnTransformChildrenChanged()
    {
        // Seated passengers are parented under this object by SObjController, so no children left
        // means none remain and the list is reset.
        if (transform.childCount == 0)
        {
            Passanger.Clear();

            //Remove Passanger in List
            
        }
    }
    void Start()
    {
        //Fetch the Collider from the GameObject
        m_ObjectCollider = GetComponent<Collider>();
        //Ensure Collider is enabled
        if (!m_ObjectCollider.isTrigger)
            m_ObjectCollider.isTrigger = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<SinglePlayer>())
        {
            if (Sit)
            {
                // Example: with three seats and two passengers, the third arrival goes to index 2,
                // is snapped to seat 2 and is set to clip 4.
                if (Passanger.Count < SittingPosition.Count)
                {
                    Passanger.Add(other.gameObject);
                    Passanger[Passanger.Count - 1].GetComponent<SObjController>().target
                        = SittingPosition[Passanger.Count - 1].transform;
                    Passanger[Passanger.Count - 1].transform.position = SittingPosition[Passanger.Count - 1].transform.position;
                    Passanger[Passanger.Count - 1].transform.rotation = SittingPosition[Passanger.Count - 1].transform.rotation;
                    Passanger[Passanger.Count - 1].GetComponent<SinglePlayer>().ClipNum = 4;

                }
                else
                {
                    // When every seat is taken the list restarts, and the newcomer takes seat 0
                    // again.
                    Passanger.Clear();
                    Passanger.Add(other.gameObject);
                    Passanger[Passanger.Count - 1].transform.position = SittingPosition[Passanger.Count - 1].transform.position;
                    Passanger[Passanger.Count - 1].transform.rotation = SittingPosition[Passanger.Count - 1].transform.rotation;
                }
                // The first boarding passenger opens the auto door, and it stays open until count
                // is reached.
                if (MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().AutoDoor
                    && !MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().DoorOn
                    && Passanger.Count < count)
                {
                     MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().DoorOn = true;
                }
                // Exact equality: once the list grows past count, this no longer matches until the
                // list is cleared.
                if (Passanger.Count == count)
                {
                    if (MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().AutoDoor)
                    {
                        MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().PassangerView.SetActive(false);
                        MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().DoorOn = false;
                        UIManager.Instance.SetPanel("GamePanel");
                        MissionManager.instance.PassangerCamera();
                    }
                    else
                    {
                        UIManager.Instance.SetPanel("Drop");
                    }
                }
            }
        }
        // Checked apart from the Sit branch, so an object carrying both SinglePlayer and
        // SObjController is handled by both.
        if (other.gameObject.GetComponent<SObjController>())
        {
            if (StopDrop)
            {
                if (Passanger.Count < SittingPosition.Count)
                {
                    Passanger.Add(other.gameObject);
                    Passanger[Passanger.Count - 1].GetComponent<SObjController>().target
                        = SittingPosition[Passanger.Count - 1].transform;
                    if (DebugTest)
                    {
                        Debug.Log("Passanger index = " + (Passanger.Count - 1));
                    }

                }
                else
                {
                    Passanger.Clear();
                    Passanger.Add(other.gameObject);
                }

                // Only while the door is on: the second arrival triggers level completion, and the
                // fourth or any later one turns the door off.
                if (MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().DoorOn)
                {
                    if (Passanger.Count == 2)
                    {
                        MissionManager.instance.LevelCompleteData();
                    }
                    if (Passanger.Count >= 4)
                    {
                        MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().DoorOn = false;
                    }
                }
                if (DropPassCount < 0)
                {
                    DropPassCount = 0;
                }
            }
        }


    }
}
