using UnityEngine;

/// <summary>
/// Counts the mission time down on scaled time ("MM : SS") and adds up the time taken. At zero the
/// mission fails: the time-out panel shows and the game pauses until MissionManager.ContinueTime.
/// </summary>
public class GameTimer : MonoBehaviour
{
    public float minutes;
    public float seconds;
    public bool startCounter; //--Count down
    public bool startTime; //--Count the time taken
    public bool failed;
    public float _thetimetaken; //--Seconds since the mission started
    public string timerText = "00 : 00";

    void Update()
    {
        if (startTime)
        {
            _thetimetaken += Time.deltaTime;
        }
        if (startCounter && !failed)
        {
            seconds -= Time.deltaTime;
            if (seconds < 0)
            {
                if (minutes > 0)
                {
                    minutes -= 1;
                    seconds += 60;
                }
                else
                {
                    TimeOut();
                }
            }
        }
    }

    public void ConvertSecondsToMinutes(float time)
    {
        minutes = (int)(time / 60);
        seconds = time - minutes * 60;
        ReturnSecondsToMinutes();
    }

    public string ReturnSecondsToMinutes()
    {
        timerText = string.Format("{0:00} : {1:00}", (int)minutes, (int)seconds);
        return timerText;
    }

    public void ResetTImer()
    {
        minutes = 0;
        seconds = 0;
        _thetimetaken = 0;
        ReturnSecondsToMinutes();
    }

    void TimeOut()
    {
        seconds = 0;
        failed = true;
        startCounter = false;
        MissionManager.instance.MissionActive = false;
        UIManager.Instance.SetPanel(13); //--Time out panel
        Time.timeScale = 0;
    }
}
