using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.Purchasing;

#if UNITY_IOS
using UnityEngine.Apple.Analytics;
#endif

[Serializable]
public class Missions
{

    public Transform PickUpPoint;
    public Transform DropPoint;
    public int KeyIndex;
    public float ExpPoints;
    public float CashPoints;
    public float Timers;

    public string Passenger;

    public string Distance;
    public string TimeText;

}

[Serializable]
public class ToggleOption
{

    public int Number;
    public GameObject First;
    public GameObject Second;

}


public class UIManager : MonoBehaviour
{
    public enum TriggerType
    {
        Walcome,
        Garage,
        Play
    }

    public static UIManager Instance;

    [Header("Menu")]
    public TriggerType ActiveScene;
    public int StartPanel;
    public int EscPanel = 14;
    public int GamePanel;
    private int CurrentPanelId, VisitPanelId;
    private bool EscBool;

    [Header("UI Component")]

    public Image ProfilePic;
    public string PlayerName;
    public Text[] PlayerText;
    public Text[] CurrencyText;

    [Space(10)]

    public Text SpeedText;

    [Space(10)]

    public Text Distance;
    public Text TimeTaken;
    public Text XPoint;
    public Text Cash;
    public Text TimeCountDown;
    public Text TimeBonusText;
    public Text healthBonusText;
    public Text PassangersText;
    public Text TotalCash;
    public Text LevelText;

    [Header("Dull Button")]
    public Button NextGPage;
    public Button PrevGPage;

    [Header("Spacial Offer")]
    public Text SpacialOfferText;

    [Header("Garage Component")]

    public GameObject GarageNext;
    public GameObject GarageBuy;
    public Text VehiclePriceText;  // Buy Text
    public Text VehiclePriceText1;  // Buy Page Text
    public Text VehicleShopText;    // Header of the Truck 

    public int[] IAPActiveNum;
    public GameObject[] IAPButton;

    [Header("Level List")]
    public GameObject[] LevelNumber;
    public GameObject[] LevelLock;
    public Button[] LevelButton;
    [SerializeField]
    bool DebugLevel;

    [Header("Panel List")]
    public GameObject[] PanelList;

    public GameObject[] IAPButtonsObject;

    [Space(10)]

    public Transform PowerBar;
    public Transform SuspensionBar;
    public Transform GripBar;
    public Transform TorqueBar;

    public ToggleOption[] ControlSelect;

    public ToggleOption Sound;
    public ToggleOption Sound1;
    public ToggleOption Music;

    public GameObject[] PassangerBoard;
    public Slider ComfortBar;

    [Space(10)]
    public GameObject LevelBack;

    [Header("Prompt Massage")]
    public GameObject SpacialOffer;
    public GameObject EarnPrompt;
    public GameObject IAPSuccess;
    public GameObject EarnFree;
    public Button EarnFree1;
    public Button EarnFree2;
    public Button EarnFree3;
    public float Coin1;
    public float Coin2;
    public float Coin3;
    public string url1;
    public string url2;
    public string url3;

    [Header("Prompt")]
    public GameObject NoAdPrompt;
    public GameObject FreeCoinPrompt;

    public Text VersionText;

    public Image[] HideAdImage;
    public GameObject AdTextImage;

    [Header("DoTween")]
    public DOTweenAnimation[] HomePage;
    public DOTweenAnimation[] GaragePage;
    public DOTweenAnimation[] GameInfo;
    public DOTweenAnimation[] GameOption;
    public DOTweenAnimation[] ModePage;
    public DOTweenAnimation[] LevelPage;
    public DOTweenAnimation[] Loading;
    public DOTweenAnimation[] PlayPage;
    public DOTweenAnimation[] PauseOption;
    public DOTweenAnimation[] CompletePage;
    public DOTweenAnimation[] CrashPage;
    public DOTweenAnimation[] TimeOutPage;
    public DOTweenAnimation[] ExitPage;
    public DOTweenAnimation[] PassangerPage1;
    public DOTweenAnimation[] PassangerPage2;
    public DOTweenAnimation[] PassangerPage3;
    public DOTweenAnimation[] PassangerPage4;
    public DOTweenAnimation[] PassangerPage5;
    public DOTweenAnimation[] StorePage;


    public DOTweenAnimation NoAdAnimate;
    public DOTweenAnimation FreeCoinAnimate;



