// Builds the game's two scenes in code: the part that Unity's scene files and inspector do. Each
// object is one that a script's field or index reads, with the values the code implies.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rebuilds a whole scene from nothing: Register gives Engine a builder for each scene name, and
/// Build creates fresh objects and fills the managers' references with them. The two scenes share
/// most of the build; the home flag picks the splash, garage display and unlock prompts, or the
/// level world, markers, timer and props. Commands reads the static Wired and Prompts: Wired maps a
/// click key to its button, and Prompts lists the overlays for "show". Private serialized fields
/// are filled through reflection in Set, so the names given there must match the scripts' fields
/// exactly.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program loads this scene first; the other name is for the play scene.
    /// </summary>
    public const string Home = "HomeStart";
    public const string Play = "Play(RCC)";

    // The prompts that "show" lists while they are up.
    public static readonly List<GameObject> Prompts = new List<GameObject>();

    // The scene's buttons, by the handler they call, "<Type>.<Method> [arg]": only these answer a
    // tap, and a greyed or hidden one doesn't.
    public static readonly Dictionary<string, Button> Wired = new Dictionary<string, Button>();

    // The handlers a player taps, with the arguments their inspectors give (one button for each);
    // those whose button the code reads are wired where it is made.
    static readonly string[] Taps =
    {
        "MissionManager.NextLevel", "MissionManager.PrevLevel", "MissionManager.Retry", "MissionManager.Restart",
        "MissionManager.LoadGarage", "MissionManager.GameExit", "MissionManager.GamePause", "MissionManager.BuyByCash",
        "MissionManager.BuyByStore", "MissionManager.ContinueHealth", "MissionManager.ContinueTime",
        "MissionManager.LastPointUpdate", "MissionManager.PassangerBoardOn", "MissionManager.SetGear", "MissionManager.PlayHorn",
        "MissionManager.SoundTurn true false", "MissionManager.MusicTurn true false", "MissionManager.ResetSaveData",
        "MissionManager.CrossButton", "MissionManager.ModeClick", "MissionManager.ActivateBus", "MissionManager.Unload",
        "UIManager.SetPanel GamePanel Pause Complete Loading Crashed Labourkill Passkill Comfort Escape Escape1 Info GameOption Spacial Pick DoorOpen Drop DoorClose DropBoard Boarded",
        "UIManager.SetControls", "UIManager.SetControls 0 1", "UIManager.FreeCoinPromptActive true false",
        "UIManager.IAPSuccessState false", "UIManager.EarnPromptState false", "UIManager.EarnFreeState true false",
        "UIManager.NoAdPromptActive", "Purchaser.RestorePurchases", "UnityAdsExample.buttonIndexShow 0 1 2 3 4 5 6",
        "UnityAdsExample.SkipableVideo", "ShowInterstitialScript.ShowInterstitialButtonClicked",
        "ShowRewardedVideoScript.ShowRewardedVideoButtonClicked", "RealTimeCounts.SpacialOfferPrompt true false"
    };

    // Named by what the code shows on each index of UIManager.PanelList.
    static readonly string[] PanelNames =
    {
        "Home", "Menu", "Mode", "LevelSelect", "Loading", "Game", "Pause", "Complete", "Info", "GameOption", "Spacial", "Garage",
        "Crashed", "TimeOut", "Exit", "Pick", "Comfort", "DoorOpen", "Drop", "DoorClose", "DropBoard", "Passkill", "Labourkill"
    };

    public static void Register()
    {
        // Both names map to the same Build, differing only in the home flag.
        Engine.RegisterScene(Home, () => Build(true));
        Engine.RegisterScene(Play, () => Build(false));
    }

    static void Build(bool home)
    {
        // Both collections are static and outlive a scene, so clearing them keeps keys and prompts
        // from the previous scene out of the new one.
        Prompts.Clear();
        Wired.Clear();
        // The managers come first because every builder below fills their fields.
        MissionManager mission = Add<MissionManager>("MissionManager");
        UIManager ui = Add<UIManager>("UIManager");
        VehicleManager vehicles = Add<VehicleManager>("VehicleManager");
        mission.VManager = vehicles;
        mission.IAPPurchase = Add<Purchaser>("Purchaser");
        mission.RTCount = Add<RealTimeCounts>("RealTimeCounts");
        // The offer window starts hidden and, like every Prompt, appears in "show" while it is up.
        mission.RTCount.specialOfferWindow = Prompt("SpecialOfferWindow", false);
        Set(mission.RTCount, "debugOn", true);
        mission.UnityAds = Add<UnityAdsExample>("UnityAdsExample");
        Add<chart_Ads>("chart_Ads");
        Add<ShowInterstitialScript>("ShowInterstitialScript");
        Add<ShowRewardedVideoScript>("ShowRewardedVideoScript");
        BuildCamera(mission, vehicles);
        BuildBuses(mission, vehicles, home);
        BuildLevels(mission, home);
        // BuildUI and BuildPlay wire their own buttons before the loops below. WireTaps skips keys
        // that exist, so those buttons keep their keys.
        BuildUI(mission, ui, home);
        if (home)
        {
            // The splash and its two answers exist only in the home scene.
            Add<SpleshPrompt>("SpleshPrompt").splashScreen = Prompt("SplashScreen", false);
            WireTaps("SpleshPrompt.Nothanks", "SpleshPrompt.Yes_sure");
        }
        else
        {
            BuildPlay(mission);
        }
        // The 23 panel indices, 0 to 22, each get a SetPanel and a VisitPanel key. Index 13 is the
        // TimeOut panel, the one GameTimer.TimeOut passes.
        for (int i = 0; i < PanelNames.Length; i++)
        {
            WireTaps("UIManager.SetPanel " + i, "UIManager.VisitPanel " + i);
        }
        // Keys run from Purchaser.BuyCoins1 to BuyCoins15. On home, 7, 8 and 9 already point at
        // IAP buttons and are skipped.
        for (int i = 1; i <= 15; i++)
        {
            WireTaps("Purchaser.BuyCoins" + i);
        }
        // The fixed list goes last, so a key wired anywhere above keeps its button.
        WireTaps(Taps);
    }

    // A button for each "<Type>.<Method> [arg ...]" that has none yet, one for each argument.
    static void WireTaps(params string[] taps)
    {
        foreach (string tap in taps)
        {
            string[] words = tap.Split(' ');
            // A single word is its own key; otherwise each later word becomes a key with the
            // first, so "UIManager.SetControls 0 1" gives "UIManager.SetControls 0" and
            // "UIManager.SetControls 1".
            foreach (string click in words.Length == 1 ? words : words.Skip(1).Select(arg => words[0] + " " + arg))
            {
                if (!Wired.ContainsKey(click))
                {
                    // The button's object is named after the key itself, for example
                    // "MissionManager.Retry".
                    Wire(Add<Button>(click), click);
                }
            }
        }
    }

    static void BuildCamera(MissionManager mission, VehicleManager vehicles)
    {
        RCCCarCamera1 carCamera = Add<RCCCarCamera1>("MainCamera");
        carCamera.enabled = false; //--A level start turns it on
        RCCCamManager1 cameras = Add<RCCCamManager1>("CameraManager");
        cameras.carCamera = carCamera;
        vehicles.ManageCamera = cameras;
        mission.CameraObject = carCamera.gameObject;
        // SpawnView is a point 4 up and 10 back from the origin.
        mission.SpawView = Obj("SpawnView", new Vector3(0, 4, -10)).transform;
        Set(mission, "CameraUse", true);
    }

    static void BuildBuses(MissionManager mission, VehicleManager vehicles, bool home)
    {
        // One passenger object serves as the source that ManagerOnTruck.SpawnPassanger copies with
        // Instantiate. Its 0.5 x 2 x 0.5 box is a trigger.
        GameObject passanger = Obj("Passanger", Vector3.zero);
        passanger.AddComponent<SObjController>();
        passanger.AddComponent<SinglePlayer>();
        Box(passanger, new Vector3(0.5f, 2, 0.5f), true);
        Engine.MakeAsset(passanger);
        List<Transform> views = new List<Transform>();
        // Seven buses stand 20 apart on x at z = -500, away from the levels, whose points lie
        // between z = 0 and z = 90.
        for (int i = 0; i < 7; i++)
        {
            GameObject bus = Bus("Bus" + (i + 1), new Vector3(i * 20, 0, -500), passanger);
            vehicles.vehicles.Add(bus);
            vehicles.VehicleRef.Add(bus.GetComponent<RCCCarControllerV2>());
            // Each garage view sits at an offset of (5, 3, -10) from its bus, so Bus3 at (40, 0,
            // -500) gets a view at (45, 3, -510).
            views.Add(Obj("GarageView" + (i + 1), bus.transform.position + new Vector3(5, 3, -10)).transform);
        }
        // A separate list holds the same seven buses, so changing one list does not change the
        // other.
        mission.GarageVehicle = new List<GameObject>(vehicles.vehicles);
        mission.GarageView = views.ToArray();
        if (home)
        {
            Set(mission, "SceneObject", new List<GameObject>(vehicles.vehicles)); //--The garage shows one bus at a time
        }
        // Prices and store prices have seven entries, one per bus index; Bus1 costs 0.
        Set(mission, "VehiclePrise", new[] { 0, 1000, 2000, 500, 3000, 5000, 8000 });
        Set(mission, "VehicleShop", new[] { 0f, 0.99f, 1.99f, 2.99f, 3.99f, 4.99f, 5.99f });
    }

    // Passengers board on the right and leave on the left, so the two paths never cross.
    static GameObject Bus(string name, Vector3 at, GameObject passanger)
    {
        // Each bus starts inactive.
        GameObject bus = Obj(name, at, null, false);
        bus.tag = "mainTruck";
        // The box is solid, not a trigger, so impacts reach ManagerOnTruck.OnCollisionEnter and
        // touching a marker's trigger reaches OnTriggerEnter.
        Box(bus, new Vector3(3, 3, 10), false);
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<RCCCarControllerV2>();
        ManagerOnTruck truck = bus.AddComponent<ManagerOnTruck>();
        truck.PassangerPrefab = passanger;
        truck.Horn = bus.AddComponent<AudioSource>();
        truck.PassangerView = Obj("PassangerView", at + new Vector3(0, 2, 0), bus.transform, false);
        // Offsets are from the bus position. Boarding waypoints keep x at 0 or more, and drop
        // waypoints keep x at -2.5 or less.
        TriggerNext sit = Path("Follow", bus, new Vector3(4, 0, 3), new Vector3(1, 0, 3), new Vector3(0, 0, 1.5f));
        TriggerNext stop = Path("FollowDrop", bus, new Vector3(-2.5f, 0, -1), new Vector3(-6, 0, -1), new Vector3(-9, 0, -1));
        // Path returns the last waypoint, whose parent is the route's container; the container is
        // what the truck keeps, with waypoint 1 as child 0.
        truck.Follow = sit.transform.parent.gameObject;
        truck.FollowDrop = stop.transform.parent.gameObject;
        sit.Sit = true;
        stop.StopDrop = true;
        for (int k = 0; k < 5; k++)
        {
            // Five seats sit under the last boarding waypoint, 1 left of the bus, at z offsets
            // 0.4, -0.8, -2.0, -3.2 and -4.4.
            TriggerNext seat = Obj("Seat" + (k + 1), at + new Vector3(-1, 0, 0.4f - 1.2f * k), sit.transform).AddComponent<TriggerNext>();
            seat.ClipTrigg = 4;
            sit.SittingPosition.Add(seat.gameObject);
            // Drop spots sit 11 left of the bus, at z offsets from -4 to +2 in steps of 1.5.
            stop.SittingPosition.Add(Obj("DropSpot" + (k + 1), at + new Vector3(-11, 0, -4 + 1.5f * k), stop.transform));
        }
        return bus;
    }

    // A waypoint route on the bus; returns its last waypoint.
    static TriggerNext Path(string name, GameObject bus, params Vector3[] points)
    {
        // The container is a child of the bus, so the route moves with it.
        WaypointsContainer path = Obj(name, bus.transform.position, bus.transform).AddComponent<WaypointsContainer>();
        path.ForAnimation = true;
        TriggerNext last = null;
        foreach (Vector3 point in points)
        {
            // Waypoints are named by route and order, such as Follow1, Follow2 and Follow3, and
            // are placed at bus position plus offset.
            TriggerNext next = Obj(name + (path.waypoints.Count + 1), bus.transform.position + point, path.transform).AddComponent<TriggerNext>();
            next.GetComponent<Collider>().isTrigger = true;
            // last is null for the first waypoint, so Unity's bool conversion skips the link.
            if (last)
            {
                last.Next = next.gameObject; //--As the editor's gizmo pass chains them
            }
            path.waypoints.Add(next.transform);
            last = next;
        }
        return last;
    }

    // Home only reads the missions' count and the stops; the play scene has the level world.
    static void BuildLevels(MissionManager mission, bool home)
    {
        // Three missions of one level type.
        GameLevels levels = new GameLevels { MissionIndex = new Missions[3] };
        for (int i = 0; i < 3; i++)
        {
            // Levels stand 1000 apart on x.
            Vector3 at = new Vector3(i * 1000, 0, 0);
            // Both scenes need the stops, because ManagerOnTruck.SpawnPassanger reads
            // StopPassanger[LevelNum]. They start inactive.
            mission.StopPassanger.Add(Obj("StopPassanger" + (i + 1), at + new Vector3(8, 0, 30), null, false));
            // Rewards and time grow with the index. For i = 2: ExpPoints 150, CashPoints 450,
            // Timers 120. SpawnPassanger passes Passenger to int.Parse, so it must stay an integer
            // string; "5" gives five passengers.
            levels.MissionIndex[i] = new Missions { KeyIndex = i, ExpPoints = 50 * (i + 1), CashPoints = 150 * (i + 1), Timers = 60 + 30 * i, Passenger = "5", Distance = "60 m" };
            if (!home)
            {
                mission.Levels.Add(Obj("Level" + (i + 1), at, null, false));
                mission.SpawnPoint.Add(Obj("SpawnPoint" + (i + 1), at));
                // The pick point is 30 ahead of the level origin and the drop point 90 ahead.
                levels.MissionIndex[i].PickUpPoint = Obj("PickUpPoint" + (i + 1), at + new Vector3(0, 0, 30)).transform;
                levels.MissionIndex[i].DropPoint = Obj("DropPoint" + (i + 1), at + new Vector3(0, 0, 90)).transform;
            }
        }
        // GMissionLevels gets one entry, so only level type 0 can be indexed.
        mission.GMissionLevels.Add(levels);
        if (!home)
        {
            // The tags match the "Pick" and "Drop" checks in ManagerOnTruck.OnTriggerEnter, and
            // the 10 x 4 x 10 boxes are triggers.
            mission.PickPrefeb = Marker("PickMarker", "Pick");
            mission.DropPrefeb = Marker("DropMarker", "Drop");
        }
    }

    static GameObject Marker(string name, string tag)
    {
        GameObject marker = Obj(name, Vector3.zero);
        marker.tag = tag;
        Box(marker, new Vector3(10, 4, 10), true);
        Engine.MakeAsset(marker);
        return marker;
    }

    static void BuildUI(MissionManager mission, UIManager ui, bool home)
    {
        ui.ActiveScene = home ? UIManager.TriggerType.Walcome : UIManager.TriggerType.Play;
        // 5 is the index of "Game" in PanelNames.
        ui.GamePanel = 5;
        GameObject[] panel = new GameObject[PanelNames.Length];
        for (int i = 0; i < panel.Length; i++)
        {
            // Every panel starts inactive and is named with a "Panel" suffix, such as "GamePanel".
            panel[i] = Obj(PanelNames[i] + "Panel", Vector3.zero, null, false);
        }
        ui.PanelList = panel;
        // Each page's tween is a child of the panel whose index is passed.
        ui.HomePage = Tween("HomePage", panel[0]);
        ui.ModePage = Tween("ModePage", panel[2]);
        ui.LevelPage = Tween("LevelPage", panel[3]);
        ui.Loading = Tween("Loading", panel[4]);
        ui.PlayPage = Tween("PlayPage", panel[5]);
        ui.PauseOption = Tween("PauseOption", panel[6]);
        ui.CompletePage = Tween("CompletePage", panel[7]);
        ui.GameInfo = Tween("GameInfo", panel[8]);
        ui.GameOption = Tween("GameOption", panel[9]);
        ui.GaragePage = Tween("GaragePage", panel[11]);
        ui.CrashPage = Tween("CrashPage", panel[12]);
        ui.TimeOutPage = Tween("TimeOutPage", panel[13]);
        ui.PassangerPage1 = Tween("PassangerPage1", panel[15]);
        ui.PassangerPage2 = Tween("PassangerPage2", panel[17]);
        ui.PassangerPage3 = Tween("PassangerPage3", panel[18]);
        ui.PassangerPage4 = Tween("PassangerPage4", panel[19]);
        ui.PassangerPage5 = Tween("PassangerPage5", panel[20]);
        ui.StorePage = Tween("StorePage", panel[21]);
        ui.ExitPage = new[] { Prompt("ExitPrompt", false).AddComponent<DOTweenAnimation>() }; //--Shows over any panel

        ui.CurrencyText = new[] { Label("Currency") };
        ui.SpeedText = Label("Speed");
        ui.Distance = Label("Distance");
        ui.TimeTaken = Label("TimeTaken");
        ui.XPoint = Label("XPoint");
        ui.Cash = Label("Cash");
        ui.TimeCountDown = Label("TimeCountDown");
        ui.TimeBonusText = Label("TimeBonus");
        ui.healthBonusText = Label("HealthBonus");
        ui.PassangersText = Label("Passangers");
        ui.TotalCash = Label("TotalCash");
        ui.LevelText = Label("LevelText");
        ui.SpacialOfferText = Label("SpacialOfferTime");
        ui.VehiclePriceText = Label("VehiclePrice");
        ui.VehiclePriceText1 = Label("VehiclePriceBuyPage");
        ui.VehicleShopText = Label("VehicleShop");
        ui.VersionText = Label("Version");
        ui.m_Text = Label("LoadingProgress");

        ui.NextGPage = Wire(Add<Button>("NextPageButton"), "MissionManager.NextVehicle");
        ui.PrevGPage = Wire(Add<Button>("PrevPageButton"), "MissionManager.PrevVehicle");
        ui.GarageNext = Obj("GarageNextButton", Vector3.zero);
        ui.GarageBuy = Obj("GarageBuyButton", Vector3.zero);
        ui.IAPButton = new[] { Obj("GarageIAPButton1", Vector3.zero), Obj("GarageIAPButton2", Vector3.zero) };
        ui.IAPActiveNum = new[] { 0, 2, 2, 0, 0, 2, 1 }; //--2: the bus has a store product
        // There are 17 IAP buttons, indices 0 to 16. Only those wired below answer a tap; the rest
        // are reached only by their object names.
        ui.IAPButtonsObject = new GameObject[17];
        for (int i = 0; i < ui.IAPButtonsObject.Length; i++)
        {
            ui.IAPButtonsObject[i] = Add<Button>("IAPButton" + i).gameObject;
            ui.IAPButtonsObject[i].AddComponent<Image>();
        }
        // Index 16 is wired in both scenes; 5, 7 and 9 only on home.
        Wire(ui.IAPButtonsObject[16].GetComponent<Button>(), "MissionManager.DoubleReward");
        if (home)
        {
            Wire(ui.IAPButtonsObject[5].GetComponent<Button>(), "Purchaser.BuyCoins7"); //--Remove ads
            Wire(ui.IAPButtonsObject[7].GetComponent<Button>(), "Purchaser.BuyCoins9"); //--2x reward
            Wire(ui.IAPButtonsObject[9].GetComponent<Button>(), "Purchaser.BuyCoins8"); //--Full unlock
        }
        ui.LevelButton = new Button[3];
        ui.LevelLock = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Keys use a 0-based index ("MissionManager.SelectLevel 0" to 2), while object names
            // count from 1.
            ui.LevelButton[i] = Wire(Add<Button>("LevelButton" + (i + 1)), "MissionManager.SelectLevel " + i);
            // Each lock is a child of its level button.
            ui.LevelLock[i] = Obj("LevelLock" + (i + 1), Vector3.zero, ui.LevelButton[i].transform);
        }
        ui.PowerBar = Obj("PowerBar", Vector3.zero).transform;
        ui.SuspensionBar = Obj("SuspensionBar", Vector3.zero).transform;
        ui.GripBar = Obj("GripBar", Vector3.zero).transform;
        ui.TorqueBar = Obj("TorqueBar", Vector3.zero).transform;
        ui.ControlSelect = new ToggleOption[5];
        for (int i = 0; i < 5; i++)
        {
            ui.ControlSelect[i] = Toggle("Control" + (i + 1));
        }
        ui.Sound = Toggle("Sound");
        ui.Sound1 = Toggle("GameSound");
        ui.Music = Toggle("Music");
        ui.PassangerBoard = new[] { Obj("PassangerBoard", Vector3.zero) };
        ui.ComfortBar = Add<Slider>("ComfortBar");
        ui.LevelBack = Obj("LevelBack", Vector3.zero);
        ui.SpacialOffer = Prompt("SpacialOfferPrompt", false);
        ui.EarnPrompt = Prompt("EarnPrompt", false);
        ui.IAPSuccess = Prompt("IAPSuccessPrompt", false);
        ui.EarnFree = Prompt("EarnFreePrompt", false);
        // The keys pass 1, 2 and 3 as EarnFreeSubs' argument.
        ui.EarnFree1 = Wire(Add<Button>("EarnFreeButton1"), "UIManager.EarnFreeSubs 1");
        ui.EarnFree2 = Wire(Add<Button>("EarnFreeButton2"), "UIManager.EarnFreeSubs 2");
        ui.EarnFree3 = Wire(Add<Button>("EarnFreeButton3"), "UIManager.EarnFreeSubs 3");
        ui.Coin1 = 100;
        ui.Coin2 = 200;
        ui.Coin3 = 300;
        ui.url1 = "https://example.com/earn1";
        ui.url2 = "https://example.com/earn2";
        ui.url3 = "https://example.com/earn3";
        ui.NoAdPrompt = Prompt("NoAdPrompt", false);
        ui.NoAdAnimate = ui.NoAdPrompt.AddComponent<DOTweenAnimation>();
        ui.FreeCoinPrompt = Prompt("FreeCoinPrompt", false);
        ui.FreeCoinAnimate = ui.FreeCoinPrompt.AddComponent<DOTweenAnimation>();
        ui.HideAdImage = new[] { Add<Image>("AdIcon1"), Add<Image>("AdIcon2") };
        ui.AdTextImage = Obj("AdText", Vector3.zero);

        // The unlock prompts start up on home and hidden in play.
        mission.UnlockEverythingPromp = Prompt("UnlockEverythingPrompt", home);
        mission.UnlockAllLevelPromp = Prompt("UnlockAllLevelPrompt", home);
        mission.UnlockAllBusPromp = Prompt("UnlockAllBusPrompt", home);
        // The free-mode button is both wired and listed among the objects that FreeModeHideObject
        // holds.
        mission.FreeModeHideObject.Add(Wire(Add<Button>("FreeModeButton"), "MissionManager.FreeMode").gameObject);
        mission.FreeModeHideObject.Add(Obj("FreeModeBadge", Vector3.zero));
        mission.CGear = Toggle("Gear");
        mission.BGSound = Add<AudioSource>("BackgroundMusic");
        RCCMobileButtons buttons = Add<RCCMobileButtons>("MobileButtons");
        buttons.gasButton = Add<RCCUIController>("GasButton").gameObject;
        buttons.brakeButton = Add<RCCUIController>("BrakeButton").gameObject;
        buttons.handbrakeButton = Add<RCCUIController>("HandbrakeButton").gameObject;
        buttons.rightButton = Add<RCCUIController>("RightButton").gameObject;
        buttons.leftButton = Add<RCCUIController>("LeftButton").gameObject;
        buttons.boostButton = Add<RCCUIController>("BoostButton").gameObject;
        mission.RccMobileButtonInput = buttons;
        Set(mission, "UIButtons", buttons);
        Set(mission, "StartPlayScene", home); //--Home loads the play scene; the play scene switches levels in place
    }

    static void BuildPlay(MissionManager mission)
    {
        // The timer exists only in the play scene.
        Set(mission, "GTime", Add<GameTimer>("GameTimer"));
        mission.LastPosition = Obj("LastPoint", Vector3.zero);
        // Level 1: a garage door behind the spawn point, an obstacle to its left.
        GameObject door = Obj("GarageDoor", new Vector3(0, 0, -30));
        Box(door, new Vector3(6, 4, 6), true);
        // The door's trigger targets a tween on the leaf, a child of the door.
        door.AddComponent<TriggerTag>().Target = Obj("DoorLeaf", new Vector3(0, 2, -30), door.transform).AddComponent<DOTweenAnimation>();
        Box(Obj("Obstacle", new Vector3(-20, 0, 0)), new Vector3(2, 3, 8), false);
        // The prefab that StaticObject copies: a building with a wall that holds a window.
        GameObject building = Obj("Building", new Vector3(300, 0, 0));
        Obj("Window", new Vector3(300, 2, 0), Obj("Wall", new Vector3(300, 0, 0), building.transform).transform);
        Engine.MakeAsset(building);
        // The building object, with Wall and Window under it, is the copy source that
        // StaticObject.StaticPref holds.
        Add<StaticObject>("StaticObject").StaticPref = building;
        ShowClosestPoint closest = Add<ShowClosestPoint>("ClosestPointBox");
        closest.transform.position = new Vector3(400, 0, 0);
        // A 4-unit trigger box at x = 400, with a target point 10 further along x.
        Box(closest.gameObject, new Vector3(4, 4, 4), true);
        closest.location = Obj("ClosestPointTarget", new Vector3(410, 1, 3)).transform;
    }

    static GameObject Obj(string name, Vector3 position, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Position is set before the parent. Unity's parent setter keeps the world position, so
        // every position passed here is a world position.
        go.transform.position = position;
        go.transform.parent = parent;
        // Activation comes last, so an object can be built and then hidden.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name) where T : Component
    {
        // The component sits on a new active object at the origin.
        return Obj(name, Vector3.zero).AddComponent<T>();
    }

    static Button Wire(Button button, string click)
    {
        // The indexer overwrites, so a later Wire with the same key takes the key over.
        Wired[click] = button;
        return button;
    }

    static GameObject Prompt(string name, bool active)
    {
        GameObject prompt = Obj(name, Vector3.zero, null, active);
        // Listed so "show" can print the prompt while it is active.
        Prompts.Add(prompt);
        return prompt;
    }

    static Text Label(string name)
    {
        return Add<Text>(name);
    }

    static DOTweenAnimation[] Tween(string name, GameObject panel)
    {
        // One tween on a new child of the panel, in the one-element array the UI fields hold.
        return new[] { Obj(name, Vector3.zero, panel.transform).AddComponent<DOTweenAnimation>() };
    }

    static ToggleOption Toggle(string name)
    {
        // The On and Off objects are both active when created.
        return new ToggleOption { First = Obj(name + "On", Vector3.zero), Second = Obj(name + "Off", Vector3.zero) };
    }

    static void Box(GameObject go, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
    }

    // An inspector value of a private serialized field.
    static void Set(object target, string field, object value)
    {
        // GetField returns null if no private instance field has that exact name, and SetValue
        // then throws; the value's type must match the field's.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
