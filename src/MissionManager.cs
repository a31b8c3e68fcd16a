/*
 * A Unity singleton that runs a bus game across the "HomeStart" and "Play(RCC)" scenes: choosing
 * and buying buses in the garage, choosing and loading levels, timing missions, paying rewards,
 * and keeping pause, sound and purchase buttons in step. Almost every choice is saved in
 * PlayerPrefs, including owned buses, open levels, currency, the selected bus and the start level,
 * so it survives scene loads, and GameStart rebuilds the UI from those keys on each Start. In the
 * play scene GameStart calls DynamicStart, which calls SelectLevel with the saved level;
 * SelectaLevel then puts the bus at its spawn point, places the pick-up and drop markers and
 * resets the timer. MissionStart and MissionEnd mark the start and end of the timed run, and
 * LevelCompleteData turns level data, HealthBonusM and TimeBonusM into cash. Many calls reach
 * UIManager.Instance, VManager and the current bus's ManagerOnTruck, so these must exist before
 * Start runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.Advertisements;

using System;

public class MissionManager : MonoBehaviour
{
    /// <summary>
    /// Awake overwrites this on every instance, so the last MissionManager to wake is the one other
    /// scripts reach.
    /// </summary>
    public static MissionManager instance;
    [Header("Level Game Object")]
    public int LevelType;
    /// <summary>
    /// Zero-based level index shared by Levels, SpawnPoint, StopPassanger and the MissionIndex
    /// arrays, so each of these needs an entry for every level; it is restored from the
    /// "StartLevel" pref.
    /// </summary>
    public int LevelNum;//--Number of Level and Drop Destination
    [SerializeField]
    private GameObject GetLevel;
    public List<GameObject> Levels;//--Used for Free Mode If Free Mode is On, 
    public List<GameObject> SpawnPoint;//--Spawn point for Bus
    public List<GameObject> StopPassanger;//--Mission Passenger will be spawn in this point and also used for other
    public List<GameLevels> GMissionLevels = new List<GameLevels>();//--Level Data here
    public GameObject PickPrefeb;
    public GameObject DropPrefeb;
    /// <summary>
    /// Scratch value reused by LevelTextM and LevelSave; it keeps nothing between calls.
    /// </summary>
    int TempInt;
    [Header("Player Refrence")]
    public GameObject PlayerIns;
    public VehicleManager VManager;
    public GameObject CameraObject;
    public float speed;
    public bool StartGame;
    public string VSpeed;
    public int PlayerXP;//-Not using here 
    /// <summary>
    /// 200 is only the first-run value: GetCurrency replaces it with the saved "Currency" pref when
    /// that key exists, and otherwise stores 200 under it.
    /// </summary>
    public float GameCurrency = 200;//--Game Collect Currency points here for auto Load save Data.

    public int LevelUnLock = 1;
    [SerializeField]
    float TotalCash;

    [SerializeField]
    bool FreeModeOn;
    public List<GameObject> FreeModeHideObject;
    public RCCSkidmarks SkidMarkOn;
    public RCCDashboardInputs RccDashBoard;
    public RCCMobileButtons RccMobileButtonInput;

    [SerializeField]
    int StartViewNum = 10;
    [Header("Passanger Calc")]
    public int PassangerCount;//Not using here right now


    [Header("Garage Setup")]
    public List<GameObject> GarageVehicle; //--Bus List with item Bus and gathering item
    public Transform[] GarageView; // --Camera Selecton View
    public Transform SpawView; // --Position for Camera with play start
    [SerializeField]
    int[] VehiclePrise;
    [SerializeField]
    float[] VehicleShop;
    /// <summary>
    /// Scratch PlayerPrefs key shared by SelectBus, BuyBus and LevelSave; each call overwrites it,
    /// so its value only means something right after the method that set it.
    /// </summary>
    string truck;
    [SerializeField]
    bool CameraUse; //--Camera Movement for Selected Bus 
    [Header("Active Mission")]
    public bool MissionActive;
    [SerializeField]
    GameTimer GTime;
    [SerializeField]
    float ADDTime = 1; //--Passanger Need time using  
    [Space(10)]
    [SerializeField]
    RCCMobileButtons UIButtons; //--Reset for All button Function

    public GameObject LastPosition; //--Position for Last Spawn 
    [Space(10)]
    public float HealthBonus; //--Combo Passanger Reward
    public float TimeBonus; //--Combo Passanger Reward

    [Header("After Garage")]
    public int SceneCount; //--Scene Change Type 0 for HomeStart 1 for Play
    [SerializeField]
    bool LastSpawn = true;
    [SerializeField]
    bool LevelResetOn;
    [SerializeField]
    bool StartPlayScene; //--Loading Start from Garage Like Early Version or from Play scene Like Machine Game Change
    [SerializeField]
    List<GameObject> SceneObject; //--Active to Only One Bus
    public Purchaser IAPPurchase; //--In App Purchaser use in Machine Game changer 
    public RealTimeCounts RTCount;
    [Header("Play Controls")]
    public bool TimeMode; //--Easy Pause Using Time.Timescale on and Off  like True false
    public ToggleOption CGear; //--ChangeGear use for Forward and Reverse
    public ToggleOption Gear; //--Gear change for Automatic and Manual
    public bool Music;
    public bool Sound;
    public bool DrawSteerRcc;//--Using early Version
    public AudioSource BGSound;//--Not using here

    [Header("Garbage Collector")]
    [SerializeField]
    List<GameObject> UsedList;

    [SerializeField]
    bool DebugOn;

    [Header("Ads Refrence")]
    public UnityAdsExample UnityAds;
    [Header("Bus Setup")]
    public float[] engineTorque;
    public float engineTorqueMAX = 6000;
    [Header("Loading...")]
    [SerializeField]
    string loadProgress = "Loading...";
    [SerializeField]
    string lastLoadProgress;
    [SerializeField]
    bool LoadingActiveM3 = true;
    [SerializeField]
    bool LoadWaitKey;
    [SerializeField]
    int scenenum;
    /// <summary>
    /// Scene load started by LoadSceneM3 and checked there on each frame.
    /// </summary>
    AsyncOperation asyncOperation;

    [Header("IAP Prompt")]
    public GameObject UnlockEverythingPromp;
    public GameObject UnlockAllLevelPromp;
    public GameObject UnlockAllBusPromp;

    #region Level Button function
    /// <summary>
    /// Moves the garage to the next bus when there is one. It hides the old SceneObject, shows the
    /// new one, saves the index as "SelectBus", moves the camera, and refreshes price, ownership
    /// and stat bars. At the last index nothing happens. SceneObject must be at least as long as
    /// GarageVehicle.
    /// </summary>
    public void NextVehicle()
    {
        if (VManager.m_currentVehicleIdx < GarageVehicle.Count - 1)
        {
            SceneObject[VManager.m_currentVehicleIdx].SetActive(false);
            VManager.m_currentVehicleIdx += 1;
            SceneObject[VManager.m_currentVehicleIdx].SetActive(true);
            SelectedBus(true);
            CameraTarget(VManager.m_currentVehicleIdx);
            SelectBus(VManager.m_currentVehicleIdx);
        }

    }

    /// <summary>
    /// Mirror of NextVehicle; at index 0 nothing changes.
    /// </summary>
    public void PrevVehicle()
    {
        if (VManager.m_currentVehicleIdx > 0)
        {
            SceneObject[VManager.m_currentVehicleIdx].SetActive(false);
            VManager.m_currentVehicleIdx -= 1;
            SceneObject[VManager.m_currentVehicleIdx].SetActive(true);
            SelectedBus(true);
            CameraTarget(VManager.m_currentVehicleIdx);
            SelectBus(VManager.m_currentVehicleIdx);
        }
    }

    /// <summary>
    /// Deletes every saved key, including currency, owned buses, open levels and purchase flags.
    /// Fields in memory keep their values until the next GameStart reads the prefs again.
    /// </summary>
    public void ResetSaveData()
    {
        PlayerPrefs.DeleteAll();
        Debug.Log("Data Reset Done");
    }


    /// <summary>
    /// Stores the given object as the player bus that the mission and camera code use.
    /// </summary>
    void PlayerRefrence(GameObject reference)
    {
        PlayerIns = reference;
        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {
        }
    }
    #endregion

    #region Bus Select and Bay 
    /// <summary>
    /// Works out whether garage index num is owned and updates the garage UI. Indices 0 to 6 map to
    /// keys "Bus1" to "Bus7". Index 0 is always marked owned. Other indices are marked owned when
    /// an earlier purchase flag, "UnlockSpacial" or a full unlock is set. PlayerPrefs.GetInt
    /// returns 0 for an absent flag, so an unset flag counts as not bought. Indices 3 and 4 have no
    /// flag of their own and become owned only through "UnlockAllBus", "FullUnlock" or SaveBuy.
    /// </summary>
    void SelectBus(int num)
    {
        PlayerRefrence(VManager.vehicles[VManager.m_currentVehicleIdx]);
        truck = string.Empty;
        if (num == 0)
        {
            truck = "Bus1";
            PlayerPrefs.SetInt(truck, 1); //Initial Open Bus
        }
        else if (num == 1)
        {
            truck = "Bus2";
            if (PlayerPrefs.GetInt("BuyBus1") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                PlayerPrefs.SetInt(truck, 1);
            }
        }
        else if (num == 2)
        {
            truck = "Bus3";
            if (PlayerPrefs.GetInt("BuyBus2") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1 || PlayerPrefs.GetInt("UnlockSpacial") == 1)
            {
                PlayerPrefs.SetInt(truck, 1);
            }
        }
        else if (num == 3)
        {
            truck = "Bus4";
        }
        else if (num == 4)
        {
            truck = "Bus5";
        }
        else if (num == 5)
        {
            truck = "Bus6";
            if (PlayerPrefs.GetInt("BuyBus3") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1 || PlayerPrefs.GetInt("UnlockSpacial") == 1)
            {
                PlayerPrefs.SetInt(truck, 1);
            }
        }
        else if (num == 6)
        {
            truck = "Bus7";
            if (PlayerPrefs.GetInt("BuyBus3") == 1 || PlayerPrefs.GetInt("UnlockSpacial") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                PlayerPrefs.SetInt(truck, 1);
            }
        }

        // A global unlock marks whichever bus is shown as owned, whatever its own flag says.
        if (PlayerPrefs.GetInt("UnlockAllBus") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
        {
            PlayerPrefs.SetInt(truck, 1);
        }

        // A bus that was never marked has no key at all, so it shows the Buy button just as a
        // stored 0 does; only a stored 1 shows Next.
        if (!PlayerPrefs.HasKey(truck))
        {
            CheckBuy(false);
        }
        else if (PlayerPrefs.GetInt(truck) == 1)
        {
            CheckBuy(true);
        }
        else
        {
            CheckBuy(false);
        }
        // num must be a valid index into both VehiclePrise and VehicleShop.
        UIManager.Instance.VehiclePriceText.text = VehiclePrise[num].ToString();
        UIManager.Instance.VehiclePriceText1.text = VehiclePrise[num].ToString();
        UIManager.Instance.VehicleShopText.text = VehicleShop[num].ToString();
        VehicleBar(num);
    }

    /// <summary>
    /// Sets the four stat bars for bus num from the fixed values below, then picks the IAP button
    /// and lets UIManager hide garage objects. An index outside 0 to 6 leaves the bars as they
    /// were.
    /// </summary>
    void VehicleBar(int num)
    {
        if (num == 0)
        { //Setra
            SetVehicleBar(0.55f, 0.35f, 0.85f, 0.69f);
        }
        else if (num == 1)
        { //Garudo
            SetVehicleBar(0.45f, 0.45f, 0.55f, 0.52f);
        }
        else if (num == 2)
        { //Intercity
            SetVehicleBar(0.55f, 0.75f, 0.45f, 0.62f);
        }
        else if (num == 3)
        { //Low Micro
            SetVehicleBar(0.65f, 0.85f, 0.65f, 0.87f);
        }
        else if (num == 4)
        { //Van Bus
            SetVehicleBar(0.68f, 0.85f, 0.88f, 0.94f);
        }
        else if (num == 5)
        { //Long Bus
            SetVehicleBar(0.75f, 0.78f, 0.65f, 0.76f);
        }
        else if (num == 6)
        { //King Long
            SetVehicleBar(0.77f, 0.71f, 0.81f, 0.87f);
        }
        GarageIAPBuy(num);
        UIManager.Instance.GarageHideObject();
    }

    /// <summary>
    /// Each value becomes the X scale of its bar, so 0.55 draws a bar 0.55 times its width at scale
    /// 1.
    /// </summary>
    void SetVehicleBar(float power, float torque, float grip, float suspension)
    {
        UIManager.Instance.PowerBar.localScale = new Vector3(power, 1, 1);
        UIManager.Instance.TorqueBar.localScale = new Vector3(torque, 1, 1);
        UIManager.Instance.GripBar.localScale = new Vector3(grip, 1, 1);
        UIManager.Instance.SuspensionBar.localScale = new Vector3(suspension, 1, 1);
    }
    /// <summary>
    /// IAPActiveNum values 0 and 1 show IAP button 0 and hide button 1; value 2 shows button 1
    /// instead. Any other value leaves both buttons as they are.
    /// </summary>
    void GarageIAPBuy(int bus)
    {
        if (UIManager.Instance.IAPActiveNum[bus] == 0)
        {  //Not Giving by Level up 
            UIManager.Instance.IAPButton[0].SetActive(true);
            UIManager.Instance.IAPButton[1].SetActive(false);
        }
        else if (UIManager.Instance.IAPActiveNum[bus] == 1)
        { //No levelup again Open 2nd
            UIManager.Instance.IAPButton[0].SetActive(true);
            UIManager.Instance.IAPButton[1].SetActive(false);
        }
        else if (UIManager.Instance.IAPActiveNum[bus] == 2)
        { //that bus not use yet
            UIManager.Instance.IAPButton[1].SetActive(true);
            UIManager.Instance.IAPButton[0].SetActive(false);
        }

    }

    /// <summary>
    /// Shows exactly one of the garage Next and Buy buttons: Next for an owned bus, Buy otherwise.
    /// </summary>
    void CheckBuy(bool BusOn)
    {//New Bus Use or Not
        if (BusOn)
        {
            UIManager.Instance.GarageNext.SetActive(true);
            UIManager.Instance.GarageBuy.SetActive(false);
        }
        else
        {
            UIManager.Instance.GarageNext.SetActive(false);
            UIManager.Instance.GarageBuy.SetActive(true);
        }
    }

    /// <summary>
    /// Buys the bus at the current garage index with in-game currency when the price fits. Example:
    /// a price of 500 with 700 currency leaves 200, which UpdateCurrency saves at once, and SaveBuy
    /// marks the bus owned. When the price is higher, nothing is spent and the earn prompt opens.
    /// </summary>
    public void BuyByCash()
    {//Cash Collect for New Bus
        if (DebugOn) { Debug.Log("Buy By Cash = " + truck); }
        if (VehiclePrise[VManager.m_currentVehicleIdx] <= GameCurrency)
        {
            GameCurrency -= VehiclePrise[VManager.m_currentVehicleIdx];
            UpdateCurrency();
            SaveBuy();
        }
        else
        {
            UIManager.Instance.EarnPromptState(true);
        }
    }
    /// <summary>
    /// Starts a store purchase only for garage indices 1, 2 and 5, each through its own Purchaser
    /// method; other indices do nothing here.
    /// </summary>
    public void BuyByStore()
    {//Store Buy for New Bus
        if (DebugOn) { Debug.Log("Buy By Cash = " + truck); }
        if (VManager.m_currentVehicleIdx == 1)
        {
            IAPPurchase.BuyCoins13();
        }
        else if (VManager.m_currentVehicleIdx == 2)
        {
            IAPPurchase.BuyCoins14();
        }
        else if (VManager.m_currentVehicleIdx == 5)
        {
            IAPPurchase.BuyCoins15();
        }
    }

    /// <summary>
    /// Saves the bus at the current garage index as owned: index 0 is "Bus1". The key comes from
    /// the index, as truck may hold a level key that LevelSave left there.
    /// </summary>
    public void SaveBuy()
    { //Cash Buy and All Done => Special Bus is Not Available Buy here Use OTA
        if (DebugOn) { Debug.Log("Selected Pref = " + truck); }
        PlayerPrefs.SetInt("Bus" + (VManager.m_currentVehicleIdx + 1), 1);
        // BuyBus reads back the key that was just saved, so the garage switches from Buy to Next.
        BuyBus(VManager.m_currentVehicleIdx);

    }

    /// <summary>
    /// Applies the same key and flag rules as SelectBus, but only updates the Next/Buy buttons, not
    /// the prices or stat bars.
    /// </summary>
    void BuyBus(int num)
    {//Save Buy Data for Bus.

        truck = string.Empty;
        if (num == 0)
        {
            truck = "Bus1";
            PlayerPrefs.SetInt(truck, 1); //Initial Open Bus
        }
        else if (num == 1)
        {
            truck = "Bus2";
            if (PlayerPrefs.GetInt("BuyBus1") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                PlayerPrefs.SetInt(truck, 1);
            }
        }
        else if (num == 2)
        {
            truck = "Bus3";
            if (PlayerPrefs.GetInt("BuyBus2") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1 || PlayerPrefs.GetInt("UnlockSpacial") == 1)
            {
                PlayerPrefs.SetInt(truck, 1);
            }
        }
        else if (num == 3)
        {
            truck = "Bus4";
        }
        else if (num == 4)
        {
            truck = "Bus5";
        }
        else if (num == 5)
        {
            truck = "Bus6";
            if (PlayerPrefs.GetInt("BuyBus3") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                PlayerPrefs.SetInt(truck, 1);
            }
        }
        else if (num == 6)
        {
            truck = "Bus7";
        }
        if (PlayerPrefs.GetInt("UnlockAllBus") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
        {
            PlayerPrefs.SetInt(truck, 1);
        }
        if (!PlayerPrefs.HasKey(truck))
        {
            CheckBuy(false);
        }
        else if (PlayerPrefs.GetInt(truck) == 1)
        {
            CheckBuy(true);
        }
        else
        {
            CheckBuy(false);
        }
    }
    #endregion

    #region Level buttons and Load

    /// <summary>
    /// Chooses level num and starts it. In Play(RCC) outside free mode, it hides the old level
    /// object and shows the new one. In other scenes it records the level and turns free mode off.
    /// Unless ads were removed, it then opens the free coin prompt and returns; a call made while
    /// that prompt is open carries on. After that it saves "StartLevel", runs SelectaLevel, and
    /// either loads the play scene (StartPlayScene) or shows the loading panel with the level
    /// title.
    /// </summary>
    public void SelectLevel(int num)
    {//Level Select for Level(in machine game selected) and Free mode Level
        SceneChange();
        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {//Level Select for Machine Look Like Level
            if (!FreeModeOn)
            {
                // Levels[LevelNum] is hidden before LevelNum changes, so only the chosen level
                // object stays active.
                Levels[LevelNum].SetActive(false);
                LevelNum = num;
                Levels[num].SetActive(true);
                // For levels 1 to 20 this turns passenger spawning off on the current bus.
                PassangerActive();
            }
        }
        else
        {
            LevelNum = num;
            PlayerPrefs.SetInt("FreeModeOn", 0);
            if (PlayerPrefs.GetInt("RemoveAds") != 1 && !UIManager.Instance.FreeCoinPrompt.activeInHierarchy)
            {//Ads Use
                UIManager.Instance.FreeCoinActive(true);
                return;
            }
        }
        #region Level Save Data
        PlayerPrefs.SetInt("StartLevel", LevelNum);
        #endregion

        SelectaLevel();

        if (StartPlayScene)
        {
            LoadGarage();
        }
        else
        {
            LevelTextM();
            UIManager.Instance.SetPanel("Loading");
        }

    }

    /// <summary>
    /// Saves which scene the level was chosen from under "SceneCount": 0 for HomeStart, 1 for
    /// Play(RCC). In any other scene the previous SceneCount is saved again.
    /// </summary>
    public void SceneChange()
    {
        if (SceneManager.GetActiveScene().name == "HomeStart")
        {
            SceneCount = 0;
        }
        else if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {
            SceneCount = 1;
        }
        PlayerPrefs.SetInt("SceneCount", SceneCount);
    }

    /// <summary>
    /// Builds the loading title from the zero-based LevelNum and pads one-digit numbers: LevelNum 4
    /// shows "LEVEL 05" and LevelNum 9 shows "LEVEL 10". A negative LevelNum leaves the text
    /// unchanged, and free mode replaces either title with "FREE MODE".
    /// </summary>
    void LevelTextM()
    {
        TempInt = LevelNum + 1;
        if (LevelNum < 9 && LevelNum >= 0)
        {
            UIManager.Instance.LevelText.text = "LEVEL 0" + (TempInt);
        }
        else if (LevelNum >= 9)
        {
            UIManager.Instance.LevelText.text = "LEVEL " + (TempInt);
        }
        if (FreeModeOn)
        {
            UIManager.Instance.LevelText.text = "FREE MODE";
        }
    }

    void LevelLoading()
    {
        UIManager.Instance.SetPanel("Loading");
    }

    /// <summary>
    /// Sets up the chosen level. It unpauses first. In Play(RCC) it starts the vehicle manager,
    /// activates the current bus and freezes its rotation, then places the bus and LastPosition at
    /// SpawnPoint[0] in free mode or at SpawnPoint[LevelNum] otherwise, and spawns the mission
    /// markers. Free mode here follows the pref, not the FreeModeOn field. It then resets mission
    /// state, shows the level's waiting passengers outside free mode, and starts the camera.
    /// </summary>
    void SelectaLevel()
    {
        TimeMode = false;
        Time.timeScale = 1;

        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {//Level Selection for Machine Game Look Like Level
            StartGame = true;
            VManager.GameStart();
            VManager.SelectVehicle(VManager.m_currentVehicleIdx);
            PlayerIns = VManager.vehicles[VManager.m_currentVehicleIdx];
            if (PlayerIns.activeInHierarchy != true)
            {
                PlayerIns.SetActive(true);
            }
            // Rotation stays frozen while the bus is moved; FreezeBus releases it 0.2 s later.
            PlayerIns.GetComponent<Rigidbody>().freezeRotation = true;
            if (PlayerPrefs.GetInt("FreeModeOn") == 1)
            {//Free Mode On
                PlayerIns.transform.position = SpawnPoint[0].transform.position;
                PlayerIns.transform.rotation = SpawnPoint[0].transform.rotation;
                // LastPosition is the point that revivals return the bus to, so it starts at the
                // spawn point.
                LastPosition.transform.position = SpawnPoint[0].transform.position;
                LastPosition.transform.rotation = SpawnPoint[0].transform.rotation;
            }
            else
            {
                PlayerIns.transform.position = SpawnPoint[LevelNum].transform.position;
                PlayerIns.transform.rotation = SpawnPoint[LevelNum].transform.rotation;
                LastPosition.transform.position = SpawnPoint[LevelNum].transform.position;
                LastPosition.transform.rotation = SpawnPoint[LevelNum].transform.rotation;
                // Start MIssion Fucntion
                DDropObject();//--Drop Wherehouse Asset
            }
        }
        // resetLevelData reads PlayerIns, which the branch above has just set in the play scene.
        resetLevelData();

        if (!FreeModeOn)
        {//Free mode Off 
            HidePassanger(true);
        }
        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {
            RCCCarCamera1.instance.enabled = true;
            RCCCarCamera1.instance.GameStart();

            
            //--Camera setting 
            UIManager.Instance.LevelBack.SetActive(false);
            // Retry sets the same count before calling ChangeCamera.
            RCCCamManager1.Instance.cameraChangeCount = 7;
            RCCCamManager1.Instance.ChangeCamera();
            // Invoke runs on scaled time, so these delays only pass while the game is not paused;
            // the bus is released before the game panel appears 1 s in.
            Invoke("FreezeBus", 0.2f);
            Invoke("FreezeLoad", 1f);
        }
    }

    /// <summary>
    /// Ends the hold set while the bus was placed: physics and rotation are turned back on, and a
    /// paused time scale is reset to 1.
    /// </summary>
    void FreezeBus()
    {
        if (Time.timeScale == 0)
        { //Revival Option in Mission
            Time.timeScale = 1;
        }
        PlayerIns.GetComponent<Rigidbody>().isKinematic = false;
        PlayerIns.GetComponent<Rigidbody>().freezeRotation = false;
    }

    void FreezeLoad()
    {
        UIManager.Instance.SetPanel("GamePanel");
    }

    /// <summary>
    /// Moves on when a next level object exists; the skippable ad is requested in every case, even
    /// at the last level.
    /// </summary>
    public void NextLevel()
    {
        if ((LevelNum + 1) < Levels.Count)
        {
            SelectLevel(LevelNum + 1);
             
        }
         UnityAdsExample.instance.SkipableVideo();
    }

    /// <summary>
    /// Goes back one level; the first level (LevelNum 0) has none before it.
    /// </summary>
    public void PrevLevel()
    {
        if (LevelNum >= 1)
        {
            SelectLevel(LevelNum - 1);
        }
    }
    #endregion

    /// <summary>
    /// instance is set in Awake so that other scripts can reach it from their Start; GameStart
    /// waits for this object's Start.
    /// </summary>
    void Awake()
    {
        System.GC.Collect();
        instance = this;
    }

    void Start()
    {
        // Time.timeScale is static and carries over between scene loads, so a scene loaded while
        // paused would otherwise stay at 0.
        Time.timeScale = 1;
        GameStart();
    }

    public void CrossButton()
    {
        UnlockEverythingPromp.SetActive(false);
        UnlockAllLevelPromp.SetActive(false);
        UnlockAllBusPromp.SetActive(false);
    }

    /// <summary>
    /// Hides the unlock-all-levels prompt once that purchase is saved; otherwise nothing changes.
    /// </summary>
    public void ModeClick()
    {
        if (PlayerPrefs.GetInt("UnlockAllLevel") == 1)
        {
            UnlockAllLevelPromp.SetActive(false);
        }
        else
        {

        }
    }

    #region Game Initialisation
    /// <summary>
    /// Rebuilds state from PlayerPrefs each time the scene starts. The order matters. IAPBuyCheck
    /// may refresh the garage with the current index; SelectedBus then restores the saved index,
    /// and SelectBus and VehicleBar refresh the garage again for it. In Play(RCC), DynamicStart
    /// starts the saved level before the FreeModeOn field is read from the pref, so DynamicStart
    /// still sees the inspector value. Missing music and sound prefs default to on.
    /// </summary>
    void GameStart()
    {
        Resources.UnloadUnusedAssets();
        // When no Purchaser was assigned in the inspector, one is looked up in the scene.
        if (!IAPPurchase)
        { //IAP is not Assig 
            IAPPurchase = FindObjectOfType<Purchaser>();
        }
        IAPBuyCheck();
        // A new list drops references to markers from any earlier scene.
        UsedList = new List<GameObject>();
        LevelReset();  //Reset and on the Level Always used for huge GameObject Levels
        SelectedBus(); //Select Bus Saved Function



        GetCurrency(); //Currency use for Earnd
        SelectBus(VManager.m_currentVehicleIdx);
        VehicleBar(VManager.m_currentVehicleIdx); // Load Current Bus Details After Change

        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {
            DynamicStart();//Level Select
            if (PlayerPrefs.GetInt("FreeModeOn") == 1)
            {
                FreeModeOn = true;
                // Free mode turns all level objects on, one every half second.
                LoadAllLevel();
            }
            else
            {
                FreeModeOn = false;
            }
            UIManager.Instance.FreeModeChange();

        }
        else
        {
            UIManager.Instance.SetPanel(UIManager.Instance.StartPanel); //Up on one Bus
        }

        LevelSave(); //Level Save Data Load

        if (!PlayerPrefs.HasKey("MusicPref"))
        {
            PlayerPrefs.SetInt("MusicPref", 1);
        }
        if (!PlayerPrefs.HasKey("SoundPref"))
        {
            PlayerPrefs.SetInt("SoundPref", 1);
        }

        if (PlayerPrefs.GetInt("MusicPref") == 1)
        {
            MusicTurn(true);
        }
        else
        {
            MusicTurn(false);
        }
        if (PlayerPrefs.GetInt("SoundPref") == 1)
        {
            SoundTurn(true);
        }
        else
        {
            SoundTurn(false);
        }
    }

    /// <summary>
    /// Turns every SceneObject bus back on.
    /// </summary>
    public void Unload()
    {
        foreach (GameObject GetObject in SceneObject)
        {
            GetObject.SetActive(true);
        }
    }
    //GARAGE IAP
    public void ActivateBus()
    {
        // Shows the current bus object, and hides the unlock-all-buses prompt once that purchase
        // is saved.
        SceneObject[VManager.m_currentVehicleIdx].SetActive(true);
        if (PlayerPrefs.GetInt("UnlockAllBus") == 1)
        {
            UnlockAllBusPromp.SetActive(false);
        }
        else
        {

        }
    }
    #endregion
    #region Machine Game Level Basic Select
    /// <summary>
    /// With LevelResetOn set, hides every level object; SelectLevel later shows only the chosen
    /// one.
    /// </summary>
    public void LevelReset()
    {
        if (LevelResetOn)
        {
            foreach (GameObject GetObject in Levels)
            {
                if (GetObject.activeInHierarchy == true)
                {
                    GetObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// On first run, saves the current index as "SelectBus"; on later runs, loads it back into the
    /// vehicle manager.
    /// </summary>
    void SelectedBus()
    {
        if (PlayerPrefs.HasKey("SelectBus"))
        {
            SelectedBus(false);
        }
        else
        {
            SelectedBus(true);
        }
    }
    /// <summary>
    /// true writes the current index to "SelectBus"; false copies the saved index into VManager.
    /// </summary>
    public void SelectedBus(bool save)
    {//Load and save Current Bus
        if (save)
        {
            PlayerPrefs.SetInt("SelectBus", VManager.m_currentVehicleIdx);
        }
        else
        {
            VManager.m_currentVehicleIdx = PlayerPrefs.GetInt("SelectBus");
        }
    }


    /// <summary>
    /// Starts the play scene at the saved "StartLevel", or at level 0 on first run after saving 0.
    /// When FreeModeOn is set it starts level 0, but LevelNum keeps the saved value, because
    /// SelectLevel skips its level swap in free mode.
    /// </summary>
    public void DynamicStart()
    { //Dynamic Level load if Plared already
        if (PlayerPrefs.HasKey("StartLevel"))
        {
            LevelNum = PlayerPrefs.GetInt("StartLevel");
            if (FreeModeOn)
            {

                SelectLevel(0);
            }
            else
            {
                SelectLevel(LevelNum);
            }
        }
        else
        {
            PlayerPrefs.SetInt("StartLevel", 0);
            SelectLevel(0);
        }
    }

    /// <summary>
    /// In Play(RCC), switches to free mode at once. Elsewhere it shows the loading panel and,
    /// unless ads were removed, asks UnityAdsExample for ad 5 instead of calling FreeModeCall here.
    /// </summary>
    public void FreeMode()
    {
        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {
            FreeModeCall();
        }
        else
        {
            UIManager.Instance.SetPanel("Loading");
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
            {
                UnityAdsExample.instance.buttonIndexShow(5);
            }
            else
            {

                FreeModeCall();
            }
        }
    }

    /// <summary>
    /// Saves free mode as on, then either starts driving in the play scene or shows the loading
    /// panel. With StartPlayScene it then loads Play(RCC), where GameStart reads the saved flag.
    /// </summary>
    public void FreeModeCall()
    {
        SceneChange();
        FreeModeOn = true;
        PlayerPrefs.SetInt("FreeModeOn", 1);
        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {
            StartGame = true;
            VManager.GameStart();
            VManager.SelectVehicle(VManager.m_currentVehicleIdx);
            UIManager.Instance.SetPanel("GamePanel");
            RCCCarCamera1.instance.enabled = true;
            RCCCarCamera1.instance.GameStart();

            UIManager.Instance.LevelBack.SetActive(false);
        }
        else
        {
            UIManager.Instance.SetPanel("Loading");
        }

        if (StartPlayScene)
        { //Playing Scene Start
            LoadGarage();
        }
    }

    void LoadAllLevel()
    {
        StartCoroutine(LoadLevel());
    }

    /// <summary>
    /// Shows each level half a second after the previous one, so ten levels take five seconds;
    /// WaitForSeconds uses scaled time, so this stops while the game is paused.
    /// </summary>
    private IEnumerator LoadLevel()
    {
        foreach (GameObject GetObject in Levels)
        {
            yield return new WaitForSeconds(0.5f);
            if (!GetObject.activeInHierarchy)
            {
                GetObject.SetActive(true);
            }
        }
        StopCoroutine(LoadLevel());
    }

    #endregion
    /// <summary>
    /// With StartViewNum at its default of 10, no garage index from 0 to 6 matches, so every call
    /// goes to CameraSelected; only a matching index puts the camera at SpawView.
    /// </summary>
    public void CameraTarget(int num)
    {
        switch (num + 1)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
        }

        if (StartViewNum != num)
        {
            CameraSelected();
        }
        else
        {
            CameraObject.transform.position = SpawView.position;
            CameraObject.transform.rotation = SpawView.rotation;
        }
    }

    /// <summary>
    /// Does nothing unless CameraUse is set. Otherwise it points the camera manager at the current
    /// bus and moves the camera to that bus's GarageView entry, so GarageView needs one entry per
    /// bus.
    /// </summary>
    void CameraSelected()
    {
        if (CameraUse)
        { //Camera setting show and act
            RCCCamManager1.Instance.carCamera.playerCar = VManager.vehicles[VManager.m_currentVehicleIdx].transform;
            CameraObject.transform.position = GarageView[VManager.m_currentVehicleIdx].transform.position;
            CameraObject.transform.rotation = GarageView[VManager.m_currentVehicleIdx].transform.rotation;
        }
    }
    #region Update System
    /// <summary>
    /// Escape only works on certain panels. Outside Play(RCC) it opens the Escape panel when
    /// PanelList[0] is shown; in Play(RCC) it toggles pause when PanelList[5] is shown.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {//Keyboard Button Escape Using
            if (SceneManager.GetActiveScene().name != "Play(RCC)")
            {
                if (UIManager.Instance.PanelList[0].activeInHierarchy)
                {
                    UIManager.Instance.SetPanel("Escape");
                }
            }
            else
            {
                if (UIManager.Instance.PanelList[5].activeInHierarchy)
                {
                    GamePause();
                }
            }
        }

    }
    /// <summary>
    /// The HUD and the checks below run on the fixed physics step, not once per rendered frame.
    /// </summary>
    void FixedUpdate()
    {
        GameUpdate();
    }
    #region IAP RemoveAds Check
    /// <summary>
    /// Refresh done on each step: speed, UIManager, the mission clock and the speed text. The
    /// current bus's vehicle component is turned off whenever time is paused and back on otherwise.
    /// Purchase prompts are hidden again on every step while their prefs are set.
    /// </summary>
    void GameUpdate()
    {

        speed = VManager.VehicleRef[VManager.m_currentVehicleIdx].speed;

        UIManager.Instance.GameUpdate();
        if (MissionActive)
        {//Time Show
            UIManager.Instance.TimeCountDown.text = GTime.ReturnSecondsToMinutes();//--TimeFormat;
        }
        UIManager.Instance.SpeedText.text = DoTelemetry(); //Telemetry is Show the Vehicle Feed
        if (Time.timeScale == 0)
        {
            VManager.VehicleRef[VManager.m_currentVehicleIdx].enabled = false;
        }
        else
        {
            VManager.VehicleRef[VManager.m_currentVehicleIdx].enabled = true;
        }

        OptimizedCode();//Clean the Garbage that collect on huge and less no GameObject Levels
        if (PlayerPrefs.GetInt("UnlockEveryThing") == 1)
        {
            UnlockEverythingPromp.SetActive(false);
            UnlockAllLevelPromp.SetActive(false);
            UnlockAllBusPromp.SetActive(false);
        }
        if (PlayerPrefs.GetInt("UnlockAllBus") == 1)
        {
            UnlockAllBusPromp.SetActive(false);
        }
        if (PlayerPrefs.GetInt("UnlockAllLevel") == 1)
        {
            UnlockAllLevelPromp.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Temp") == 1)
        {
            PlayerPrefs.SetInt("Temp", 0);
        }
    }
    #endregion
    /// <summary>
    /// Time.frameCount counts rendered frames, so a collection runs on each fixed step that falls
    /// in a frame divisible by 30; there may be none or several such steps in one frame.
    /// </summary>
    public void OptimizedCode()
    {
        if (Time.frameCount % 30 == 0)
        {
            System.GC.Collect();
        }
    }
    #endregion
    float speedText;
    /// <summary>
    /// Shows speed without sign, with one decimal, right-aligned in five characters: -42.37 becomes
    /// " 42.4".
    /// </summary>
    string DoTelemetry()
    {//Show Vehicle Speed

		  speedText = (VManager.VehicleRef[VManager.m_currentVehicleIdx].speed);
        speedText= Mathf.Abs(speedText);
        VSpeed = string.Format("{0,5:0.0}", speedText);
        return VSpeed;
    }

    #region Game Manager
    /// <summary>
    /// Requests an ad, shows the loading panel and, when LoadingActiveM3 is set, loads build scene
    /// 0 through LoadSceneM3.
    /// </summary>
    public void Restart()
    { //Restart Button
        UnityAdsExample.instance.SkipableVideo();
        UIManager.Instance.SetPanel("Loading");

        LevelTextM();
        if (LoadingActiveM3)
        {
            LoadButton3(0);
        }
        else
        {

            SceneManager.LoadSceneAsync(0);
            StartCoroutine(LevelStart());
        }
         
    }

    /// <summary>
    /// Loads Play(RCC), through LoadSceneM3 and its progress text when LoadingActiveM3 is set, or
    /// through LevelStart otherwise.
    /// </summary>
    public void LoadGarage()
    {
        LevelTextM();
        UIManager.Instance.SetPanel("Loading");
        if (LoadingActiveM3)
        {
            LoadButton3(1);
        }
        else
        {

            StartCoroutine(LevelStart());
        }
        
    }

    private IEnumerator LevelStart()
    {
        if (DebugOn) { Debug.Log("Loading start"); }
        AsyncOperation async = SceneManager.LoadSceneAsync("Play(RCC)");
        // Yielding the AsyncOperation resumes this coroutine once the scene has loaded.
        yield return async;
        if (DebugOn) { Debug.Log("Loading complete"); }
    }

    public void GameExit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Restarts the current level. GamePause flips the pause state, so when called from the pause
    /// panel it resumes. Outside free mode, SelectLevel replays the level. In free mode the bus is
    /// put back at SpawnPoint[0] and released after 0.5 s.
    /// </summary>
    public void Retry()
    {//Same Level
        chart_Ads.Instance.ShowAds();
        GamePause();
        resetLevelData();
        if (!FreeModeOn)
        {
            SelectLevel(LevelNum);
        }
        else
        {

            PlayerIns.GetComponent<Rigidbody>().freezeRotation = true;
            PlayerIns.transform.position = SpawnPoint[0].transform.position;
            PlayerIns.transform.rotation = SpawnPoint[0].transform.rotation;
            UIManager.Instance.SetPanel("GamePanel");
            Invoke("FreezeBus", 0.5f);
        }

        LastPosition.transform.position = SpawnPoint[LevelNum].transform.position;
        LastPosition.transform.rotation = SpawnPoint[LevelNum].transform.rotation;
        RCCCamManager1.Instance.cameraChangeCount = 7;
        RCCCamManager1.Instance.ChangeCamera();

    }

    /// <summary>
    /// Clears mission state, in the play scene only. It stops and resets the timer, resets the
    /// truck and touch input, hides every group of waiting passengers and stops the bus.
    /// CGear.Number is set to 1 before SetGear flips it to 0, so the gear always ends at 0 with
    /// First shown.
    /// </summary>
    void resetLevelData()
    {//Reset Button Function when Working is Not Calm
        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {
            MissionActive = false;
            GTime.startCounter = false;
            GTime.startTime = false;
            GTime.failed = false;
            GTime.ResetTImer();
            UIManager.Instance.TimeCountDown.text = GTime.timerText;//--TimeFormat
            
            PlayerIns.GetComponent<Rigidbody>().isKinematic = true;
            PlayerIns.GetComponent<Rigidbody>().isKinematic = false;  
            PlayerIns.GetComponent<ManagerOnTruck>().ResetCall();
            resetInput();
            LevelPassanger();

            CGear.Number = 1;
            SetGear();
            PlayerIns.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Releases every touch control so no button stays pressed after a reset. The boost button is
    /// optional and is skipped when not assigned. A gear change in progress is cancelled, and
    /// reversing is cleared with it.
    /// </summary>
    public void resetInput()
    {//Reset Mobile input system
     //handbreak,brake,right,left,gas
        UIButtons.gasButton.GetComponent<RCCUIController>().pressing = false;
        UIButtons.brakeButton.GetComponent<RCCUIController>().pressing = false;
        UIButtons.handbrakeButton.GetComponent<RCCUIController>().pressing = false;
        UIButtons.rightButton.GetComponent<RCCUIController>().pressing = false;
        UIButtons.leftButton.GetComponent<RCCUIController>().pressing = false;
        if (UIButtons.boostButton)
        {
            UIButtons.boostButton.GetComponent<RCCUIController>().pressing = false;
        }
        if (VManager.VehicleRef[VManager.m_currentVehicleIdx].changingGear)
        {
            VManager.VehicleRef[VManager.m_currentVehicleIdx].reversing = false;
            VManager.VehicleRef[VManager.m_currentVehicleIdx].changingGear = false;
        }
    
    }

    /// <summary>
    /// Hides every group of waiting passengers, whatever the level.
    /// </summary>
    private void LevelPassanger()
    {
        foreach (GameObject GetObject in StopPassanger)
        {
            if (GetObject.activeInHierarchy == true)
            {
                GetObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Revives a failed mission. It restores half of MaxHP when health ran out, or otherwise half
    /// of MaxComfort when comfort ran out (a MaxHP of 100 gives 50). The bus returns to
    /// LastPosition with zero velocity and is released 0.5 s later.
    /// </summary>
    public void ContinueHealth()
    {//MissionMode -->In Game If Player Health down Continue Now Button
        TimeMode = false;
        Time.timeScale = 1;
        if (!MissionActive)
        {
            MissionActive = true;
        }
        if (PlayerIns.GetComponent<ManagerOnTruck>().healthPoint <= 0)
        {
            PlayerIns.GetComponent<ManagerOnTruck>().healthPoint = PlayerIns.GetComponent<ManagerOnTruck>().MaxHP / 2;
        }
        else if (PlayerIns.GetComponent<ManagerOnTruck>().ComfortBar <= 0)
        {
            PlayerIns.GetComponent<ManagerOnTruck>().ComfortBar = PlayerIns.GetComponent<ManagerOnTruck>().MaxComfort / 2;
        }
        UIManager.Instance.ComfortBar.value = PlayerIns.GetComponent<ManagerOnTruck>().ComfortBar;
        resetInput();

        PlayerIns.transform.position = LastPosition.transform.position;
        PlayerIns.transform.rotation = LastPosition.transform.rotation;
        PlayerIns.GetComponent<Rigidbody>().velocity = Vector3.zero;

        Invoke("FreezeBus", 0.5f);
        UIManager.Instance.SetPanel("GamePanel");
    }

    /// <summary>
    /// Extends a mission whose time ran out: ADDTime is added to GTime.minutes, the failed flag is
    /// cleared, the counter restarts and the game unpauses.
    /// </summary>
    public void ContinueTime()
    {
        UIManager.Instance.SetPanel("GamePanel");
        GTime.minutes += ADDTime;
        GTime.failed = false;
        GTime.startCounter = true;
        TimeMode = false;
        Time.timeScale = 1;

        if (!MissionActive)
        {
            MissionActive = true;
        }
    }

    /// <summary>
    /// Toggles between paused (timeScale 0) and running (timeScale 1); SetGameMode shows the
    /// matching panel.
    /// </summary>
    public void GamePause()
    {
        if (Time.timeScale == 0)
        {
            TimeMode = false;
            Time.timeScale = 1;
        }
        else
        {
            TimeMode = true;
            Time.timeScale = 0;
        }
        SetGameMode();
    }

    void SetGameMode()
    {
        if (TimeMode)
        {
            UIManager.Instance.SetPanel("Pause");
        }
        else
        {
            UIManager.Instance.SetPanel("GamePanel");
        }

    }
    #endregion

    #region Mission Drop Manager 

    /// <summary>
    /// Opens the given link with the platform's URL handler.
    /// </summary>
    public void MoreGames(string AppLink)
    {
        Application.OpenURL(AppLink);
    }

    /// <summary>
    /// Replaces the mission markers. Old ones are destroyed; then, outside free mode, a drop marker
    /// and a pick-up marker are created at the level's points in GMissionLevels[0].
    /// </summary>
    void DDropObject()
    {
        RemoveObject();
        if (PlayerPrefs.GetInt("FreeModeOn") == 0)
        {
            SpawnObject(DropPrefeb, GMissionLevels[0].MissionIndex[LevelNum].DropPoint.transform);
            SpawnObject(PickPrefeb, GMissionLevels[0].MissionIndex[LevelNum].PickUpPoint.transform);
        }
    }

    /// <summary>
    /// Places Obj at the current level's spawn point.
    /// </summary>
    void SpawnObject(GameObject Obj)
    {//Spawn
        SpawnObject(Obj, SpawnPoint[LevelNum].transform);
    }

    /// <summary>
    /// Each marker created here is tracked in UsedList so that RemoveObject can destroy it.
    /// </summary>
    public void SpawnObject(GameObject Obj, Transform TargetTransform)
    {
        UsedList.Add(Instantiate(Obj, TargetTransform.position, TargetTransform.rotation));
    }
    /// <summary>
    /// Destroys each tracked marker and empties the list; Destroy takes effect at the end of the
    /// frame.
    /// </summary>
    public void RemoveObject()
    {
        if (UsedList.Count > 0)
        {
            for (int i = 0; i < UsedList.Count; i++)
            {
                GameObject.Destroy(UsedList[i]);
            }
            UsedList.Clear();
        }

    }

    /// <summary>
    /// Starts the timed run. The timer gets this level's Timers value, the bus spawns its
    /// passengers, the door or pick panel opens depending on AutoDoor, and the waiting passengers
    /// at the stop are hidden.
    /// </summary>
    public void MissionStart()
    {//Mission Start
        MissionActive = true;
        GTime.ConvertSecondsToMinutes(GMissionLevels[LevelType].MissionIndex[LevelNum].Timers);
        GTime.startCounter = true;
        GTime.startTime = true;
        PlayerIns.GetComponent<ManagerOnTruck>().SpawnPassanger();
        if (PlayerIns.GetComponent<ManagerOnTruck>().AutoDoor)
        {//Afte mission Start If Passanger Auto Call and Board and Leave Passanged
            UIManager.Instance.SetPanel("DoorOpen");
        }
        else
        {
            UIManager.Instance.SetPanel("Pick");
        }

        HidePassanger(false);
    }

    /// <summary>
    /// Stops the clock, opens the door or pick panel, and saves completion through
    /// LevelSave(false), which opens the next level.
    /// </summary>
    public void MissionEnd()
    {//After Complate the Misings
        MissionActive = false;

        GTime.startCounter = false;
        GTime.startTime = false;
        if (PlayerIns.GetComponent<ManagerOnTruck>().AutoDoor)
        { //--Get Call Auto Passanger Point Reached
            UIManager.Instance.SetPanel("DoorOpen");
            PlayerIns.GetComponent<ManagerOnTruck>().DoorOn = true;
        }
        else
        {
            UIManager.Instance.SetPanel("Pick");
        }
        //Save Missing
        if (DebugOn) { Debug.Log("Mission End - Current Level = " + LevelNum); }
        LevelSave(false);
    }

    /// <summary>
    /// Adds TotalCash to the currency once more, so the reward is doubled, and saves it. The button
    /// is disabled first, so one completion can only be doubled once. LevelCompleteData turns it
    /// back on. With TotalCash 255, another 255 is added and the text shows "510 X 2".
    /// </summary>
    public void DoubleReward()
    {//Ads For 2X Reward
        UIManager.Instance.IAPButtonsObject[16].GetComponent<Button>().interactable = false;
        GameCurrency = GameCurrency + TotalCash;
        TotalCash = TotalCash * 2;
        UIManager.Instance.TotalCash.text = string.Format("{0} X 2", TotalCash);
        UpdateCurrency();
    }

    /// <summary>
    /// Shows the completion panel and pays out. The bonuses are computed first because TotalCash
    /// adds them to the level's CashPoints: 200 cash with a health bonus of 40 and a time bonus of
    /// 15 pays 255. The currency is saved and the double-reward button is enabled. Owners of
    /// "2xReward" or "FullUnlock" get DoubleReward at once, which disables that button again.
    /// </summary>
    public void LevelCompleteData()
    {//Mission Complete
        chart_Ads.Instance.ShowAds();
        UIManager.Instance.TimeCountDown.text = "00 : 00";//--TimeFormat
        UIManager.Instance.SetPanel("Complete");
        HealthBonusM();
        TimeBonusM();
        UIManager.Instance.GetLevelData(GMissionLevels[LevelType].MissionIndex[LevelNum].Distance,
            GTime.timerText, GMissionLevels[LevelType].MissionIndex[LevelNum].ExpPoints,
            GMissionLevels[LevelType].MissionIndex[LevelNum].CashPoints,
            TimeBonus,
            HealthBonus, GMissionLevels[LevelType].MissionIndex[LevelNum].Passenger);
        UIManager.Instance.TimeTaken.text = GTime.ReturnSecondsToMinutes();//--TimeFormat
        TotalCash = GMissionLevels[LevelType].MissionIndex[LevelNum].CashPoints + HealthBonus + TimeBonus;
        GameCurrency = GameCurrency + TotalCash;
        UIManager.Instance.TotalCash.text = TotalCash.ToString();
        UpdateCurrency();
        UIManager.Instance.IAPButtonsObject[16].GetComponent<Button>().interactable = true;
        if (PlayerPrefs.GetInt("2xReward") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
        {
            DoubleReward();
        }


    }

    /// <summary>
    /// Turns remaining health into a percent of MaxHP, capped and scaled by bus tier. A health
    /// ratio of 0.8 gives 80. Indices 0 to 2 keep 80 (capped at 100). Indices 3 and 4 cap at 200
    /// and then double it to 160. Index 5 caps at 300 and then triples it to 240.
    /// </summary>
    public void HealthBonusM()
    {
        HealthBonus = (PlayerIns.GetComponent<ManagerOnTruck>().healthPoint / (PlayerIns.GetComponent<ManagerOnTruck>().MaxHP)) * 100;
        if (DebugOn) { print("Vehicle num = " + VManager.m_currentVehicleIdx); }
        if (VManager.m_currentVehicleIdx <= 2)
        {
            if (HealthBonus < 100)
            {
                HealthBonus = HealthBonus;
            }
            else if (HealthBonus < 0)
            {
                HealthBonus = 0;
            }
            else
            {
                HealthBonus = 100;
            }
        }
        else if (VManager.m_currentVehicleIdx < 5 && VManager.m_currentVehicleIdx > 2)
        {
            if (HealthBonus < 200)
            {
                HealthBonus = HealthBonus;
            }
            else if (HealthBonus < 0)
            {
                HealthBonus = 0;
            }
            else
            {
                HealthBonus = 200;
            }
            HealthBonus *= 2;
        }
        else if (VManager.m_currentVehicleIdx == 5)
        {
            if (HealthBonus < 300)
            {
                HealthBonus = HealthBonus;
            }
            else if (HealthBonus < 0)
            {
                HealthBonus = 0;
            }
            else
            {
                HealthBonus = 300;
            }
            HealthBonus *= 3;
        }
    }
    float curTime;
    float percentTime1;
    float percentTime2;
    float percentTime3;
    /// <summary>
    /// Sorts the time taken into bands of this level's Timers value and pays by bus tier. With
    /// Timers 200 the bands end at 70, 140 and 200. A time of 100 falls in the middle band and pays
    /// 10 for indices 0 to 2, 20 for indices 3 and 4, and 35 for index 5. A time of 0, or one above
    /// Timers, pays nothing.
    /// </summary>
    public void TimeBonusM()
    {
        curTime = GMissionLevels[LevelType].MissionIndex[LevelNum].Timers;
        percentTime1 = (((curTime * 35) / 100));
        percentTime2 = (((curTime * 70) / 100));
        percentTime3 = (((curTime * 100) / 100));
        if (GTime._thetimetaken <= percentTime1 && GTime._thetimetaken > 0)
        {
            if (VManager.m_currentVehicleIdx >= 0 && VManager.m_currentVehicleIdx < 3)
            {
                TimeBonus = 25;
            }
            else if (VManager.m_currentVehicleIdx >= 3 && VManager.m_currentVehicleIdx < 5)
            {
                TimeBonus = 35;
            }
            else if (VManager.m_currentVehicleIdx == 5)
            {
                TimeBonus = 50;
            }
        }
        else if (GTime._thetimetaken <= percentTime2 && GTime._thetimetaken > percentTime1)
        {
            if (VManager.m_currentVehicleIdx >= 0 && VManager.m_currentVehicleIdx < 3)
            {
                TimeBonus = 10;
            }
            else if (VManager.m_currentVehicleIdx >= 3 && VManager.m_currentVehicleIdx < 5)
            {
                TimeBonus = 20;
            }
            else if (VManager.m_currentVehicleIdx == 5)
            {
                TimeBonus = 35;
            }
        }
        else if (GTime._thetimetaken <= percentTime3 && GTime._thetimetaken > percentTime2)
        {
            if (VManager.m_currentVehicleIdx >= 0 && VManager.m_currentVehicleIdx < 3)
            {
                TimeBonus = 5;
            }
            else if (VManager.m_currentVehicleIdx >= 3 && VManager.m_currentVehicleIdx < 5)
            {
                TimeBonus = 10;
            }
            else if (VManager.m_currentVehicleIdx == 5)
            {
                TimeBonus = 15;
            }
        }
        else
        {
            TimeBonus = 0;
        }
    }

    /// <summary>
    /// While the passenger view is shown the bus is made kinematic, so it stays still under the
    /// passenger camera; hiding the view hands the bus back to physics.
    /// </summary>
    public void PassangerCamera()
    {//Passanger Camera Setting
        if (PlayerIns.GetComponent<ManagerOnTruck>().PassangerView.activeInHierarchy)
        {
            RCCCamManager1.Instance.PassangerCamera(true);
            PlayerIns.GetComponent<Rigidbody>().isKinematic = true;
        }
        else
        {
            RCCCamManager1.Instance.PassangerCamera(false);
            PlayerIns.GetComponent<Rigidbody>().isKinematic = false;
        }

    }

    /// <summary>
    /// The door button toggles DoorOn. Opening boards passengers. Closing returns to the game panel
    /// during a mission, or drops passengers otherwise. Without AutoDoor, the passenger view closes
    /// and the camera switches back 1.5 s after the door closes.
    /// </summary>
    public void PassangerBoardOn()
    {//Passanger Boarding Method

        if (PlayerIns)
        {
            if (!(PlayerIns.GetComponent<ManagerOnTruck>().DoorOn))
            {
                PlayerIns.GetComponent<ManagerOnTruck>().DoorOn = true;
                PlayerIns.GetComponent<ManagerOnTruck>().BoardPassangerOn();
            }
            else
            {
                PlayerIns.GetComponent<ManagerOnTruck>().DoorOn = false;
                if (MissionActive)
                {
                    UIManager.Instance.SetPanel("GamePanel");
                    PassangerCamera();
                }
                else
                {
                    PlayerIns.GetComponent<ManagerOnTruck>().DropPassangerOn();
                }

                if (!(PlayerIns.GetComponent<ManagerOnTruck>().AutoDoor))
                {
                    Invoke("PickCamDeley", 1.5f);
                }
            }
        }
    }
    void PickCamDeley()
    {
        PlayerIns.GetComponent<ManagerOnTruck>().PassangerView.SetActive(false);
        PassangerCamera();
    }

    /// <summary>
    /// true shows and false hides the waiting passengers at StopPassanger[LevelNum].
    /// </summary>
    void HidePassanger(bool TurnOn)
    {//Stop Passanger Mission Start Passager
        if (TurnOn)
        {
            StopPassanger[LevelNum].SetActive(true);
        }
        else
        {
            StopPassanger[LevelNum].SetActive(false);
        }
    }

    /// <summary>
    /// Levels 1 to 20 turn passenger spawning off on the bus; level 0 and any level above 20 leave
    /// the flag as it is.
    /// </summary>
    void PassangerActive()
    {
        switch (LevelNum)
        {
            default:
                break;
            case 1:
                PassangerActive(false);
                break;
            case 2:
                PassangerActive(false);
                break;
            case 3:
                PassangerActive(false);
                break;
            case 4:
                PassangerActive(false);
                break;
            case 5:
                PassangerActive(false);
                break;
            case 6:
                PassangerActive(false);
                break;
            case 7:
                PassangerActive(false);
                break;
            case 8:
                PassangerActive(false);
                break;
            case 9:
                PassangerActive(false);
                break;
            case 10:
                PassangerActive(false);
                break;
            case 11:
                PassangerActive(false);
                break;
            case 12:
                PassangerActive(false);
                break;
            case 13:
                PassangerActive(false);
                break;
            case 14:
                PassangerActive(false);
                break;
            case 15:
                PassangerActive(false);
                break;
            case 16:
                PassangerActive(false);
                break;
            case 17:
                PassangerActive(false);
                break;
            case 18:
                PassangerActive(false);
                break;
            case 19:
                PassangerActive(false);
                break;
            case 20:
                PassangerActive(false);
                break;
        }
    }

    void PassangerActive(bool Active)
    {//Passanger on Active or not
        PlayerIns.GetComponent<ManagerOnTruck>().SpawnActive = Active;
    }

    /// <summary>
    /// Loads the saved currency, or saves the current value on first run, then refreshes every
    /// currency text.
    /// </summary>
    public void GetCurrency()
    {
        if (PlayerPrefs.HasKey("Currency"))
        {
            GameCurrency = PlayerPrefs.GetFloat("Currency");
        }
        else
        {
            PlayerPrefs.SetFloat("Currency", GameCurrency);
        }
        CurrencyTextUpdate();
    }

    public void UpdateCurrency()
    {
        PlayerPrefs.SetFloat("Currency", GameCurrency);
        CurrencyTextUpdate();
    }

    /// <summary>
    /// Adds num, which may be negative, then saves and refreshes.
    /// </summary>
    public void UpdateCurrency(float num)
    {
        GameCurrency += num;
        PlayerPrefs.SetFloat("Currency", GameCurrency);
        CurrencyTextUpdate();
    }

    /// <summary>
    /// Every text in CurrencyText shows the same value.
    /// </summary>
    void CurrencyTextUpdate()
    {
        foreach (Text GetText in UIManager.Instance.CurrencyText)
        {
            GetText.text = GameCurrency.ToString();
        }
    }

    public void FreeCash(float AddCash)
    {//Ads Share Reward
        GameCurrency = GameCurrency + AddCash;
        UpdateCurrency();
    }

    /// <summary>
    /// Flips CGear.Number between 0 and 1, showing First for 0 and Second for 1.
    /// </summary>
    public void SetGear()
    {
        if (CGear.Number == 0)
        {
            CGear.Number = 1;
            CGear.First.SetActive(false);
            CGear.Second.SetActive(true);
        }
        else
        {
            CGear.Number = 0;
            CGear.First.SetActive(true);
            CGear.Second.SetActive(false);
        }
    }

    public void PlayHorn()
    {
        // The horn only plays while sound is on.
        if (Sound)
        {
            PlayerIns.GetComponent<ManagerOnTruck>().PlayHorn();
        }
    }

    /// <summary>
    /// Saves the choice as "SoundPref". AudioListener.pause silences all audio only in Play(RCC);
    /// other scenes always unpause it.
    /// </summary>
    public void SoundTurn(bool sound)
    {//Sound on Off Method
        Sound = sound;
        if (Sound)
        {
            PlayerPrefs.SetInt("SoundPref", 1);
        }
        else
        {
            PlayerPrefs.SetInt("SoundPref", 0);
        }
        UIManager.Instance.SetSound();
        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {

            if (Sound)
            {
                AudioListener.pause = false;
            }
            else
            {
                AudioListener.pause = true;
            }
        }
        else
        {
            AudioListener.pause = false;
        }
    }

    public void MusicTurn(bool music)
    {//Music Handle
        Music = music;
        UIManager.Instance.SetMusic();
    }

    /// <summary>
    /// Resumes the mission from LastPosition: unpauses, clears input, stops the bus and keeps it
    /// kinematic until FreezeBus runs 0.5 s later.
    /// </summary>
    public void LastPointUpdate()
    {
        TimeMode = false;
        Time.timeScale = 1;
        resetInput();
        MissionActive = true;
        PlayerIns.transform.position = LastPosition.transform.position;
        PlayerIns.transform.rotation = LastPosition.transform.rotation;
        PlayerIns.GetComponent<Rigidbody>().velocity = Vector3.zero;
        PlayerIns.GetComponent<Rigidbody>().isKinematic = true;
        Invoke("FreezeBus", 0.5f);
        UIManager.Instance.SetPanel("GamePanel");
    }

    #endregion
    #region Level Save Data
    /// <summary>
    /// Refreshes every level lock, then always shows level 0 as open.
    /// </summary>
    public void LevelSave()
    {
        LevelSave(true);
        CheckLevel(true, 0);
    }
    /// <summary>
    /// true refreshes the lock of each level from 0 to MissionIndex.Length - 1. false records the
    /// level after LevelNum as open: LevelNum 3 stores 1 under "Level4" and opens lock 4.
    /// </summary>
    public void LevelSave(bool Check)
    {
        if (Check)
        {
            TempInt = 0;
            while (TempInt < GMissionLevels[LevelType].MissionIndex.Length)
            {
                LevelSave(TempInt);
                TempInt++;
            }
        }
        else
        {
            TempInt = LevelNum + 1;
            truck = "Level" + (TempInt);
            PlayerPrefs.SetInt(truck, 1);
            LevelSave(TempInt);
            if (DebugOn) { Debug.Log("Mission End - Current Level = " + TempInt); }
        }
    }

    /// <summary>
    /// Key "LevelN" controls LevelLock[N], and a missing key is created as 0, meaning locked.
    /// "UnlockAllLevel" or "FullUnlock" opens the level on screen without changing the saved key.
    /// </summary>
    void LevelSave(int num)
    {//Passing Data for Each Level
        truck = string.Empty;
        truck = "Level" + num;
        if (DebugOn) { Debug.Log("Check Level = " + truck); }
        if (!PlayerPrefs.HasKey(truck))
        {
            PlayerPrefs.SetInt(truck, 0);
            CheckLevel(false, num);
        }
        else if (PlayerPrefs.GetInt(truck) == 1)
        {
            CheckLevel(true, num);
        }
        else
        {
            CheckLevel(false, num);
        }
        if (PlayerPrefs.GetInt("UnlockAllLevel") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
        {
            CheckLevel(true, num);
        }
    }

    /// <summary>
    /// Shows or hides the lock of level num and tells UIManager. An index past the end of the lock
    /// list is caught and only logged, which covers saving after the last level.
    /// </summary>
    void CheckLevel(bool Active, int num)
    {
        try
        {
            if (Active)
            {
                UIManager.Instance.LevelLock[num].SetActive(false);

            }
            else
            {
                UIManager.Instance.LevelLock[num].SetActive(true);
            }
            UIManager.Instance.LevelunLock(num, Active);
        }
        catch (Exception er)
        {
            Debug.Log(er.Message);
        }

    }

    /// <summary>
    /// Saves the unlock-all flag and refreshes every lock at once.
    /// </summary>
    public void LevelAllUnlock()
    {//Level Unlock  IAP Button
        PlayerPrefs.SetInt("UnlockAllLevel", 1);
        LevelSave(true);
    }
    #endregion
    #region IAP Buy Check
    /// <summary>
    /// Matches the purchase buttons to the saved purchase flags: the button for a bought item is
    /// hidden or made non-interactive. The home-scene branch ends by refreshing the garage for the
    /// current bus.
    /// </summary>
    public void IAPBuyCheck()
    {
        if (SceneManager.GetActiveScene().name != "Play(RCC)")
        {
            //Remove Ads in home screen IAP Button
            if (PlayerPrefs.GetInt("RemoveAds") == 1)
            {
                UIManager.Instance.IAPButtonsObject[4].GetComponent<Button>().enabled = false;
                UIManager.Instance.IAPButtonsObject[5].GetComponent<Button>().interactable = false;
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[4].GetComponent<Button>().enabled = true;
                UIManager.Instance.IAPButtonsObject[5].GetComponent<Button>().interactable = true;
            }
            //Full Unlock in home screen IAP Button
            if (PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                UIManager.Instance.IAPButtonsObject[8].GetComponent<Button>().enabled = false;
                UIManager.Instance.IAPButtonsObject[9].GetComponent<Button>().interactable = false;
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[8].GetComponent<Button>().enabled = true;
                UIManager.Instance.IAPButtonsObject[9].GetComponent<Button>().interactable = true;
            }

            //2x Reward on home screen IAP Button
            if (PlayerPrefs.GetInt("2xReward") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                UIManager.Instance.IAPButtonsObject[6].GetComponent<Button>().enabled = false;
                UIManager.Instance.IAPButtonsObject[7].GetComponent<Button>().interactable = false;
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[6].GetComponent<Button>().enabled = true;
                UIManager.Instance.IAPButtonsObject[7].GetComponent<Button>().interactable = true;
            }
            if (PlayerPrefs.GetInt("UnlockSpacial") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                UIManager.Instance.IAPButtonsObject[0].SetActive(false);
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[0].SetActive(true);
            }
            if (PlayerPrefs.GetInt("UnlockAllBus") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                UIManager.Instance.IAPButtonsObject[3].SetActive(false);
                UIManager.Instance.IAPButtonsObject[3].GetComponent<Image>().enabled = false;
                UIManager.Instance.IAPButtonsObject[3].GetComponent<Button>().enabled = false;
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[3].SetActive(true);
                UIManager.Instance.IAPButtonsObject[3].GetComponent<Image>().enabled = true;
                UIManager.Instance.IAPButtonsObject[3].GetComponent<Button>().enabled = true;
            }
            if (PlayerPrefs.GetInt("UnlockAllLevel") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                UIManager.Instance.IAPButtonsObject[2].SetActive(false);
                UIManager.Instance.IAPButtonsObject[1].SetActive(false);
                // Open levels are refreshed so the level buttons work at once.
                LevelSave(true);
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[2].SetActive(true);
                UIManager.Instance.IAPButtonsObject[1].SetActive(true);
            }
            SelectBus(VManager.m_currentVehicleIdx);
        }

        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {
            if (PlayerPrefs.GetInt("UnlockAllLevel") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                UIManager.Instance.IAPButtonsObject[9].SetActive(false);
                LevelSave(true);
                UIManager.Instance.IAPButtonsObject[15].GetComponent<Button>().interactable = false;
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[9].SetActive(true);
                UIManager.Instance.IAPButtonsObject[15].GetComponent<Button>().interactable = true;
            }
            if (PlayerPrefs.GetInt("UnlockAllBus") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                UIManager.Instance.IAPButtonsObject[10].GetComponent<Button>().interactable = false;
                UIManager.Instance.IAPButtonsObject[11].GetComponent<Button>().interactable = false;
                UIManager.Instance.IAPButtonsObject[12].GetComponent<Button>().interactable = false;
                UIManager.Instance.IAPButtonsObject[13].GetComponent<Button>().interactable = false;
                UIManager.Instance.IAPButtonsObject[14].GetComponent<Button>().interactable = false;
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[10].GetComponent<Button>().interactable = true;
                UIManager.Instance.IAPButtonsObject[11].GetComponent<Button>().interactable = true;
                UIManager.Instance.IAPButtonsObject[12].GetComponent<Button>().interactable = true;
                UIManager.Instance.IAPButtonsObject[13].GetComponent<Button>().interactable = true;
                UIManager.Instance.IAPButtonsObject[14].GetComponent<Button>().interactable = true;
            }

        }
    }
    #endregion
    #region M3 Loading 
    /// <summary>
    /// scenenum picks the target: 0 for build scene 0, 1 for Play(RCC).
    /// </summary>
    private void LoadButton3(int num)
    {
        scenenum = num;
        StartCoroutine(LoadSceneM3());
    }

    /// <summary>
    /// Yields one frame first so the loading panel can draw. With allowSceneActivation false, Unity
    /// holds progress at 0.9 and isDone stays false, so the loop keeps showing progress until
    /// activation is allowed. That happens at once, with "99%" shown, or, with LoadWaitKey, when
    /// Space is pressed.
    /// </summary>
    IEnumerator LoadSceneM3()
    {
        yield return null;
        
        if (scenenum == 1)
        {
            asyncOperation = SceneManager.LoadSceneAsync("Play(RCC)");
        }
        else if (scenenum == 0)
        {
            asyncOperation = SceneManager.LoadSceneAsync(0);
        }
        asyncOperation.allowSceneActivation = false;
        if (DebugOn) { Debug.Log("Pro :" + asyncOperation.progress); }
        while (!asyncOperation.isDone)
        {
            if (LoadWaitKey)
            {
                UIManager.Instance.m_Text.text = "Loading progress: " + (asyncOperation.progress * 100).ToString("f0") + "%";
            }
            else
            {
                UIManager.Instance.m_Text.text = (asyncOperation.progress * 100).ToString("f0") + "%";
            }
            if (asyncOperation.progress >= 0.9f)
            {
                if (LoadWaitKey)
                {
                    UIManager.Instance.m_Text.text = "Press the space bar to continue";
                    if (Input.GetKeyDown(KeyCode.Space))
                    {
                        //当回车 总进度达到90%时按下空格 进行场景跳转
                        asyncOperation.allowSceneActivation = true;
                    }
                }
                else
                {
                    UIManager.Instance.m_Text.text = "99%";
                    asyncOperation.allowSceneActivation = true;
                }
            }
            yield return null;
        }

    }
    #endregion
}