    [Header("PrivateList")]
    public bool steer;

    [SerializeField]
    bool DebugOn;

    public Text m_Text;

    static Dictionary<string, int> bb = new Dictionary<string, int>()
    {
      { "em", 1 },
      { "db", 2 }
    };

    void Awake()
    {
        Instance = this;

    }
    // Use this for initialization
    void Start()
    {
        GameStart();
    }

    public void GameStart()
    {
        SetControls(PlayerPrefs.GetInt("Controls"));
        GarageHideObject();

        if (ActiveScene == TriggerType.Walcome)
            VersionText.text = "Version " + Application.version;

        AdRemoveCheck();

    }

    public void FreeModeChange()
    {
        if (PlayerPrefs.GetInt("FreeModeOn") == 1)
        {
            MissionManager.instance.FreeModeHideObject[0].GetComponent<Button>().interactable = false;
            MissionManager.instance.FreeModeHideObject[1].SetActive(false);
        }
        else
        {
            MissionManager.instance.FreeModeHideObject[0].GetComponent<Button>().interactable = true;
            MissionManager.instance.FreeModeHideObject[1].SetActive(true);
        }
    }

    public void GameUpdate()
    {
        if (CurrentPanelId == 0)
        {
            ActiveScene = TriggerType.Walcome;
        }

        if (CurrentPanelId == 5)
        {
            ActiveScene = TriggerType.Play;
        }
    }

    public void SetPanel(int Num)
    {
        if (ActiveScene == TriggerType.Walcome)
        {
            AdRemoveCheck();

            if (Num == 11)
            {
                if (PanelList[0].activeInHierarchy)
                {
                    chart_Ads.Instance.ShowAds();
                }
            }

            else if (Num == 2)
            {
                if (PanelList[3].activeInHierarchy)
                {
                    chart_Ads.Instance.ShowAds();
                }
            }

        }

        else if (Num == 3)
        {
            if (PanelList[6].activeInHierarchy)
            {
                UnityAdsExample.instance.SkipableVideo();
            }

            else if (PanelList[7].activeInHierarchy)
            {
                UnityAdsExample.instance.SkipableVideo();
            }
        }


        PanelList[CurrentPanelId].SetActive(false);
        PanelList[Num].SetActive(true);
        CurrentPanelId = Num;

        if (PanelList[VisitPanelId].activeInHierarchy && VisitPanelId != 0)
        {
            PanelList[VisitPanelId].SetActive(false);
        }

        DoAnimation(Num);


    }//end setpanel

    public void VisitPanel(int Num)
    {
        if (PanelList[Num].activeInHierarchy)
        {
            PanelList[Num].SetActive(false);
        }
        else
        {
            PanelList[Num].SetActive(true);
            DoAnimation(Num);
        }
        VisitPanelId = Num;
    }

    void PanelOff()
    {
        foreach (GameObject item in PanelList)
        {
            item.SetActive(false);
        }
    }

    public void SetPanel(string PanelName)
    {
        DoReset();

        if (DebugOn)
            Debug.Log("Panel Name = " + PanelName);

        switch (PanelName)
        {
            case "GamePanel":
                SetPanel(GamePanel);
                break;

            case "Pause":
                VisitPanel(6);
                //set pause page on
                break;

            case "Complete":
                SetPanel(7);
                break;

            case "Loading":
                SetPanel(4);
                //load progress
                break;

            case "Crashed":
                SetPanel(12);
                //crashed   
                break;

            case "Labourkill":
                SetPanel(22);
                //passanger LabourKill
                break;

            case "Passkill":
                SetPanel(21);
                //passangerkill
                break;

            case "Comfort":
                SetPanel(16);
                //comfortlevel
                break;

            case "Escape":
                //escapekey

                Time.timeScale = 0;
                DoPlayAnime(ExitPage);

                UnityAdsExample.instance.SkipableVideo();

                break;

            case "Escape1":

                if (!PauseOption[0].gameObject.activeInHierarchy &&
                !CompletePage[0].gameObject.activeInHierarchy &&
                !PanelList[16].activeInHierarchy &&
                !PanelList[12].activeInHierarchy &&
                !PanelList[13].activeInHierarchy &&
                !PanelList[21].activeInHierarchy

                )
                {
                    Time.timeScale = 1;
                }

                DoBackAnime(ExitPage);

                break;

            case "Info":
                VisitPanel(8);
                break;

            case "GameOption":
                VisitPanel(9);
                break;

            case "Spacial":
                VisitPanel(10);
                break;

            case "Pick":

                foreach (GameObject item in PassangerBoard)
                {
                    item.SetActive(false);
                }
                SetPanel(15);
                break;

            case "DoorOpen":

                foreach (GameObject item in PassangerBoard)
                {
                    item.SetActive(false);
                }

                SetPanel(17);
                break;

            case "Drop":

                foreach (GameObject item in PassangerBoard)
                {
                    item.SetActive(false);
                }

                SetPanel(18);
                break;

            case "DoorClose":

                foreach (GameObject item in PassangerBoard)
                {
                    item.SetActive(false);
                }

                SetPanel(19);
                break;

            case "DropBoard":

                foreach (GameObject item in PassangerBoard)
                {
                    item.SetActive(false);
                }

                SetPanel(20);
                break;

            case "Boarded":
                SetPanel(GamePanel);
                break;

        }
    }

