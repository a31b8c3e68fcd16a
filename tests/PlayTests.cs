// One short test for each thing the game does, played as the player does through the host.
using System.Text.RegularExpressions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game end to end through the GameTest host the way a player would. Each fact boots the
/// game with Start or StartLevel, then sends scripted input through Run, such as click, wait, key,
/// move and velocity. Each fact then checks the active objects, the open panels, texts, PlayerPrefs
/// keys, the log and the mission state. PlayerPrefs values set before Start act as the saved state
/// the game boots from. Buy completes a store payment for the product named; store clicks without
/// it are logged as declined. The coin balances checked here all fit a starting balance of 200, so
/// each expected figure is 200 plus or minus what the step under test adds or takes.
/// </summary>
public class PlayTests : GameTest
{
    [Fact]
    public void SplashShowsOnceARunAndClosesAfterTenSeconds()
    {
        // Clearing the static startup flag makes the splash count as not yet shown in this run.
        // With no ad viewer, no ready rewarded ad can close it early, so only the timer does.
        SpleshPrompt.startup = false;
        Commands.SetViewer("none"); //--As "--ad none" does at the start
        // The waits bracket the close: the splash is still up at 9.5 s and gone by 10.1 s.
        Start("wait 9.5");
        Assert.True(Active("SplashScreen"));
        Run("wait 0.6");
        Assert.False(Active("SplashScreen"));
        // Splashads records that the splash has been shown; the restart below returns to Home
        // without showing it again.
        Assert.Equal(1, PlayerPrefs.GetInt("Splashads"));
        Run("click MissionManager.Restart", "wait 0.5");
        Assert.Equal(Scenes.Home, Engine.ActiveScene);
        Assert.False(Active("SplashScreen"));
    }

    [Fact]
    public void GarageBrowsingShowsEachBus()
    {
        // PrevVehicle on the first bus stays at index 0. So the previous button is greyed out
        // while the next button still shows.
        Start("click MissionManager.ActivateBus", "click MissionManager.PrevVehicle");
        Assert.False(Find<Button>("PrevPageButton").interactable);
        Assert.True(Active("GarageNextButton"));
        Run("click MissionManager.NextVehicle");
        // SelectBus saves the zero-based index while bus object names count from 1, so index 1
        // shows Bus2.
        Assert.Equal(1, PlayerPrefs.GetInt("SelectBus"));
        Assert.True(Active("Bus2"));
        Assert.False(Active("Bus1"));
        // The store price is compared through float.ToString, so the expected text follows the
        // current culture's decimal separator.
        Assert.Equal("1000", Text("VehiclePrice"));
        Assert.Equal(0.99f.ToString(), Text("VehicleShop"));
        // The power bar is sized through its x scale, 0.45 for this bus.
        Assert.Equal(0.45f, Find("PowerBar").transform.localScale.x);
        Assert.True(Active("GarageBuyButton"));
        Assert.True(Active("GarageIAPButton2"));
        Assert.True(Find<Button>("PrevPageButton").interactable);
        // Six more steps go from index 1 to 6, the last bus, where the next button is greyed out.
        Run("click MissionManager.NextVehicle", "click MissionManager.NextVehicle", "click MissionManager.NextVehicle",
            "click MissionManager.NextVehicle", "click MissionManager.NextVehicle", "click MissionManager.NextVehicle");
        Assert.Equal(6, Mission.VManager.m_currentVehicleIdx);
        Assert.False(Find<Button>("NextPageButton").interactable);
    }

    [Fact]
    public void BuyingABusWithCoinsTakesThePrice()
    {
        // Three steps select index 3, Bus4. With 200 coins it can't be paid for, so the earn
        // prompt opens and nothing is spent or saved.
        Start("click MissionManager.NextVehicle", "click MissionManager.NextVehicle", "click MissionManager.NextVehicle", "click MissionManager.BuyByCash");
        Assert.True(Active("EarnPrompt"));
        Assert.Equal(200, Mission.GameCurrency);
        Assert.False(PlayerPrefs.HasKey("Bus4"));
        // After reward 0 is watched the buy succeeds and the balance ends at 200 again, so what
        // the reward paid matches what the purchase took.
        Run("click UnityAdsExample.buttonIndexShow 0", "click MissionManager.BuyByCash");
        Assert.Equal(200, Mission.GameCurrency);
        Assert.Equal(1, PlayerPrefs.GetInt("Bus4"));
        Assert.True(Active("GarageNextButton"));
    }

