using System.Linq;
using UnityEngine;
using Xunit;

public class Play_Tests : Game_Test
{
	static void Play_For(float seconds)
	{
		float end = Time.time + seconds;
		while (Time.time < end && Game_Manager.game_ready) Keep_Alive(0.25f);
	}

	// Loses as a player does, by tapping an enemy piece put beside the columns.
	static void Tap_Enemy()
	{
		GameObject enemy = (GameObject)GameObject.Instantiate(Find<Game_Manager>("Main Camera").elements_pref_enemy[1], new Vector3(3.4f, 0, 0), Quaternion.identity);
		Program.Wait(0.02f);
		Program.Tap(3.4f, enemy.transform.position.y);
	}

	// After the splash the menu is live, shows the saved high score, plays music and signs in.
	[Fact]
	public void Launch_Shows_Menu()
	{
		Launch("high_score=42");
		Assert.Null(GameObject.Find("splash"));
		Assert.Equal("42", Find<TextMesh>("high_score_main").text);
		Assert.True(Find<MENU>("__MENU__")._active);
		Assert.NotNull(GameObject.Find("play"));
		// The switcher, started with the scene, plays its first clip on source a.
		Assert.True(Find<AudioSource>("music").isPlaying);
		Assert.Equal("music_1", Find<AudioSource>("music").clip.name);
		Assert.Contains("[social] signed in", output.ToString());
	}

	// The sound button mutes both sources and greys its icon; a second tap restores them.
	[Fact]
	public void Sound_Toggles()
	{
		Launch();
		MENU menu = Find<MENU>("__MENU__");
		Color on = menu.sound_rend.color;
		Program.Tap("sound");
		Assert.True(menu._music.mute && menu._audio.mute);
		Assert.Equal(new Color(0.6f, 0.6f, 0.6f), menu.sound_rend.color);
		Program.Tap("sound");
		Assert.False(menu._music.mute || menu._audio.mute);
		Assert.Equal(on, menu.sound_rend.color);
	}

	// The first play drops the tutor piece in column 0, stops it under the fade, and dragging it home starts the game.
	[Fact]
	public void First_Play_Runs_Tutorial()
	{
		Launch("tutor_1=0");
		Program.Tap("play");
		Program.Wait(2.3f);
		Element tutor = Find<Element>("tutor(Clone)");
		Assert.Equal(-2.4f, tutor.transform.position.x);
		Program.Wait(3.4f);
		float y = tutor.transform.position.y;
		Program.Wait(0.3f);
		Assert.Equal(y, tutor.transform.position.y);
		Assert.Equal(0.5f, Find<SpriteRenderer>("fade_screen_2").color.a, 3);
		Assert.Equal(1, Saved("tutor_1"));
		Program.Drag(-2.4f, y, 2.4f, y);
		Assert.False(tutor.can_drag);
		Program.Wait(1.1f);
		Assert.True(Find<Game_Manager>("Main Camera").generate);
		Assert.Contains(Pieces(), p => p.name.StartsWith("piece_"));
	}

	// Pieces spawn over a column and fall, and every 2 s the speed rises and the spawn time falls by the band's steps.
	[Fact]
	public void Play_Spawns_Falling_Pieces()
	{
		Start_Playing();
		Transform piece = Pieces()[0].transform;
		float y = piece.position.y;
		Program.Wait(0.5f);
		Assert.Contains(Find<Game_Manager>("Main Camera").columns, c => c.position.x == piece.position.x);
		Assert.Equal(y - 1.5f, piece.position.y, 3);
		Keep_Alive(2);
		Assert.Equal(3.07f, Game_Manager.global_speed, 4);
		Assert.Equal(1.384f, Game_Manager.spawn_time, 4);
	}

	// A dragged piece follows the finger's column, also when released beside them; dropped over its own collector's column it is boosted.
	[Fact]
	public void Drag_Moves_Piece()
	{
		Start_Playing();
		Program.Wait(0.2f);
		Game_Manager gm = Find<Game_Manager>("Main Camera");
		Element el = Pieces()[0].GetComponent<Element>();
		Vector3 at = el.transform.position;
		float home = gm.columns[gm._matchers.First(m => m._type == el._color).column_index].position.x;
		float other = gm.columns.First(c => c.position.x != home && c.position.x != at.x).position.x;
		Program.Drag(at.x, at.y, other, at.y);
		Assert.Equal(other, el.transform.position.x);
		Assert.True(el.can_drag);
		at = el.transform.position;
		Program.Drag(at.x, at.y, 3.5f, 0);
		Assert.Equal("", errors.ToString());
		at = el.transform.position;
		Program.Drag(at.x, at.y, home, at.y);
		Assert.Equal(home, el.transform.position.x);
		Assert.False(el.can_drag);
	}

	// Steered pieces raise the score text, and a piece reaching another colour's collector ends the game.
	[Fact]
	public void Collect_Scores_Or_Ends_Game()
	{
		Start_Playing();
		Keep_Alive(3);
		Assert.True(Game_Manager.score > 0);
		Assert.Equal(Game_Manager.score.ToString(), Find<TextMesh>("3Dtext_current").text);
		Program.Wait(7);
		Assert.False(Game_Manager.game_ready);
		Assert.NotNull(GameObject.Find("replay"));
	}

	// Three pieces steered in the far band show "3X" and the third collect scores 3.
	[Fact]
	public void Combo_Shows_Text_And_Multiplies()
	{
		Random.InitState(1);
		Start_Playing();
		Keep_Alive(3);
		Assert.Equal("3X", Find<TextMesh>("combo_text(Clone)").text);
		Assert.Equal(5, Game_Manager.score);
	}

