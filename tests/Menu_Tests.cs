using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Menu_Tests : Game_Test
{
	internal static void Mp3(string path, int size)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		byte[] bytes = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "tone.mp3"));
		Array.Resize(ref bytes, size);
		File.WriteAllBytes(path, bytes);
	}

	internal static void Lose()
	{
		for (int i = 0; i < 80 && !Find<MENU>("__MENU__")._active; i++) Program.Wait(0.1f);
	}

	// Points the music list at a new folder holding one listed mp3.
	static string Music_Folder()
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		Mp3(Path.Combine(dir, "tone.mp3"), 1000000);
		Find<MENU>("__MENU__")._Music_Player.folder_path = dir;
		return dir;
	}

	// Launches and opens the music list on a folder holding one listed mp3.
	string Open_Music_List()
	{
		Launch();
		string dir = Music_Folder();
		Program.Tap("music_player");
		Program.Wait(0.1f);
		return dir;
	}

	static string Score() { return Find<TextMesh>("3Dtext_current").text; }

	// Replay after a loss starts a new game at score 0.
	[Fact]
	public void Replay_Starts_New_Game()
	{
		Start_Playing();
		Keep_Alive(1);
		Lose();
		Assert.NotEqual("0", Score());
		Program.Tap("replay");
		Program.Wait(1.5f);
		Assert.True(Game_Manager.game_ready);
		Assert.Equal("0", Score());
		Assert.Null(GameObject.Find("replay"));
	}

	// Home after a loss shows the main menu again.
	[Fact]
	public void Home_Shows_Main_Menu()
	{
		Start_Playing();
		Lose();
		Program.Tap("home");
		Program.Wait(1);
		Assert.True(Find<MENU>("__MENU__")._active);
		Assert.NotNull(GameObject.Find("play"));
		Assert.NotNull(GameObject.Find("leader"));
		Assert.NotNull(GameObject.Find("high_score_main"));
		Assert.Null(GameObject.Find("replay"));
	}

	// A finished rewarded video resumes the lost game with its score, speed and spawn rate.
	[Fact]
	public void Video_Continues_Lost_Game()
	{
		Start_Playing();
		Keep_Alive(1);
		Lose();
		string score = Score();
		float speed = Game_Manager.global_speed, spawn = Game_Manager.spawn_time;
		Program.Tap("watch_to_ad");
		Program.Wait(1.5f);
		Assert.Contains("[unity ads] video shown", output.ToString());
		Assert.True(Game_Manager.game_ready);
		Assert.NotEqual("0", score);
		Assert.Equal(score, Score());
		Assert.NotEqual(3f, speed);
		Assert.Equal(speed, Game_Manager.global_speed);
		Assert.Equal(spawn, Game_Manager.spawn_time);
		Assert.Equal(1, Saved("continue_used"));
	}

	// Pause stops time and lowers the music, the music list opened first from pause shows its rows, resume restores both.
	[Fact]
	public void Pause_And_Resume()
	{
		Start_Playing();
		string dir = Music_Folder();
		AudioSource music = Find<AudioSource>("music");
		Program.Tap("pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0.4f, music.volume);
		Program.Tap("music_on_pause");
		Program.Wait(0.1f);
		Assert.Equal("tone.mp3", Find<Music_Track>("track(Clone)").txt.text);
		Directory.Delete(dir, true);
		Program.Tap("close_music");
		Program.Tap("resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, music.volume);
		Assert.True(Game_Manager.game_ready);
	}

	// The music list shows a row for the big mp3 and plays it looped; close is ignored while loading or with info open.
	[Fact]
	public void Music_List_Plays_Chosen_Track()
	{
		string dir = Open_Music_List();
		Assert.Equal("tone.mp3", Find<Music_Track>("track(Clone)").txt.text);
		Find<Button>("track(Clone)").onClick.Invoke();
		Program.Tap("close_music");
		Program.Tap("info_open");
		Assert.NotNull(GameObject.Find("info"));
		Program.Tap("close_music");
		Assert.NotNull(GameObject.Find("canvas"));
		AudioSource music = Find<AudioSource>("music");
		Assert.Equal("tone.mp3", music.clip.name);
		Assert.True(music.isPlaying && music.loop);
		Program.Tap("info_close");
		Program.Tap("close_music");
		Assert.Null(GameObject.Find("canvas"));
		Directory.Delete(dir, true);
	}

	// A playing track drives Music_Effect, the column glow and the background figures.
	[Fact]
	public void Music_Pulses_Visuals()
	{
		string dir = Open_Music_List();
		Program.Tap("track(Clone)");
		Program.Wait(0.5f);
		Assert.True(Music_Effect.packagedData > 0);
		Assert.Equal(Music_Effect.packagedData * 0.007f, Find<SpriteRenderer>("glow").color.a, 5);
		Assert.True(Find<Transform>("figure_0").localScale.x > 1);
		Directory.Delete(dir, true);
	}

	// The background tiles scroll down and wrap; the colour event recolours the contours.
	[Fact]
	public void Background_Scrolls_And_Wraps()
	{
		Launch();
		Transform low = GameObject.Find("city 1").transform, high = GameObject.Find("city 3").transform;
		float y = high.position.y;
		Program.Wait(7.5f);
		Assert.True(high.position.y < y - 7);
		Assert.True(low.position.y > high.position.y);
		Program.Send("back_color", "_Event", null);
		Assert.Equal("RGBA(1, 0.5, 1, 5)", Find<SpriteRenderer>("contour").color.ToString());
	}

	// Unpaid store buys nothing; a held purchase restores no-ads once, with one banner.
	[Fact]
	public void No_Ads_Purchase()
	{
		Launch();
		Program.Tap("no_ads");
		string sku = Regex.Match(output.ToString(), @"\[billing\] inventory: 0 purchase\(s\) for (\S+)").Groups[1].Value;
		Assert.Contains("[billing] purchase of " + sku + " not made", output.ToString());
		Assert.Equal(0, Saved("no_ads"));
		Prime31.GoogleIAB.Add_Test_Purchase(sku);
		Program.Tap("no_ads");
		Program.Tap("no_ads");
		Assert.Equal(1, Saved("no_ads"));
		Assert.Equal("restore_banner(Clone)", Assert.Single(UnityEngine.Object.FindObjectsOfType<Restore_Banner>()).name);
	}

	// Leaderboard, achievements, share and rate us reach their services.
	[Fact]
	public void Social_Buttons_Report()
	{
		Launch("high_score=120", "tutor_1=1", "games_played=4");
		Program.Tap("leader");
		Program.Tap("achiv");
		Program.Tap("play");
		Program.Wait(2.5f);
		Lose();
		Program.Tap("share");
		Program.Tap("rate_us");
		string log = output.ToString();
		Assert.Contains("[play games] leaderboard YOUR_LEADERBOARD_ID: 120", log);
		Assert.Contains("[social] achievements: ACHIEVEMENT_ID_100, ACHIEVEMENT_ID_RETIARIUS", log);
		Assert.Contains("I just got 120 Highscore", log);
		Assert.Contains("[url] market://details?id=", log);
	}

	// The modes panel slides in, blocks menu taps, and closes with close_modes or classic.
	[Fact]
	public void Modes_Panel_Opens_And_Closes()
	{
		Launch();
		AudioSource music = Find<AudioSource>("music");
		Program.Tap("modes");
		Program.Wait(0.8f);
		Assert.Equal(0f, GameObject.Find("modes_panel").transform.localPosition.y, 2);
		Program.Tap("sound");
		Assert.False(music.mute);
		Program.Tap("close_modes");
		Program.Wait(1);
		Assert.Null(GameObject.Find("modes_panel"));
		Program.Tap("modes");
		Program.Wait(0.8f);
		Program.Tap("classic");
		Program.Wait(1);
		Assert.Null(GameObject.Find("modes_panel"));
		Program.Tap("sound");
		Assert.True(music.mute);
	}

	// The editor's calls switch music, set the mode flags and lay out digits.
	[Fact]
	public void Editor_Calls_Work()
	{
		Launch();
		Music_Switcher switcher = Find<Music_Switcher>("music");
		AudioSource a = switcher.music_audio_a, b = switcher.music_audio_b;
		Program.Send("music", "Stop_Switcher", null);
		Assert.False(a.isPlaying || b.isPlaying);
		Program.Send("music", "_Set_Music", "0");
		Assert.True(a.isPlaying && !b.isPlaying);
		Assert.Equal("music_1", a.clip.name);
		// b starts the other clip 6 s before a ends, and a starts again 6 s before b ends.
		Program.Wait(24.5f);
		Assert.True(a.isPlaying && b.isPlaying);
		Assert.Equal("music_0", b.clip.name);
		Program.Wait(6);
		Assert.True(!a.isPlaying && b.isPlaying);
		Program.Wait(18);
		Assert.True(a.isPlaying && b.isPlaying);
		Assert.Equal("music_1", a.clip.name);
		Program.Send("music", "Stop_Switcher", null);
		Assert.False(a.isPlaying || b.isPlaying);
		Program.Tap("modes");
		Program.Send("modes_panel", "Classic_Mode", null);
		Assert.True(Modes.grav_mode_enabled && Modes.swap_mode_enabled && Modes.slow_mode_enabled);
		Program.Send("digits", "Update_Text", "123");
		Program.Wait(0.1f);
		Transform container = GameObject.Find("container").transform;
		Assert.Equal(3, container.childCount);
		Assert.Equal(-2f, container.localPosition.x, 3);
	}

	// The backdrop is scaled to fill the screen.
	[Fact]
	public void Backdrop_Fills_Screen()
	{
		Scene.Build(prefs_file);
		Vector3 scale = GameObject.Find("backdrop").transform.localScale;
		Assert.Equal(7.2f, scale.x, 3);
		Assert.Equal(12.8f, scale.y, 3);
	}
}