    public void SetControls()
    {
        if (steer)
        {
            SetControls(0);
        }
        else
        {
            SetControls(1);
        }

    }

    public void SetControls(int num)
    {
        //0 touch
        //1 gyro

        if (num == 0)
        {
            ControlSelect[0].First.SetActive(true);
            ControlSelect[0].Second.SetActive(false);

            if (!MissionManager.instance
                .VManager.vehicles[MissionManager.instance.VManager.m_currentVehicleIdx]
                .GetComponent<ManagerOnTruck>().TempTest)
            {
                ControlSelect[1].First.SetActive(true);
                ControlSelect[1].Second.SetActive(false);
            }
         

            ControlSelect[2].First.SetActive(false);
            ControlSelect[2].Second.SetActive(true);

            ControlSelect[3].First.SetActive(true);
            ControlSelect[3].Second.SetActive(false);

            ControlSelect[4].First.SetActive(false);
            ControlSelect[4].Second.SetActive(true);

            steer = true;
        }

        if (num == 1)
        {
            ControlSelect[0].First.SetActive(false);
            ControlSelect[0].Second.SetActive(true);

            if (!MissionManager.instance
                .VManager.vehicles[MissionManager.instance.VManager.m_currentVehicleIdx]
                .GetComponent<ManagerOnTruck>().TempTest)
            {
                ControlSelect[1].First.SetActive(false);
                ControlSelect[1].Second.SetActive(true);
            }

            ControlSelect[2].First.SetActive(true);
            ControlSelect[2].Second.SetActive(false);

            ControlSelect[3].First.SetActive(false);
            ControlSelect[3].Second.SetActive(true);

            ControlSelect[4].First.SetActive(true);
            ControlSelect[4].Second.SetActive(false);

            steer = false;
        }

        MissionManager.instance.VManager.VehicleRef[MissionManager.instance.VManager.m_currentVehicleIdx].steeringWheelControl = steer;

        PlayerPrefs.SetInt("Controls", num);
    }

    public void GetLevelData(string dis, string time, float xp, float cash, float timeBonus, float healthBonus,string passanger)
    {
        Distance.text = dis;
        TimeTaken.text = time;
        XPoint.text = xp.ToString();
        Cash.text = cash.ToString();
        healthBonusText.text = healthBonus.ToString();
        TimeBonusText.text = timeBonus.ToString();
        PassangersText.text = passanger;
    }

    public void SetMusic()
    {
        if (MissionManager.instance.Music)
        {
            SetToggle(Music, 0);
            PlayerPrefs.SetInt("MusicPref", 1);

            if (MissionManager.instance.BGSound)
            {
                MissionManager.instance.BGSound.mute = false;
            }

        }
        else
        {

            SetToggle(Music, 1);
            PlayerPrefs.SetInt("MusicPref", 0);

            if (MissionManager.instance.BGSound)
            {
                MissionManager.instance.BGSound.mute = true;
            }
        }
    }

    public void SetSound()
    {
        if (MissionManager.instance.Sound)
        {
            SetToggle(Sound, 0);
            SetToggle(Sound1, 0);
        }
        else
        {
            SetToggle(Sound, 1);
            SetToggle(Sound1, 1);
        }
    }

    void SetToggle(ToggleOption Option, int num)
    {
        if (num == 0)
        {
            SetToggleUI(Option, true);
        }
        else if (num == 1)
        {
            SetToggleUI(Option, false);
        }
    }

