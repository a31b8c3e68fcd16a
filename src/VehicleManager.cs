/*
 * Keeps one vehicle active and followed by the camera, treating vehicles and VehicleRef as
 * parallel lists indexed by m_currentVehicleIdx. GameStart disables every controller and object,
 * then enables only the current one. SelectVehicle swaps the enabled controller and the camera
 * target without changing which GameObjects are active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VehicleManager : MonoBehaviour
{

    public RCCCamManager1 ManageCamera;
    public List<GameObject> vehicles;
    public List<RCCCarControllerV2> VehicleRef;

    public int vehicleNum;
    public int m_currentVehicleIdx;

    public virtual void Awake()
    {
        GC.Collect();
    }

    public void GameStart()
    {
        if (m_currentVehicleIdx < vehicles.Count)
        {
            foreach (RCCCarControllerV2 item in VehicleRef)
            {
                item.enabled = false;
            }
            foreach (GameObject item in vehicles)
            {
                item.SetActive(false);
            }

            vehicles[m_currentVehicleIdx].SetActive(true);

            ManageCamera.target = vehicles[m_currentVehicleIdx].transform;

            VehicleRef[m_currentVehicleIdx].enabled = true;
        }
    }

    public void SelectVehicle(int vehicleIdx)
    {
        // Indexes at or past the end are ignored here, and negative ones fail the next check, so
        // in both cases the selection stays unchanged.
        if (vehicleIdx >= vehicles.Count)
        {
            return;
        }
        if (vehicleIdx >= 0)
        {
            // The vehicle selected before gives up its controller; only a valid index is stored.
            VehicleRef[m_currentVehicleIdx].enabled = false;
            m_currentVehicleIdx = vehicleIdx;
            ManageCamera.target = vehicles[m_currentVehicleIdx].transform;
            VehicleRef[m_currentVehicleIdx].enabled = true;
        }
    }
}
