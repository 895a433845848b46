// Drives the game through the host class, as the start does, on a fresh data folder per test.
using System;
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class HostTest : IDisposable
{
	protected readonly string Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	protected readonly StringWriter Out = new StringWriter();
	protected Game Game;
	readonly TextWriter console = Console.Out;

	protected HostTest() { Console.SetOut(Out); }

	// Starts the app; `before` runs first, on the data folder, as prefs.txt edited by hand.
	protected void Launch(Action before = null, float wait = 10)
	{
		Game = new Game(Dir);
		Game.Start();
		if (before != null) before();
		Game.Wait(wait);
	}

	protected void Relaunch(Action before = null) { Game.Quit(); Launch(before); }

	protected T Get<T>(string path) where T : Component
	{
		var go = Game.Find(path);
		Assert.NotNull(go);
		return go.GetComponent<T>();
	}

	protected string Text(string path) { return Get<Text>(path).text; }

	protected float Alpha(string path) { return Get<CanvasGroup>(path).alpha; }

	public void Dispose()
	{
		if (Game != null) Game.Quit();
		Console.SetOut(console);
		try { Directory.Delete(Dir, true); } catch (IOException) { }
	}
}
