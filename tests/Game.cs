using System;
using System.Diagnostics;
using System.IO;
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
    }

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
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\"")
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
            player.StandardInput.Write(string.Join("\n", commands) + "\n");
            player.StandardInput.Close();
            Assert.True(player.WaitForExit(180000), "the player did not end");
            return new Session { Screen = screen.Result, Log = log.Result, Data = data };
        }
    }

    /// <summary>
    /// A clean engine and a fresh save folder for a test that lays out its own objects.
    /// </summary>
    public static string Fresh()
    {
        Engine.Reset();
        string data = NewDataFolder();
        Environment.SetEnvironmentVariable("GAME_DATA", data);
        return data;
    }
}
