using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Menu_Rule_Tests : Game_Test
{
	static void Bands(Action<int> check, params string[] cases)
	{
		foreach (string c in cases)
		{
			string[] parts = c.Split(' ');
			Social.reported_progress.Clear();
			check(int.Parse(parts[0]));
			Assert.Equal(parts.Skip(1).Select(id => "ACHIEVEMENT_ID_" + id), Social.reported_progress);
		}
	}

	// Games played report their band from 5, 25, 50 and 100.
	[Fact]
	public void Games_Played_Bands()
	{
		Scene.Build(prefs_file);
		Game_Achivement ach = Find<Game_Achivement>("__MENU__");
		Bands(n => { PlayerPrefs.SetInt("games_played", n - 1); ach.Check_Achivements_A(); },
			"4", "5 RETIARIUS", "24 RETIARIUS", "25 LOCUSTAE", "49 LOCUSTAE", "50 SECUTOR", "99 SECUTOR", "100 SPICULUM");
		Assert.Equal(100, Saved("games_played"));
	}

	// Scores report every band reached from 100, 300, 500, 1000 and 1500, nothing below 100.
	[Fact]
	public void Score_Bands()
	{
		Scene.Build(prefs_file);
		Bands(Find<Game_Achivement>("__MENU__").Check_Achivements_B,
			"0", "99", "100 100", "299 100", "300 100 300", "499 100 300", "500 100 300 500", "999 100 300 500",
			"1000 100 300 500 1000", "1499 100 300 500 1000", "1500 100 300 500 1000 1500");
	}

	// Continues report their band from 10, 20, 30 and 50, nothing below 10.
	[Fact]
	public void Continue_Bands()
	{
		Scene.Build(prefs_file);
		Game_Achivement ach = Find<Game_Achivement>("__MENU__");
		Bands(n => { PlayerPrefs.SetInt("continue_used", n - 1); ach.Check_Achivements_C(); },
			"9", "10 MIRMILLO", "19 MIRMILLO", "20 THRAEX", "29 THRAEX", "30 GALLUS", "49 GALLUS", "50 HOPLOMACHUS");
		Assert.Equal(50, Saved("continue_used"));
	}

	// Only files of at least 1,000,000 bytes with extension exactly ".mp3" are listed, subfolders included, past a folder it may not read.
	[Fact]
	public void Music_Filter()
	{
		Scene.Build(prefs_file);
		string dir = Directory.CreateTempSubdirectory().FullName;
		Menu_Tests.Mp3(Path.Combine(dir, "big.mp3"), 1000000);
		Menu_Tests.Mp3(Path.Combine(dir, "small.mp3"), 999999);
		Menu_Tests.Mp3(Path.Combine(dir, "caps.MP3"), 1000000);
		Menu_Tests.Mp3(Path.Combine(dir, "sub", "deep.mp3"), 1000000);
		// Not listable here even as root, as Android's /storage/emulated is not for an app.
		Directory.CreateSymbolicLink(Path.Combine(dir, "locked"), "/proc/1/map_files");
		Music_Player player = Find<MENU>("__MENU__")._Music_Player;
		player.ProcessDirectory(dir);
		Assert.Equal(2, player.track_count);
		Assert.Equal(new[] { "big.mp3", "deep.mp3" }, UnityEngine.Object.FindObjectsOfType<Music_Track>().Select(t => t._name).OrderBy(n => n));
		Directory.Delete(dir, true);
	}
}