    void SetToggleUI(ToggleOption play, bool BoolOn)
    {
        if (BoolOn)
        {
            play.First.SetActive(true);
            play.Second.SetActive(false);
        }
        else
        {
            play.First.SetActive(false);
            play.Second.SetActive(true);
        }
    }

    public void DoReset()
    {
        MissionManager.instance.resetInput();

        DoReset(HomePage);
        DoReset(ExitPage);
        DoReset(GaragePage);
        DoReset(GameInfo);
        DoReset(GameOption);
        DoReset(ModePage);
        DoReset(LevelPage);
        DoReset(Loading);
        DoReset(PlayPage);
        DoReset(PauseOption);
        DoReset(CompletePage);
        DoReset(CrashPage);
        DoReset(TimeOutPage);
        DoReset(PassangerPage1);
        DoReset(PassangerPage2);
        DoReset(PassangerPage3);
        DoReset(PassangerPage4);
        DoReset(PassangerPage5);
        DoReset(StorePage);
    }

    void DoReset(DOTweenAnimation[] anime)
    {
        foreach (DOTweenAnimation item in anime)
        {
            item.DORestart();
        }
    }

    void DoBackAnime(DOTweenAnimation[] anime)
    {
        foreach (DOTweenAnimation item in anime)
        {
            if (item.gameObject.activeInHierarchy)
                item.gameObject.SetActive(false);

            item.DOPlayBackwards();
        }
    }

    void DoPlayAnime(DOTweenAnimation[] anime)
    {
        foreach (DOTweenAnimation item in anime)
        {
            if (!item.gameObject.activeInHierarchy)
                item.gameObject.SetActive(true);

            item.DOPlayForward();
        }
    }

    public void DoAnimation(int num)
    {
        DoReset();

        switch (num)
        {
            case 1:
                DoPlayAnime(HomePage);
                DoPlayAnime(GameInfo);
                break;
            case 2:
                DoPlayAnime(ModePage);
                break;
            case 3:
                DoPlayAnime(LevelPage);
                break;
            case 4:
                DoPlayAnime(Loading);
                break;
            case 5:
                DoPlayAnime(PlayPage);
                break;
            case 6:
                DoPlayAnime(PlayPage);
                DoPlayAnime(PauseOption);
                break;
            case 7:
                DoPlayAnime(CompletePage);
                break;
            case 8:
                DoPlayAnime(GameInfo);
                break;
            case 9:
                DoPlayAnime(GameOption);
                break;
            case 10:
                break;
            case 11:
                DoPlayAnime(GaragePage);
                break;
            case 12:
                DoPlayAnime(CrashPage);
                break;
            case 13:
                DoPlayAnime(TimeOutPage);
                break;
            case 14:
                DoPlayAnime(ExitPage);
                break;
            case 15:
                DoPlayAnime(PassangerPage1);
                break;
            case 16:
                break;
            case 17:
                DoPlayAnime(PassangerPage2);
                break;
            case 18:
                DoPlayAnime(PassangerPage3);
                break;
            case 19:
                DoPlayAnime(PassangerPage4);
                break;
            case 20:
                DoPlayAnime(PassangerPage5);
                break;
            case 21:
                DoPlayAnime(StorePage);
                break;
            default:
                DoPlayAnime(HomePage);
                break;
        }
    }

    public void LevelunLock(int num, bool Active)
    {
        if (!DebugLevel)
        {
            LevelButton[num].interactable = Active;
        }
    }

    void ResetLevel()
    {
        foreach (GameObject item in LevelLock)
        {
            item.SetActive(true);
        }
    }

    //Promp massage

    public void SpacialOfferState(bool Active)
    {
        GameState(SpacialOffer, Active);
    }

    public void IAPSuccessState(bool Active)
    {
        GameState(IAPSuccess, Active);
    }

    public void EarnPromptState(bool Active)
    {
        GameState(EarnPrompt, Active);
    }

    public void EarnFreeState(bool Active)
    {
        GameState(EarnFree, Active);
    }

    public void GameState(GameObject GameObj, bool Active)
    {
        GameObj.SetActive(Active);
    }