    [Fact]
    public void BuyingABusInTheStoreGrantsItOnlyWhenPaid()
    {
        // Five steps reach index 5, Bus6, whose store product is bus3_offbus. The host declines
        // the payment because Buy has not been called for it.
        Start("click MissionManager.NextVehicle", "click MissionManager.NextVehicle", "click MissionManager.NextVehicle",
            "click MissionManager.NextVehicle", "click MissionManager.NextVehicle", "click MissionManager.BuyByStore");
        Assert.Contains("payment for bus3_offbus declined", Log);
        Assert.True(Active("GarageBuyButton"));
        // SaveBuy has no button in the scene, so the host only logs the click; no bus is granted
        // and no coins move.
        Run("click MissionManager.SaveBuy");
        Assert.Contains("no button for MissionManager.SaveBuy", Log);
        Assert.False(PlayerPrefs.HasKey("Bus6"));
        Assert.Equal(200, Mission.GameCurrency);
        // Completing the payment saves Bus6, shows the garage next button and opens the success
        // prompt.
        Buy("bus3_offbus");
        Assert.True(Active("GarageNextButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("Bus6"));
        Assert.True(Active("IAPSuccessPrompt"));
    }

    [Fact]
    public void InAppPurchasesGrantAndGreyTheirButtons()
    {
        // The declined payment is logged under remove_ads, so BuyCoins7 sells that product; its
        // button IAPButton5 is still interactable at this point.
        Start("click Purchaser.BuyCoins7");
        Assert.Contains("payment for remove_ads declined", Log);
        Assert.True(Find<Button>("IAPButton5").interactable);
        // Once remove_ads is paid, IAPButton4 is disabled and IAPButton5 is greyed out, so the
        // next BuyCoins7 click is refused by the host.
        Buy("remove_ads");
        Assert.False(Find<Button>("IAPButton4").enabled);
        Run("click Purchaser.BuyCoins7");
        Assert.Contains("IAPButton5 is greyed out", Log);
        // unlock_game hides IAPButton0 and IAPButton3, greys IAPButton9 and lifts the level 3
        // lock.
        Buy("unlock_game");
        Assert.False(Active("IAPButton0"));
        Assert.False(Active("IAPButton3"));
        Assert.False(Find<Button>("IAPButton9").interactable);
        Assert.False(Active("LevelLock3"));
        // On this platform restoring only logs a failure, and the unlock-everything prompt stays
        // closed.
        Run("wait 0.02", "click Purchaser.RestorePurchases");
        Assert.False(Active("UnlockEverythingPrompt"));
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", Log);
    }

    [Fact]
    public void SelectingALevelLoadsItAfterTheFreeCoinPrompt()
    {
        // The Level1 key opens level index 1, which is what SelectLevel 1 picks.
        PlayerPrefs.SetInt("Level1", 1);
        Start("click MissionManager.SelectLevel 1");
        Assert.True(Active("FreeCoinPrompt"));
        // Accepting the free coin prompt pays 500, taking the balance from 200 to 700, and leaves
        // only the loading panel open.
        Run("click UIManager.FreeCoinPromptActive true", "wait 0.04");
        Assert.Equal(700, Mission.GameCurrency);
        Assert.Equal(new[] { "LoadingPanel" }, Panels);
        // Loading reads 30% at 0.04 s; by 0.24 s the play scene is active with level number 1.
        Assert.Equal("30%", Text("LoadingProgress"));
        Run("wait 0.2");
        Assert.Equal(Scenes.Play, Engine.ActiveScene);
        Assert.Equal(1, Mission.LevelNum);
    }

    [Fact]
    public void LevelLocksOpenLevelByLevelOrAllAtOnce()
    {
        // With no saved level keys only index 0 is open. LevelLock2 shows and its button is
        // greyed, so the click is refused and no free coin prompt opens.
        Start("click MissionManager.SelectLevel 1");
        Assert.False(Active("LevelLock1"));
        Assert.True(Active("LevelLock2"));
        Assert.Contains("LevelButton2 is greyed out", Log);
        Assert.False(Active("FreeCoinPrompt"));
        // LevelSave(false) saves Level1 as 1, which lifts LevelLock2 at once; LevelLock3 stays
        // until unlock_levels is bought.
        Mission.LevelSave(false);
        Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
        Assert.False(Active("LevelLock2"));
        Assert.True(Active("LevelLock3"));
        Buy("unlock_levels");
        Assert.False(Active("LevelLock3"));
        Assert.True(Find<Button>("LevelButton3").interactable);
    }

    [Fact]
    public void FreeModeLoadsEveryLevelAfterAnAd()
    {
        // Free mode plays a rewarded video first. After it the level text reads FREE MODE, and
        // within 3 s all three level objects are loaded with Bus1 at the first spawn point.
        Start("click MissionManager.FreeMode");
        Assert.Contains("Ad rewardedVideo: Finished", Log);
        Assert.Equal("FREE MODE", Text("LevelText"));
        Run("wait 3");
        Assert.Equal(Scenes.Play, Engine.ActiveScene);
        Assert.Equal(Find("SpawnPoint1").transform.position, Find("Bus1").transform.position);
        Assert.True(Active("Level1") && Active("Level2") && Active("Level3"));
        // The free mode button stays greyed once free mode is on.
        Assert.False(Find<Button>("FreeModeButton").interactable);
    }

    [Fact]
    public void ARewardedAdGivesItsRewardOnlyWhenWatched()
    {
        // Reward 1 pays 500, taking the balance from 200 to 700.
        Start("click UnityAdsExample.buttonIndexShow 1");
        Assert.Equal(700, Mission.GameCurrency);
        // After the viewer is set to skip, the same reward button pays nothing.
        Run("ad skipped", "click UnityAdsExample.buttonIndexShow 1");
        Assert.Equal(700, Mission.GameCurrency);
        // Reward 5 saves FreeModeOn and loads the play scene within 0.2 s.
        Run("click UnityAdsExample.buttonIndexShow 5", "wait 0.2");
        Assert.Equal(Scenes.Play, Engine.ActiveScene);
        Assert.Equal(1, PlayerPrefs.GetInt("FreeModeOn"));
    }

    [Fact]
    public void InterstitialsShowUntilAdsAreRemoved()
    {
        // Playing a skippable video and then switching to panel 11 puts both a finished video and
        // a shown interstitial into the log.
        Start("click UnityAdsExample.SkipableVideo", "click UIManager.SetPanel 11");
        Assert.Contains("Ad video: Finished", Log);
        Assert.Contains("Chartboost: interstitial shown", Log);
        Buy("remove_ads");
        // The log length marks a cut, so only lines written after remove_ads was bought are
        // checked.
        int before = Log.Length;
        Run("click UIManager.SetPanel 0", "click UnityAdsExample.SkipableVideo", "click UIManager.SetPanel 11");
        Assert.DoesNotContain("Ad video", Log.Substring(before));
        Assert.DoesNotContain("Chartboost", Log.Substring(before));
    }

    [Fact]
    public void TheSpecialOfferCountsDownAcrossRestartsUntilItEnds()
    {
        Start();
        // OFFER_DUR is a whole number of hours, from 12 to 72 in steps of 12. The timer starts
        // just under that; for 12 hours it reads 11:59:5x.
        int hours = PlayerPrefs.GetInt("OFFER_DUR");
        Assert.Contains(hours, new[] { 12, 24, 36, 48, 60, 72 });
        Assert.StartsWith((hours - 1).ToString("00") + ":59:5", Text("SpacialOfferTime"));
        // After a restart the saved offer is found and its duration is kept.
        Run("click MissionManager.Restart", "wait 0.5");
        Assert.Contains("Found an old offer!", Log);
        Assert.Equal(hours, Find<RealTimeCounts>("RealTimeCounts").offerDurationHours);
        // The first T ends the offer and sets OFFER_AVAIL to 0. A second T finds nothing to end,
        // yet the offer window can still be opened.
        Run("key T");
        Assert.Equal(0, PlayerPrefs.GetInt("OFFER_AVAIL"));
        Run("key T", "click RealTimeCounts.SpacialOfferPrompt true");
        Assert.Contains("NO OFFERS TO DESTROY!", Log);
        Assert.True(Active("SpecialOfferWindow"));
    }

    [Fact]
    public void SettingsSwitchAndAreSaved()
    {
        StartLevel(0);
        // Controls 1 turns off steering wheel control on the first bus, saves Controls as 1 and
        // shows Control1Off.
        Run("click UIManager.SetControls 1");
        Assert.False(Mission.VManager.VehicleRef[0].steeringWheelControl);
        Assert.Equal(1, PlayerPrefs.GetInt("Controls"));
        Assert.True(Active("Control1Off"));
        // Turning music and sound off mutes the background music, pauses the AudioListener and
        // saves both prefs as 0, so their sum is 0.
        Run("click MissionManager.MusicTurn false", "click MissionManager.SoundTurn false");
        Assert.True(Mission.BGSound.mute);
        Assert.True(Active("MusicOff"));
        Assert.True(Active("SoundOff"));
        Assert.True(AudioListener.pause);
        Assert.Equal(0, PlayerPrefs.GetInt("MusicPref") + PlayerPrefs.GetInt("SoundPref"));
    }

    [Fact]
    public void OnePanelAtATimeAndEscapeToTheExitPrompt()
    {
        // Panels lists only the open panels, so panel 2 leaves the mode panel alone, with its page
        // tween played forward.
        Start("click UIManager.SetPanel 2");
        Assert.Equal(new[] { "ModePanel" }, Panels);
        Assert.Equal("forward", Find<DOTweenAnimation>("ModePage").LastPlayed);
        // Escape on the home panel opens the exit prompt and stops time at scale 0; Escape1 closes
        // it and restores scale 1.
        Run("click UIManager.SetPanel 0", "key Escape");
        Assert.True(Active("ExitPrompt"));
        Assert.Equal(0, Time.timeScale);
        Run("click UIManager.SetPanel Escape1");
        Assert.False(Active("ExitPrompt"));
        Assert.Equal(1, Time.timeScale);
        // GameExit asks the engine to quit rather than loading another scene.
        Run("click MissionManager.GameExit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void EachFreeCoinLinkPaysOnce()
    {
        // The same link clicked twice is opened twice but pays 200 only once, taking the balance
        // from 200 to 400.
        Start("click UIManager.EarnFreeSubs 2", "click UIManager.EarnFreeSubs 2");
        Assert.Equal(2, Regex.Matches(Log, "OpenURL: https://example.com/earn2").Count);
        Assert.Equal(400, Mission.GameCurrency);
    }

    [Fact]
    public void ResetAndGaragePromptButtons()
    {
        // After Unload both Bus1 and Bus7 show at once.
        Start("click MissionManager.Unload");
        Assert.True(Active("Bus1") && Active("Bus7"));
        // ModeClick opens the unlock-all-levels prompt, and CrossButton closes it along with the
        // other two unlock prompts.
        Run("click MissionManager.ModeClick");
        Assert.True(Active("UnlockAllLevelPrompt"));
        Run("click MissionManager.CrossButton");
        Assert.False(Active("UnlockEverythingPrompt") || Active("UnlockAllLevelPrompt") || Active("UnlockAllBusPrompt"));
        // ResetSaveData removes the Currency key from PlayerPrefs.
        Run("click MissionManager.ResetSaveData");
        Assert.False(PlayerPrefs.HasKey("Currency"));
    }

    [Fact]
    public void ALevelStartsAtItsSpawnPoint()
    {
        // The Level2 key opens index 2, shown as LEVEL 03. Declining the free coin prompt still
        // loads the level: the loading panel is up at 0.3 s and the game panel by 1.3 s.
        PlayerPrefs.SetInt("Level2", 1);
        Start("click MissionManager.SelectLevel 2", "click UIManager.FreeCoinPromptActive false", "wait 0.3");
        Assert.Equal(new[] { "LoadingPanel" }, Panels);
        Run("wait 1");
        Assert.Equal(new[] { "GamePanel" }, Panels);
        Assert.Equal("LEVEL 03", Text("LevelText"));
        // The spawn point, pick marker and stop object all carry the level's number 3, and the
        // camera follows Bus1.
        Assert.Equal(Find("SpawnPoint3").transform.position, Find("Bus1").transform.position);
        Assert.Equal(Find("PickUpPoint3").transform.position, Find("PickMarker(Clone)").transform.position);
        Assert.Equal(Find("Bus1").transform, RCCCarCamera1.instance.playerCar);
        Assert.True(Active("StopPassanger3"));
    }

    [Fact]
    public void AMissionTakesPassengersToTheDropPoint()
    {
        StartLevel(0);
        // Moving 30 along z reaches the pick-up point, which opens the pick panel and starts the
        // mission.
        Run("move Bus1 0 0 30");
        Assert.Equal(new[] { "PickPanel" }, Panels);
        Assert.True(Mission.MissionActive);
        // Boarding takes up to 2 s, after which five passengers follow Follow3 and the drop panel
        // opens.
        Run("click MissionManager.PassangerBoardOn", "wait 2");
        Assert.Equal(new[] { "DropPanel" }, Panels);
        Assert.Equal(5, Find<TriggerNext>("Follow3").Passanger.Count);
        Assert.Equal(4, Find<SinglePlayer>("Passanger(Clone)").ClipNum);
        // At z 90 the bus is at the drop point: the mission ends and Level1 is saved as 1.
        Run("move Bus1 0 0 90");
        Assert.False(Mission.MissionActive);
        Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
        Run("click MissionManager.PassangerBoardOn", "wait 3");
        Assert.Equal(new[] { "CompletePanel" }, Panels);
        Assert.Equal(5, Find<TriggerNext>("FollowDrop3").Passanger.Count);
        // The total of 275 is added to the starting 200, giving 475.
        Assert.Equal("275", Text("TotalCash"));
        Assert.Equal(475, Mission.GameCurrency);
    }

    [Fact]
    public void TimeOutPausesUntilContinueAddsAMinute()
    {
        StartLevel(0);
        // Level 1 allows 60 s, so 61 s after pickup the time-out panel opens, time stops and the
        // mission pauses. Continue gives a fresh minute, which reads 00 : 59 half a second later.
        Run("move Bus1 0 0 30", "wait 61");
        Assert.Equal(new[] { "TimeOutPanel" }, Panels);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Mission.MissionActive);
        Run("click MissionManager.ContinueTime", "wait 0.5");
        Assert.Equal(new[] { "GamePanel" }, Panels);
        Assert.Equal("00 : 59", Text("TimeCountDown"));
        Assert.True(Mission.MissionActive);
    }

    [Fact]
    public void ACrashPausesUntilTheBusIsRevived()
    {
        StartLevel(0);
        // A hit at -120 on x takes health to 0 or below within 0.3 s. Continue restores 50 health,
        // puts the bus at LastPoint and restores time.
        Run("velocity Bus1 -120 0 0", "wait 0.3");
        Assert.Equal(new[] { "CrashedPanel" }, Panels);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Bus.healthPoint <= 0);
        Run("click MissionManager.ContinueHealth", "wait 1");
        Assert.Equal(50, Bus.healthPoint);
        Assert.Equal(Find("LastPoint").transform.position, Find("Bus1").transform.position);
        Assert.Equal(new[] { "GamePanel" }, Panels);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseRetryNextPreviousAndRestart()
    {
        StartLevel(0);
        // Escape in a level lays the pause panel over the game panel and stops time; GamePause
        // sets the scale back to 1.
        Run("key Escape");
        Assert.Equal(new[] { "GamePanel", "PausePanel" }, Panels);
        Assert.Equal(0, Time.timeScale);
        Run("click MissionManager.GamePause");
        Assert.Equal(1, Time.timeScale);
        // Next, Retry and Prev each finish within 1.2 s. Retry puts the moved bus back at the
        // current level's spawn point.
        Run("click MissionManager.NextLevel", "wait 1.2");
        Assert.Equal("LEVEL 02", Text("LevelText"));
        Assert.Equal(Find("SpawnPoint2").transform.position, Find("Bus1").transform.position);
        Run("move Bus1 0 0 0", "click MissionManager.Retry", "wait 1.2");
        Assert.Equal(Find("SpawnPoint2").transform.position, Find("Bus1").transform.position);
        Run("click MissionManager.PrevLevel", "wait 1.2");
        Assert.Equal("LEVEL 01", Text("LevelText"));
        // Prev on the first level stays at 0 and saves StartLevel as 0.
        Run("click MissionManager.PrevLevel");
        Assert.Equal(0, Mission.LevelNum);
        Assert.Equal(0, PlayerPrefs.GetInt("StartLevel"));
        Run("click MissionManager.Restart", "wait 0.5");
        Assert.Equal(Scenes.Home, Engine.ActiveScene);
        Run("click MissionManager.LoadGarage", "wait 0.5");
        Assert.Equal(Scenes.Play, Engine.ActiveScene);
    }

    [Fact]
    public void SpeedGearAndHorn()
    {
        StartLevel(0);
        Run("velocity Bus1 0 0 10", "wait 0.1");
        // 10 m/s reads " 36.0", so the speed text shows km/h with one decimal after a leading
        // space.
        Assert.Equal(" 36.0", Text("Speed"));
        Run("click MissionManager.SetGear");
        Assert.True(Active("GearOff"));
        Run("click MissionManager.PlayHorn");
        Assert.Contains("Audio: Bus1 plays", Log);
        // With sound off the horn no longer plays, so the log holds only the first play.
        Run("click MissionManager.SoundTurn false", "click MissionManager.PlayHorn");
        Assert.Single(Regex.Matches(Log, "Audio: Bus1 plays"));
    }

    [Fact]
    public void DoubleRewardAddsTheTotalOnceMore()
    {
        StartLevel(0);
        // The completed mission totals 275. The first DoubleReward adds it again, from 475 to 750,
        // shows 550 X 2 and greys IAPButton16, so the second click is refused.
        CompleteMission();
        Run("click MissionManager.DoubleReward", "click MissionManager.DoubleReward");
        Assert.Contains("IAPButton16 is greyed out", Log);
        Assert.Equal("550 X 2", Text("TotalCash"));
        Assert.Equal(750, Mission.GameCurrency);
        Assert.False(Find<Button>("IAPButton16").interactable);
    }

    [Fact]
    public void OneBusIsActiveWithItsControllerAndCamera()
    {
        // SelectBus 3 makes Bus4 the only active bus, with its controller enabled and the camera
        // targeting it.
        PlayerPrefs.SetInt("SelectBus", 3);
        StartLevel(0);
        Assert.True(Active("Bus4"));
        Assert.False(Active("Bus1"));
        Assert.True(Find<RCCCarControllerV2>("Bus4").enabled);
        Assert.Equal(Find("Bus4").transform, RCCCamManager1.Instance.target);
    }

    [Fact]
    public void TheGarageDoorOpensForTheBus()
    {
        StartLevel(0);
        // Reversing for 2.6 s reaches the door, whose tween plays forward; driving away for 1.5 s
        // plays it backwards.
        Run("velocity Bus1 0 0 -10", "wait 2.6");
        Assert.Equal("forward", Find<DOTweenAnimation>("DoorLeaf").LastPlayed);
        Run("velocity Bus1 0 0 10", "wait 1.5");
        Assert.Equal("backwards", Find<DOTweenAnimation>("DoorLeaf").LastPlayed);
    }

    [Fact]
    public void TheStaticCopyAndItsChildrenAreStatic()
    {
        StartLevel(0);
        // The building clone and its child Wall are made static while Window is not, and the
        // change is logged.
        Assert.True(Find("Building(Clone)").isStatic);
        Assert.True(Find("Wall").isStatic);
        Assert.False(Find("Window").isStatic);
        Assert.Contains("Static = True", Log);
    }

    [Fact]
    public void PassengerKeysPickThePathAndFollow()
    {
        StartLevel(0);
        // P points the picked-up passenger at Follow1 without following; O then turns following
        // on.
        Run("move Bus1 0 0 30", "key P");
        SObjController passanger = Find<SObjController>("Passanger(Clone)");
        Assert.Equal(Find("Follow1").transform, passanger.target);
        Assert.False(passanger.FollowOn);
        Run("key O");
        Assert.True(passanger.FollowOn);
    }

    [Fact]
    public void GizmosDrawTheClosestPointAndChainTheRoute()
    {
        StartLevel(0);
        // Clearing Next and drawing gizmos chains Follow1 back to Follow2, and logs the spheres
        // and the route line.
        Find<TriggerNext>("Follow1").Next = null;
        Run("gizmos");
        Assert.Equal(Find("Follow2"), Find<TriggerNext>("Follow1").Next);
        Assert.Contains("Gizmos.DrawSphere (410.0, 1.0, 3.0) r=1", Log);
        Assert.Contains("Gizmos.DrawWireSphere (402.0, 1.0, 2.0) r=1", Log);
        Assert.Contains("Gizmos.DrawLine (4.0, 0.0, 3.0) (1.0, 0.0, 3.0)", Log);
    }
}
