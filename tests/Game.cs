using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Static state of the scripts and the engine lives for the whole test process: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the player as its own process with a fresh save folder, the way a player starts the game
/// and types commands; and gives in-process tests a clean engine with a fresh save folder.
/// </summary>
public static class Game
{
    public sealed class Session
    {
        public string Screen;
        public string Log;
        public string Data;
        /// <summary>The screen cut after each look: Looks[i] ends with the i-th look.</summary>
        public string[] Looks;

        public string[] Prefs { get { return Game.Prefs(Data); } }
        public string[] Store { get { return Game.Store(Data); } }
    }

    // What the player prints for a line it does not know; Play types one after each look.
    const string Help = "Commands: tap, back, click NAME, wait SECONDS, look, quit\n";

    public static string NewDataFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>
    /// Starts the player on the save folder (a new one when null), types the commands, and returns
    /// what it printed (the screen) and what it logged.
    /// </summary>
    public static Session Play(string data, params string[] commands)
    {
        data = data ?? NewDataFolder();
        ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            WorkingDirectory = data
        };
        start.Environment["GAME_DATA"] = data;
        using (Process player = Process.Start(start))
        {
            var screen = player.StandardOutput.ReadToEndAsync();
            var log = player.StandardError.ReadToEndAsync();
            player.StandardInput.Write(string.Join("\n", commands.Select(c => c == "look" ? c + "\n?" : c)) + "\n");
            player.StandardInput.Close();
            Assert.True(player.WaitForExit(180000), "the player did not end");
            string[] looks = screen.Result.Replace("\r\n", "\n").Split(Help);
            return new Session { Screen = string.Concat(looks), Log = log.Result, Data = data, Looks = looks };
        }
    }

    static readonly FieldInfo StartEvent = typeof(MenuManager).GetField("gameStartEvent", BindingFlags.NonPublic | BindingFlags.Static);

    /// <summary>
    /// A clean engine on the save folder (a new one when null), with the scripts' static state of
    /// an earlier test cleared, as at a new start of the game. Returns the save folder.
    /// </summary>
    public static string Fresh(string data = null)
    {
        Engine.Reset();
        data = data ?? NewDataFolder();
        Environment.SetEnvironmentVariable("GAME_DATA", data);
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static;
        typeof(PlayerPrefs).GetField("values", Hidden).SetValue(null, null);
        StartEvent.SetValue(null, null);
        typeof(Challenger).GetField("instance", Hidden).SetValue(null, null);
        typeof(MinimanMarket).GetField("instance", Hidden).SetValue(null, null);
        foreach (FieldInfo f in typeof(Soomla.Store.StoreEvents).GetFields())
            f.SetValue(null, null);
        Soomla.Store.Billing.SetPaid(false);
        RandomProvider.Instance = null;
        AdManager.Instance = null;
        AppodealAd.Instance = null;
        MenuManager.menuManager = null;
        PowerUpSelectPanel.Instance = null;
        RandomProvider.isFirstTime = true;
        RandomProvider.rebornCount = 0;
        RandomProvider.adForReborn = false;
        RandomProvider.adsCounter = 0;
        RandomProvider.showedAdLastTime = false;
        RandomProvider.sendAdData = false;
        RandomProvider.lastTimes = null;
        RandomProvider.lastXPos = 0f;
        RandomProvider.lastLandIndexNumber = 0;
        RandomProvider.caveLengthLeft = 0;
        GetCoin.isMagnetActive = false;
        Instantiator.coinChance = 35;
        return data;
    }

    /// <summary>Raises MenuManager.gameStartEvent, as MenuManager.StartGame and Reborn do.</summary>
    public static void StartGame()
    {
        ((MenuManager.GameStartEvent)StartEvent.GetValue(null))?.Invoke();
    }

    /// <summary>
    /// A new save folder holding these PlayerPrefs lines ("i KEY 5", "f KEY 2.5") and store lines
    /// ("balance ID 5", "equipped ID", "value KEY TEXT"), written as the stand-ins keep them.
    /// </summary>
    public static string Save(string[] prefs, params string[] store)
    {
        string data = NewDataFolder();
        File.WriteAllLines(Path.Combine(data, "PlayerPrefs.txt"), prefs.Select(l => l.Replace(' ', '\t')));
        File.WriteAllLines(Path.Combine(data, "store.txt"), store.Select(l => l.Replace(' ', '\t')));
        return data;
    }

    /// <summary>The saved PlayerPrefs, a "type key value" line each.</summary>
    public static string[] Prefs(string data)
    {
        return Lines(Path.Combine(data, "PlayerPrefs.txt"));
    }

    /// <summary>The store's saved state, a "balance id n", "equipped id" or "value key text" line each.</summary>
    public static string[] Store(string data)
    {
        return Lines(Path.Combine(data, "store.txt"));
    }

    static string[] Lines(string file)
    {
        return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Replace('\t', ' ')).ToArray() : new string[0];
    }

    /// <summary>
    /// Builds the player's game scene in this process on the save folder (a new one when null), as
    /// a new start of the game: the scripts' static state of an earlier start is cleared. Runs the
    /// first frame; returns the save folder.
    /// </summary>
    public static string Scene(string data = null)
    {
        data = Fresh(data);
        Scenes.Register();
        Application.LoadLevel(1);
        Engine.Frame();
        return data;
    }

    /// <summary>
    /// Types player commands into the scene of this process; returns what they printed.
    /// </summary>
    public static string Do(params string[] commands)
    {
        TextWriter screen = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            foreach (string command in commands)
                Program.Command(command);
        }
        finally
        {
            Console.SetOut(screen);
        }
        return printed.ToString();
    }
}
