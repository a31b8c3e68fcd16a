/*
 * Opens and closes a door tween when an object tagged mainTruck enters or leaves this trigger.
 * Entering plays Target forward and leaving plays it backwards, both only while DoorActive is
 * true. OnEnable forces DoorActive on when FreeModeOn is 1.
 */
using UnityEngine;
using DG.Tweening;
public class TriggerTag : MonoBehaviour {

    public DOTweenAnimation Target;

    public bool DoorOn;
    public bool DoorActive = true;

    void Start()
    {
        DoorOn = false;
    }

    void OnEnable()
    {
        if (PlayerPrefs.GetInt("FreeModeOn") == 1)
        {
            DoorActive = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (DoorActive && other.gameObject.tag == "mainTruck")
        {
            DoorOn = true;
            PlayAnime();
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (DoorActive && other.gameObject.tag == "mainTruck")
        {
            DoorOn = false;
            PlayAnime();
        }
    }
    private void PlayAnime()
    {
        if (DoorOn)
            Target.DOPlayForward();
        else Target.DOPlayBackwards();
    }
}
