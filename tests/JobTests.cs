using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test is a new player at the start, driving the game with the start's typed commands.
/// </summary>
public class JobTests {

	readonly StringWriter output = new StringWriter ();

	public JobTests () {
		File.Delete ("PlayerPrefs.txt");
		Engine.held.Clear ();
		Engine.quit = false;
		Time.timeScale = 1;
		Console.SetOut (output);
		Program.Setup ();
	}

	static void Run (params string[] lines) {
		foreach (var line in lines) Program.Run (line);
	}

	[Fact]
	public void SplashOpensTheMainMenuAfterTwoSeconds () {
		Run ("wait 1.9");
		Assert.Equal (0, Engine.active);
		Run ("wait 0.1");
		Assert.Equal (1, Engine.active);
	}
}
