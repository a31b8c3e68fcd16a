// The rules, branches and error paths that the game rests on.
using System;
using System.Linq;
using System.Threading;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Pins single rules of the game through the same GameTest host. These cover the bonus tables by
/// bus and time taken, and the level and bus keys in PlayerPrefs. They also cover what each store
/// product and rewarded ad grants, the offer timer, panel switching, health and comfort after a
/// knock, and bus selection. Each fact boots with Start or StartLevel, seeding PlayerPrefs before
/// it or setting a field directly after it, so that one branch runs and one value can be read back.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// bus is the zero-based index. Traced from the rows: indices 0 to 2 cap health at 100; indices
    /// 3 and 4 cap it at 200 and then double it, so 250 becomes 400; index 5 triples 150 to 450;
    /// index 6 keeps 150 uncapped.
    /// </summary>
    [Theory]
    [InlineData(0, 80, 80)] // buses 1 to 3 keep the health percentage
    [InlineData(2, 150, 100)] // up to 100
    [InlineData(3, 150, 300)] // buses 4 and 5 double it
    [InlineData(4, 250, 400)] // capped at 200 first
    [InlineData(5, 150, 450)] // bus 6 triples it
    [InlineData(6, 150, 150)] // bus 7 keeps the raw percentage
    public void HealthBonusByBusGroup(int bus, float health, float bonus)
    {
        // Setting the bus index and health directly lets HealthBonusM run without driving a level.
        Start();
        Mission.VManager.m_currentVehicleIdx = bus;
        Bus.healthPoint = health;
        Mission.HealthBonusM();
        Assert.Equal(bonus, Mission.HealthBonus);
    }

    /// <summary>
    /// Level 1's limit is 60 s, so the bands end at 21 s and 42 s. 10 s falls in the first band,
    /// paying 25, 35 or 50 by bus; 30 s pays 10, 50 s pays 5, and both 61 s and 0 s pay nothing.
    /// </summary>
    [Theory]
    [InlineData(0, 10, 25)] // within 35% of level 1's 60 s
    [InlineData(3, 10, 35)]
    [InlineData(5, 10, 50)]
    [InlineData(0, 30, 10)] // within 70%
    [InlineData(0, 50, 5)] // within the limit
    [InlineData(0, 61, 0)] // over it
    [InlineData(0, 0, 0)] // no time taken
    public void TimeBonusByShareOfTheTimeLimit(int bus, float taken, float bonus)
    {
        StartLevel(0);
        Mission.VManager.m_currentVehicleIdx = bus;
        Find<GameTimer>("GameTimer")._thetimetaken = taken;
        Mission.TimeBonusM();
        Assert.Equal(bonus, Mission.TimeBonus);
    }

    [Fact]
    public void TheTimerShowsMinutesAndSecondsAndCountsTheTimeTaken()
    {
        // Level index 2 allows two minutes, shown as 01 : 59 just after pickup. 1.5 s later it
        // reads 01 : 58 and the time taken lies between 1.5 and 1.6 s.
        PlayerPrefs.SetInt("Level2", 1);
        StartLevel(2);
        Run("move Bus1 2000 0 30", "wait 0.02");
        Assert.Equal("01 : 59", Text("TimeCountDown"));
        Run("wait 1.5");
        Assert.Equal("01 : 58", Text("TimeCountDown"));
        Assert.InRange(Find<GameTimer>("GameTimer")._thetimetaken, 1.5f, 1.6f);
    }

    [Fact]
    public void LevelKeysAreMadeLockedAndOpenOneByOne()
    {
        // Start creates the missing Level1 key. Each lock reads only its own key: Level2 lifts
        // LevelLock3 while LevelLock2 stays shut.
        PlayerPrefs.SetInt("Level2", 1);
        Start();
        Assert.True(PlayerPrefs.HasKey("Level1"));
        Assert.True(Active("LevelLock2"));
        Assert.False(Active("LevelLock3"));
    }

    /// <summary>
    /// SelectBus is the index and the owned key is Bus plus index + 1. BuyBus1 owns index 1 but
    /// BuyBus2 does not; UnlockSpacial owns indices 2 and 6, UnlockAllBus index 4, and FullUnlock
    /// index 5.
    /// </summary>
    [Theory]
    [InlineData("BuyBus1", 1, true)]
    [InlineData("BuyBus2", 1, false)]
    [InlineData("UnlockSpacial", 2, true)]
    [InlineData("UnlockSpacial", 6, true)]
    [InlineData("UnlockAllBus", 4, true)]
    [InlineData("FullUnlock", 5, true)]
    public void PurchaseFlagsOwnTheirBuses(string flag, int bus, bool owned)
    {
        PlayerPrefs.SetInt(flag, 1);
        PlayerPrefs.SetInt("SelectBus", bus);
        Start();
        Assert.Equal(owned, Active("GarageNextButton"));
        Assert.Equal(owned, PlayerPrefs.GetInt("Bus" + (bus + 1)) == 1);
    }

    [Fact]
    public void BuyingTheSavedBusBeforeBrowsingOwnsIt()
    {
        // With 600 coins and index 3 saved, buying before any browsing takes 500, saves Bus4 and
        // leaves Level2 at 0.
        PlayerPrefs.SetInt("SelectBus", 3);
        PlayerPrefs.SetFloat("Currency", 600);
        Start("click MissionManager.BuyByCash");
        Assert.Equal(100, Mission.GameCurrency);
        Assert.Equal(1, PlayerPrefs.GetInt("Bus4"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level2"));
        Assert.True(Active("GarageNextButton"));
    }

    [Theory]
    [InlineData("coinspack1", 10000)]
    [InlineData("coinspack2", 25000)]
    [InlineData("coinspack3", 40000)]
    [InlineData("coinspack4", 65000)]
    [InlineData("coinspack5", 80000)]
    [InlineData("coinspack6", 150000)]
    [InlineData("special_rewards", 5000)]
    [InlineData("no_such_product", 0)]
    public void CoinPacksAddTheirCoins(string product, float coins)
    {
        // The offer window is opened first so that special_rewards can be seen closing it. Each
        // pack adds to the starting 200, and an unknown product adds nothing.
        Start("click RealTimeCounts.SpacialOfferPrompt true");
        Buy(product);
        Assert.Equal(200 + coins, PlayerPrefs.GetFloat("Currency"));
        Assert.Equal(product == "special_rewards", !Active("SpecialOfferWindow"));
    }

    [Theory]
    [InlineData("rewards_2x", "2xReward")]
    [InlineData("unlock_vehicles", "UnlockAllBus")]
    [InlineData("unlock_levels", "UnlockAllLevel")]
    [InlineData("buy_schbus1", "BuyBus1")]
    [InlineData("buy_schbus2", "BuyBus2")]
    public void EachProductGrantsItsKey(string product, string key)
    {
        Start();
        Buy(product);
        Assert.Equal(1, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void RemoveAdsSkipsTheFreeCoinPromptAndTheFreeModeAd()
    {
        // With RemoveAds saved, the free coin prompt is skipped and free mode loads without any ad
        // line in the log.
        PlayerPrefs.SetInt("RemoveAds", 1);
        PlayerPrefs.SetInt("Level1", 1);
        Start("click MissionManager.SelectLevel 1");
        Assert.False(Active("FreeCoinPrompt"));
        Run("wait 0.2", "click MissionManager.Restart", "wait 0.2", "click MissionManager.FreeMode", "wait 0.2");
        Assert.Equal(Scenes.Play, Engine.ActiveScene);
        Assert.Equal(1, PlayerPrefs.GetInt("FreeModeOn"));
        Assert.DoesNotContain("Ad ", Log);
    }

    [Fact]
    public void TheDoubleRewardIsAutomaticOnceBought()
    {
        // With 2xReward saved, completing level 1 pays 275 twice, taking the balance from 200 to
        // 750 with no click.
        PlayerPrefs.SetInt("2xReward", 1);
        StartLevel(0);
        CompleteMission();
        Assert.Equal(750, Mission.GameCurrency);
    }

    [Theory]
    [InlineData("failed")]
    [InlineData("none")]
    public void AnUnwatchedAdGivesNoCoinsButFreeModeStillOpens(string viewer)
    {
        // Whether the ad fails or no viewer exists, reward 0 pays nothing, but reward 5 still
        // loads free mode.
        Start("ad " + viewer, "click UnityAdsExample.buttonIndexShow 0");
        Assert.Equal(200, Mission.GameCurrency);
        Run("click UnityAdsExample.buttonIndexShow 5", "wait 0.2");
        Assert.Equal(Scenes.Play, Engine.ActiveScene);
    }

    [Fact]
    public void RewardsTwoToFourReviveReturnAndDouble()
    {
        StartLevel(0);
        // Reward 2 revives the bus to 50 health after a crash. Reward 3 returns it to LastPoint
        // with the mission still on, and reward 4 doubles the reward and greys its button.
        Run("velocity Bus1 -120 0 0", "wait 0.3", "click UnityAdsExample.buttonIndexShow 2", "wait 0.6");
        Assert.Equal(50, Bus.healthPoint);
        Run("move Bus1 50 0 0", "click UnityAdsExample.buttonIndexShow 3", "wait 0.6");
        Assert.True(Mission.MissionActive);
        Assert.Equal(Find("LastPoint").transform.position, Find("Bus1").transform.position);
        Run("click UnityAdsExample.buttonIndexShow 4");
        Assert.False(Find<Button>("IAPButton16").interactable);
    }

    [Fact]
    public void AReadyRewardedAdClosesTheSplashAtOnce()
    {
        // With the default viewer a rewarded ad is ready, so the splash is already closed after
        // Start and still counted in Splashads.
        SpleshPrompt.startup = false;
        Start();
        Assert.False(Active("SplashScreen"));
        Assert.Equal(1, PlayerPrefs.GetInt("Splashads"));
    }

    [Fact]
    public void TheOfferCountsDownFromItsSavedStart()
    {
        // Twelve hours minus 1:15:20 is 10:44:40. Because the saved start drops its milliseconds,
        // slightly more time has passed, so the timer shows 10:44:39; starting early in a second
        // keeps it from reaching 10:44:38.
        while (DateTime.Now.Millisecond > 300)
        {
            Thread.Sleep(10); // the saved start keeps whole seconds only
        }
        PlayerPrefs.SetInt("OFFER_AVAIL", 1);
        PlayerPrefs.SetInt("OFFER_DUR", 12);
        PlayerPrefs.SetString("OFFER_START", DateTime.Now.Subtract(new TimeSpan(1, 15, 20)).ToString());
        Start();
        Assert.Equal("10:44:39", Text("SpacialOfferTime"));
    }

    [Fact]
    public void AnOfferPastItsHoursEndsAtStart()
    {
        // Twelve hours and one second after the start of a 12-hour offer, Start ends it:
        // OFFER_AVAIL becomes 0 and the timer text is blank.
        PlayerPrefs.SetInt("OFFER_AVAIL", 1);
        PlayerPrefs.SetInt("OFFER_DUR", 12);
        PlayerPrefs.SetString("OFFER_START", DateTime.Now.Subtract(new TimeSpan(12, 0, 1)).ToString());
        Start();
        Assert.Equal(0, PlayerPrefs.GetInt("OFFER_AVAIL"));
        Assert.Equal("", Text("SpacialOfferTime"));
    }

    [Fact]
    public void SettingAPanelClosesTheLastAndAnyVisitedOne()
    {
        // VisitPanel 9 lays the option panel over home and plays its tween forward, and visiting
        // it again closes it. SetPanel then closes both the last panel and the visited one,
        // leaving only level select.
        Start("click UIManager.VisitPanel 9");
        Assert.Equal(new[] { "HomePanel", "GameOptionPanel" }, Panels);
        Assert.Equal("forward", Find<DOTweenAnimation>("GameOption").LastPlayed);
        Run("click UIManager.VisitPanel 9");
        Assert.Equal(new[] { "HomePanel" }, Panels);
        Run("click UIManager.VisitPanel 8", "click UIManager.SetPanel 3");
        Assert.Equal(new[] { "LevelSelectPanel" }, Panels);
    }

    [Fact]
    public void LeavingHomeLevelSelectOrPauseShowsAnAd()
    {
        // Splitting on the interstitial line gives one more piece than there are lines, so 2 means
        // two interstitials across these four switches. Inside a level, leaving pause plays a
        // video instead.
        Start("click UIManager.SetPanel 11", "click UIManager.SetPanel 3", "click UIManager.SetPanel 2", "click UIManager.SetPanel 11");
        Assert.Equal(2, Log.Split("Chartboost: interstitial").Length - 1);
        StartLevel(0);
        Run("key Escape", "click UIManager.SetPanel 3");
        Assert.Contains("Ad video: Finished", Log);
    }

    [Fact]
    public void AHardKnockEmptiesComfortFirstAndReviveHalvesIt()
    {
        StartLevel(0);
        // A knock at -60 on x leaves 40 health and opens the comfort panel. Continue sets comfort
        // to 30 and leaves health at 40.
        Run("velocity Bus1 -60 0 0", "wait 0.4");
        Assert.Equal(new[] { "ComfortPanel" }, Panels);
        Assert.Equal(40, Bus.healthPoint);
        Run("click MissionManager.ContinueHealth");
        Assert.Equal(30, Bus.ComfortBar);
        Assert.Equal(40, Bus.healthPoint);
    }

    [Fact]
    public void RetryTakesTheMissionsPassengersAndRestoresTheBus()
    {
        StartLevel(0);
        // Retry after pickup with 10 health removes the passenger clones, restores health to 100,
        // ends the mission and shows the first stop again.
        Run("move Bus1 0 0 30");
        Bus.healthPoint = 10;
        Run("click MissionManager.Retry", "wait 1.2");
        Assert.DoesNotContain(Engine.Objects, go => go.name == "Passanger(Clone)");
        Assert.Equal(100, Bus.healthPoint);
        Assert.False(Mission.MissionActive);
        Assert.True(Active("StopPassanger1"));
    }

    [Fact]
    public void WithAutoDoorPassengersBoardAndTheDoorClosesByItself()
    {
        StartLevel(0);
        // With AutoDoor on, reaching the stop opens the door panel. After 2 s five passengers have
        // boarded, the door is shut and the bus body is no longer kinematic.
        Bus.AutoDoor = true;
        Run("move Bus1 0 0 30");
        Assert.Equal(new[] { "DoorOpenPanel" }, Panels);
        Run("wait 2");
        Assert.Equal(new[] { "GamePanel" }, Panels);
        Assert.False(Bus.DoorOn);
        Assert.False(Find<Rigidbody>("Bus1").isKinematic);
        Assert.Equal(5, Find<TriggerNext>("Follow3").Passanger.Count);
    }

    [Fact]
    public void SelectingAnotherBusHandsItTheCameraAndControllerAndIgnoresABadIndex()
    {
        // Selecting index 3 moves the camera and controller to Bus4. Indices 7 and -1 lie outside
        // the seven buses and change nothing, so Bus4 is still active after GameStart.
        StartLevel(0);
        Mission.VManager.SelectVehicle(3);
        Assert.Equal(Find("Bus4").transform, RCCCamManager1.Instance.target);
        Assert.True(Find<RCCCarControllerV2>("Bus4").enabled);
        Assert.False(Find<RCCCarControllerV2>("Bus1").enabled);
        Mission.VManager.SelectVehicle(7);
        Mission.VManager.SelectVehicle(-1);
        Mission.VManager.GameStart();
        Assert.True(Active("Bus4"));
    }

    [Fact]
    public void APassengerInAFollowTriggerWithNoWaypointRidesOnIt()
    {
        StartLevel(0);
        Run("move Bus1 0 0 30");
        Transform passanger = Find("Passanger(Clone)").transform;
        // A bare object named Follow with a collider, placed where the passenger stands, takes the
        // passenger as a child within 0.02 s.
        GameObject follow = new GameObject("Follow");
        follow.transform.position = passanger.position;
        follow.AddComponent<BoxCollider>();
        Run("wait 0.02");
        Assert.Equal(follow.transform, passanger.parent);
    }

    [Fact]
    public void FreeModeReArmsTheGarageDoor()
    {
        StartLevel(0);
        TriggerTag door = Find<TriggerTag>("GarageDoor");
        // With DoorActive off, reversing to the door plays no tween. After FreeMode, turning the
        // door object off and on sets DoorActive back to true.
        door.DoorActive = false;
        Run("velocity Bus1 0 0 -10", "wait 2.6");
        Assert.Equal("", Find<DOTweenAnimation>("DoorLeaf").LastPlayed);
        Run("click MissionManager.FreeMode");
        door.gameObject.SetActive(false);
        door.gameObject.SetActive(true);
        Assert.True(door.DoorActive);
    }
}
