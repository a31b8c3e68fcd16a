// Starts the game as the host does (its scene builders, HomeStart first) with PlayerPrefs in
// memory, and plays it with the host's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly StringWriter m_Log = new StringWriter();
    readonly TextWriter m_Console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(m_Log);
        Engine.Reset();
        Scenes.Register();
    }

    // Loads HomeStart with the saves the test has set and runs its first frame, then plays the commands.
    protected void Start(params string[] commands)
    {
        Engine.LoadScene(Scenes.Home);
        Engine.Frame();
        Run(commands);
    }

    // A level of the play scene, saying no to the free-coin ad.
    protected void StartLevel(int level)
    {
        Start("click MissionManager.SelectLevel " + level, "click UIManager.FreeCoinPromptActive false", "wait 1.5");
    }

    // Level 1: on to the pick marker, passengers on, to the drop marker, passengers off.
    protected void CompleteMission()
    {
        Run("move Bus1 0 0 30", "click MissionManager.PassangerBoardOn", "wait 2", "move Bus1 0 0 90", "click MissionManager.PassangerBoardOn", "wait 3");
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Run(command);
        }
    }

    // A paid purchase: only a test's own call grants one, the stand-in store never pays.
    protected static void Buy(string product)
    {
        Mission.IAPPurchase.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(product, product, ProductType.Consumable), true)));
    }

    protected string Log
    {
        get { return m_Log.ToString(); }
    }

    protected static MissionManager Mission
    {
        get { return MissionManager.instance; }
    }

    protected static ManagerOnTruck Bus
    {
        get { return Mission.PlayerIns.GetComponent<ManagerOnTruck>(); }
    }

    protected static string[] Panels
    {
        get { return UIManager.Instance.PanelList.Where(p => p.activeInHierarchy).Select(p => p.name).ToArray(); }
    }

    protected static GameObject Find(string name)
    {
        return Engine.Objects.OrderBy(go => !go.activeInHierarchy).First(go => go.name == name);
    }

    protected static T Find<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    protected static bool Active(string name)
    {
        return Find(name).activeInHierarchy;
    }

    protected static string Text(string name)
    {
        return Find<Text>(name).text;
    }

    // No script threw along the way.
    public void Dispose()
    {
        Console.SetOut(m_Console);
        Assert.DoesNotMatch(@"\w+Exception: ", Log);
    }
}
