using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game runs in one world per process (the OG modules are process-wide), so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a new player's game started the way the host starts it, and commands typed
/// the way a player types them into the host.
/// </summary>
public abstract class GameTest
{
	static GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
	}

	/// <summary>A new player: no save game, no prefs; splash, then Home.</summary>
	protected static void NewGame(params int[] stages)
	{
		// Plugins start once a process, so the new player's GameDb gets the first launch's InitGameDb here.
		if (OGRoot.isInitPlugins) { OG.Datastore.__DeleteAllModelsFromDisk(); OG.EngineDmz.InitGameDb(); }
		PlayerPrefs.DeleteAll();
		StandIn.DeviceLog.Clear();
		Host.Start(stages.Length > 0 ? stages : null);
	}

	/// <summary>Runs host commands in turn and returns the last screen.</summary>
	protected static string Do(params string[] lines)
	{
		string screen = "";
		foreach (string line in lines) screen = Host.Command(line);
		return screen;
	}

	protected static GameDb Db => Data.GameDb;
}
