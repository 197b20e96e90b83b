using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the scene that the start builds, its frames and its typed commands.
static class Play {
	/// <summary>
	/// Each test gets its own save file, so tests never share a game.
	/// </summary>
	public static string NewSave() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
	/// <summary>
	/// This counts coins still in play, not gold.
	/// </summary>
	public static int Coins => GameObject.FindGameObjectsWithTag("Coin").Length;

	/// <summary>
	/// Commands that reply with null leave no line.
	/// </summary>
	public static string Run(this Scene scene, params string[] commands) =>
		string.Join("\n", commands.Select(scene.Do).Where(reply => reply != null));
}
