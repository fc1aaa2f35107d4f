using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the scene that host/ builds, with its own PlayerPrefs file, and reads what
// the stand-in services print and the errors the engine stand-in logs.
public abstract class Game_Test : IDisposable
{
	protected string prefs_file = Path.GetTempFileName();
	protected StringWriter output = new StringWriter(), errors = new StringWriter();
	TextWriter console_out = Console.Out, console_error = Console.Error;

	protected Game_Test() { Console.SetOut(output); Console.SetError(errors); }

	public void Dispose()
	{
		Console.SetOut(console_out);
		Console.SetError(console_error);
		File.Delete(prefs_file);
	}

	// Launches with these saved prefs ("key=value") and waits past the splash.
	protected void Launch(params string[] saved)
	{
		File.WriteAllLines(prefs_file, saved);
		Scene.Build(prefs_file);
		Program.Wait(6);
	}

	// Launches with the tutorial done, taps play and waits until the game runs.
	protected void Start_Playing(params string[] saved)
	{
		Launch(new[] { "high_score=0", "tutor_1=1" }.Concat(saved).ToArray());
		Program.Tap("play");
		Program.Wait(2.5f);
	}

	// Plays well for that many seconds: each draggable piece on screen, and not under another, is
	// dragged into the column of the collector of its colour.
	protected static void Keep_Alive(float seconds)
	{
		Game_Manager gm = Find<Game_Manager>("Main Camera");
		for (float t = 0; t < seconds; t += 0.25f)
		{
			foreach (GameObject piece in Pieces())
			{
				Element el = piece.GetComponent<Element>();
				Matcher m = gm._matchers.FirstOrDefault(k => k._type == el._color);
				Vector3 at = piece.transform.position;
				float x = m == null ? at.x : gm.columns[m.column_index].position.x;
				bool on_top = Mathf.Abs(at.y) < 6.4f && Physics2D.OverlapPoint(at, 1 << 8) == el.collider2D;
				if (el.can_drag && x != at.x && on_top) Program.Drag(at.x, at.y, x, at.y);
			}
			Program.Wait(0.25f);
		}
	}

	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	protected static GameObject[] Pieces() { return GameObject.FindGameObjectsWithTag("Player"); }
	protected static int Saved(string key) { return PlayerPrefs.GetInt(key); }
}