    public void EarnFreeSubs()
    {
        if (!PlayerPrefs.HasKey("EarnFree1"))
        {
            PlayerPrefs.SetInt("EarnFree1", 0);
        }
        else
        {
            if (PlayerPrefs.GetInt("EarnFree1") == 1)
            {
                Coin1 = 0;
            }

        }

        if (!PlayerPrefs.HasKey("EarnFree2"))
        {
            PlayerPrefs.SetInt("EarnFree2", 0);
        }
        else
        {
            if (PlayerPrefs.GetInt("EarnFree2") == 1)
            {
                Coin2 = 0;
            }
        }

        if (!PlayerPrefs.HasKey("EarnFree3"))
        {
            PlayerPrefs.SetInt("EarnFree3", 0);
        }
        else
        {
            if (PlayerPrefs.GetInt("EarnFree3") == 1)
            {
                Coin3 = 0;
            }
        }
    }

    public void EarnFreeSubs(int num)
    {
        if (num == 1)
        {

            if (PlayerPrefs.GetInt("EarnFree1") == 1)
            {
                EarnFreeSubs(EarnFree1, 0, url1);
            }
            else
            {
                PlayerPrefs.SetInt("EarnFree1", 1);
                EarnFreeSubs(EarnFree1, Coin1, url1);
            }
        }

        else if (num == 2)
        {
            if (PlayerPrefs.GetInt("EarnFree2") == 1)
            {
                EarnFreeSubs(EarnFree2, 0, url2);
            }
            else
            {

                PlayerPrefs.SetInt("EarnFree2", 1);
                EarnFreeSubs(EarnFree2, Coin2, url2);
            }
        }

        else if (num == 3)
        {
            if (PlayerPrefs.GetInt("EarnFree3") == 1)
            {
                EarnFreeSubs(EarnFree3, 0, url3);
            }
            else
            {
                PlayerPrefs.SetInt("EarnFree3", 1);
                EarnFreeSubs(EarnFree3, Coin3, url3);
            }
        }
    }

    void EarnFreeSubs(Button buttonNum, float coin, string url)
    {
        MissionManager.instance.MoreGames(url);
        MissionManager.instance.UpdateCurrency(coin);

    }

    public void GarageHideObject()
    {
        if (ActiveScene == TriggerType.Walcome)
        {
            NextGPage.interactable = true;
            PrevGPage.interactable = true;

            if (MissionManager.instance.VManager.m_currentVehicleIdx == 0)
            {
                PrevGPage.interactable = false;
            }

            if (MissionManager.instance.VManager.m_currentVehicleIdx == MissionManager.instance.VManager.VehicleRef.Count - 1)
            {
                NextGPage.interactable = false;
            }
        }
    }

    public void NoAdPromptActive()
    {
        NoAdPrompt.SetActive(true);
        NoAdAnimate.DORestart();
    }

    public void OnDataPrivacyFailed(string text)
    {
        Debug.Log("Pricacy Data Failed " + text);
    }

    public void FreeCoinPromptActive(bool Active)
    {
        if (!Active)
        {
            MissionManager.instance.SelectLevel(MissionManager.instance.LevelNum);
            FreeCoinActive(false);
        }

        else
        {
            UnityAdsExample.instance.buttonIndexShow(6);
        }
    }

    public void FreeCoinActive(bool Active)
    {
        FreeCoinPrompt.SetActive(Active);

        if (FreeCoinAnimate)
            FreeCoinAnimate.DORestart();
    }

    public void AdRemoveCheck()
    {

        if (PlayerPrefs.GetInt("UnlockEveryThing") == 1)
        {
            MissionManager.instance.UnlockEverythingPromp.SetActive(false);
            MissionManager.instance.UnlockAllLevelPromp.SetActive(false);
            MissionManager.instance.UnlockAllBusPromp.SetActive(false);

        }

        if (PlayerPrefs.GetInt("UnlockAllBus") == 1)
        {
            MissionManager.instance.UnlockAllBusPromp.SetActive(false);
        }

        if (PlayerPrefs.GetInt("UnlockAllLevel") == 1)
        {
            MissionManager.instance.UnlockAllLevelPromp.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Temp") == 1)
        {
            PlayerPrefs.SetInt("Temp", 0);
        }

        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            for (int i = 0; i < HideAdImage.Length; i++)
            {
                HideAdImage[i].enabled = false;
                HideAdImage[i].raycastTarget = false;
                HideAdImage[i].gameObject.SetActive(false);

                if (AdTextImage)
                {
                    AdTextImage.SetActive(false);
                }
            }
        }

    }
}
