using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On each bus: starts the mission at the pick marker and ends it at the drop marker, brings the
/// mission's passengers on board along Follow and off along FollowDrop, and keeps the bus's health
/// and comfort, which collisions take.
/// </summary>
public class ManagerOnTruck : MonoBehaviour
{
    [Header("Passanger Path")]
    public GameObject Follow; //--Path to the seats, child 0 is the first waypoint
    public GameObject FollowDrop; //--Path to the drop stop
    public GameObject PassangerView;
    public GameObject PassangerPrefab;
    [Header("Door")]
    public bool AutoDoor;
    public bool DoorOn;
    public bool TempTest;
    public bool SpawnActive;
    [Header("Health")]
    public float healthPoint = 100;
    public float MaxHP = 100;
    public float ComfortBar = 60;
    public float MaxComfort = 60; //--Passengers feel a knock before the bus breaks
    public AudioSource Horn;

    List<GameObject> m_Passangers = new List<GameObject>();

    public void ResetCall()
    {
        healthPoint = MaxHP;
        ComfortBar = MaxComfort;
        DoorOn = false;
        PassangerView.SetActive(false);
        RemovePassanger();
    }

    void RemovePassanger()
    {
        foreach (GameObject item in m_Passangers)
        {
            if (item)
            {
                Destroy(item);
            }
        }
        m_Passangers.Clear();
    }

    /// <summary>
    /// Makes the mission's passengers at the level's stop. With AutoDoor they board at once.
    /// </summary>
    public void SpawnPassanger()
    {
        RemovePassanger();
        MissionManager manager = MissionManager.instance;
        Transform stop = manager.StopPassanger[manager.LevelNum].transform;
        int count = int.Parse(manager.GMissionLevels[manager.LevelType].MissionIndex[manager.LevelNum].Passenger);
        for (int i = 0; i < count; i++)
        {
            m_Passangers.Add(Instantiate(PassangerPrefab, stop.position + new Vector3(i * 0.3f, 0, 0), stop.rotation));
        }
        if (AutoDoor)
        {
            BoardPassangerOn();
        }
    }

    public void BoardPassangerOn()
    {
        PassangerView.SetActive(true);
        MissionManager.instance.PassangerCamera();
        StartPassage(false);
    }

    /// <summary>
    /// Opens the door; the drop stop's TriggerNext closes it once four passengers are off.
    /// </summary>
    public void DropPassangerOn()
    {
        DoorOn = true;
        PassangerView.SetActive(true);
        StartPassage(true);
    }

    void StartPassage(bool drop)
    {
        foreach (GameObject item in m_Passangers)
        {
            if (item)
            {
                item.GetComponent<SObjController>().FollowOnDrop = drop;
                item.GetComponent<SObjController>().StartPassage();
            }
        }
    }

    public void PlayHorn()
    {
        Horn.Play();
    }

    // The pick marker (the PickPrefeb copy) starts the mission, the drop marker ends it.
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Pick" && !MissionManager.instance.MissionActive)
        {
            MissionManager.instance.MissionStart();
        }
        else if (other.tag == "Drop" && MissionManager.instance.MissionActive)
        {
            MissionManager.instance.MissionEnd();
        }
    }

    /// <summary>
    /// Health and comfort drop by the impact speed. Either at zero stops the mission and pauses
    /// until MissionManager.ContinueHealth.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        healthPoint -= collision.relativeVelocity.magnitude;
        ComfortBar -= collision.relativeVelocity.magnitude;
        if (healthPoint <= 0)
        {
            Failed("Crashed");
        }
        else if (ComfortBar <= 0)
        {
            Failed("Comfort");
        }
    }

    void Failed(string panel)
    {
        MissionManager.instance.MissionActive = false;
        UIManager.Instance.SetPanel(panel);
        Time.timeScale = 0;
    }
}