	// The first three enemies show the hint; tapping one ends the game.
	[Fact]
	public void Enemy_Tap_Ends_Game()
	{
		Start_Playing("tutor_2=2");
		Game_Manager gm = Find<Game_Manager>("Main Camera");
		GameObject hinted = (GameObject)GameObject.Instantiate(gm.elements_pref_enemy[1], new Vector3(-0.8f, 2, 0), Quaternion.identity);
		GameObject plain = (GameObject)GameObject.Instantiate(gm.elements_pref_enemy[2], new Vector3(0.8f, 2, 0), Quaternion.identity);
		Program.Wait(0.1f);
		Assert.True(hinted.GetComponent<tutor_el_enemy>()._text.gameObject.activeSelf);
		Assert.False(plain.GetComponent<tutor_el_enemy>()._text.gameObject.activeSelf);
		Assert.Equal(3, Saved("tutor_2"));
		Program.Tap(-0.8f, hinted.transform.position.y);
		Program.Wait(1.6f);
		Assert.False(Game_Manager.game_ready);
		Assert.NotNull(GameObject.Find("replay"));
	}

	// 22 s in, two collectors exchange columns after the warning, and their lasers burst a piece for 5 points and a text.
	[Fact]
	public void Collectors_Swap()
	{
		Random.InitState(6);
		Start_Playing();
		Game_Manager gm = Find<Game_Manager>("Main Camera");
		Play_For(23.6f);
		int score = Game_Manager.score;
		Program.Wait(2);
		Assert.Equal(score + 5, Game_Manager.score);
		Assert.NotNull(GameObject.Find("laser_text(Clone)"));
		Assert.Equal(2, gm._matchers.Count(m => m.name != "matcher_" + m.column_index));
		Assert.All(gm._matchers, m => Assert.Equal(gm.columns[m.column_index].position.x, m.transform.position.x, 3));
	}

	// 30 s in, the collectors move to the top and new pieces rise from below.
	[Fact]
	public void Gravity_Flips()
	{
		Random.InitState(6);
		Start_Playing();
		Play_For(30.5f);
		GameObject[] old = Pieces();
		Program.Wait(1.5f);
		Assert.Equal(5.1f, GameObject.Find("matchers").transform.position.y, 3);
		Assert.InRange(Pieces().Except(old).Single().transform.position.y, -7.1f, -2);
	}

	// A loss during the swap warning, then a video, resumes at the game's speed and spawn rate, not the warning's.
	[Fact]
	public void Loss_During_Swap_Continues_At_Game_Speed()
	{
		Random.InitState(6);
		Start_Playing();
		Play_For(18);
		float speed = 0, spawn = 0;
		for (; Game_Manager.global_speed > 2.5f; Keep_Alive(0.25f)) { speed = Game_Manager.global_speed; spawn = Game_Manager.spawn_time; }
		Tap_Enemy();
		Menu_Tests.Lose();
		Program.Tap("watch_to_ad");
		Program.Wait(1.5f);
		Assert.True(Game_Manager.game_ready);
		Assert.True(Game_Manager.global_speed >= speed);
		Assert.True(Game_Manager.spawn_time <= spawn);
	}

	// A loss early in the flip stops its move, spawning and flip, so the next game's pieces fall down to the collectors.
	[Fact]
	public void Loss_During_Flip_Keeps_Direction()
	{
		Random.InitState(6);
		Start_Playing();
		Game_Manager gm = Find<Game_Manager>("Main Camera");
		Play_For(29);
		while (gm.generate) Keep_Alive(0.25f);
		Tap_Enemy();
		Program.Wait(2);
		Assert.False(Game_Manager.game_ready);
		Assert.Empty(Pieces());
		Assert.Equal(-1, Game_Manager.global_direction);
		Assert.Equal(-5.1f, GameObject.Find("matchers").transform.position.y, 3);
	}

	// 40 s in, the slow zone slides in, pieces inside it move at 0.6 speed and combos pause.
	[Fact]
	public void Slow_Motion_Zone()
	{
		Random.InitState(6);
		Start_Playing();
		Play_For(41);
		Assert.Equal(0.85f, GameObject.Find("slow_zone").transform.position.y, 3);
		Assert.False(Find<Game_Manager>("Main Camera").combo_ready);
		Program.Wait(2);
		Transform piece = Pieces().First(p => p.GetComponent<Element>().can_drag && p.transform.position.y > -4).transform;
		float y = piece.position.y;
		Program.Wait(0.1f);
		Assert.Equal(0.06f * Game_Manager.global_speed, piece.position.y - y, 2);
	}

	// A loss shows the game-over buttons, saves and reports the new high score, and shows the banner ad.
	[Fact]
	public void Game_Over_Shows_Score_And_Saves_It()
	{
		Start_Playing("start_show_banner=4");
		Keep_Alive(2);
		Program.Wait(7);
		int score = Game_Manager.score;
		Assert.True(score > 0);
		Assert.All(new[] { "home", "replay", "share", "rate_us", "watch_to_ad" }, b => Assert.NotNull(GameObject.Find(b)));
		Assert.Equal(score.ToString(), Find<TextMesh>("small_high_score").text);
		Assert.Equal(score, Saved("high_score"));
		Assert.Contains(score, Social.reported_scores);
		Assert.Contains("[ads] banner shown TOP_CENTER", output.ToString());
	}
}
