using System.Linq;
using UnityEngine;
using Xunit;

public class Rule_Tests : Game_Test
{
	// GET_MODE gives 1 below wave 15 (and for a negative wave); each band above draws exactly the modes of its weight array.
	[Fact]
	public void Spawn_Mode_Bands()
	{
		Launch();
		Spawn_Order order = Find<Spawn_Order>("Main Camera");
		int[] b1 = { 1 }, b2 = { 1, 2, 6 }, b3 = { 1, 2, 3, 6 }, b4 = { 1, 2, 3, 4, 6 }, b5 = { 1, 2, 3, 4, 5, 6 };
		foreach ((int wave, int[] modes) in new[] { (-1, b1), (0, b1), (14, b1), (15, b2), (34, b2), (35, b3), (54, b3), (55, b4), (74, b4), (75, b5), (5000, b5) })
			Assert.Equal(modes, Enumerable.Range(0, 300).Select(i => order.GET_MODE(wave)).Distinct().OrderBy(m => m));
	}

	// Each pacing band sets its speed and spawn steps, max_speed and min_spawn_time change from wave 380 up, and a negative wave changes nothing.
	[Fact]
	public void Spawn_Pacing_Bands()
	{
		Launch();
		Spawn_Order order = Find<Spawn_Order>("Main Camera");
		foreach ((int wave, float speed, float spawn, float max, float min) in new[] {
			(0, .07f, .016f, 5.3f, .69f), (14, .07f, .016f, 5.3f, .69f), (15, .06f, .017f, 5.3f, .69f), (59, .06f, .017f, 5.3f, .69f),
			(60, .03f, .01f, 5.3f, .69f), (149, .03f, .01f, 5.3f, .69f), (150, .007f, .003f, 5.3f, .69f), (379, .007f, .003f, 5.3f, .69f),
			(380, .008f, .003f, 5.7f, .69f), (499, .008f, .003f, 5.7f, .69f), (500, .005f, .003f, 6f, .63f), (799, .005f, .003f, 6f, .63f),
			(800, .003f, .002f, 6.4f, .6f), (-1, .003f, .002f, 6.4f, .6f) }) {
			order.GET_MODE(wave);
			Assert.Equal((wave, speed, spawn, max, min), (wave, Game_Manager.speed_step, Game_Manager.spawn_step, Game_Manager.max_speed, Game_Manager.min_spawn_time));
		}
	}

	// Three boosts in one height band multiply the third collect (far 3, middle 2) and reset the count; a band change or the near band restarts it; mirrored when gravity is up.
	[Fact]
	public void Combo_Bands()
	{
		Start_Playing();
		Game_Manager gm = Find<Game_Manager>("Main Camera");
		foreach (int dir in new[] { -1, 1 }) {
			if (dir > 0) {
				gm.StartCoroutine(gm.Change_Gravity());
				Program.Wait(1.6f);
			}
			gm.generate = false;
			foreach (GameObject p in Pieces()) GameObject.Destroy(p);
			foreach ((float[] heights, int gain) in new[] { (new[] { 2.1f, 2.1f, 2.1f }, 5), (new[] { 2.1f, 2.1f, 2.1f }, 5), (new[] { 1.9f, -1.4f, 1.9f }, 4), (new[] { 2.1f, 2.1f, 1.9f }, 3), (new[] { -1.6f, -1.4f, -1.4f }, 3) }) {
				int score = Game_Manager.score;
				foreach (float h in heights) {
					float y = -dir * (h + Game_Manager.global_speed * 11 / 60);
					GameObject.Instantiate(gm.elements_pref[0], new Vector3(-0.8f, y, 0), Quaternion.identity);
					Program.Drag(-0.8f, y, -2.4f, y);
				}
				Program.Wait(0.4f);
				Assert.Equal((dir, score + gain), (dir, Game_Manager.score));
			}
		}
	}

	// A release in the start column over 0.3 across and under 0.35 up shifts the piece one column, never past the edges; less across or more up does not.
	[Fact]
	public void Swipe_Rule()
	{
		Start_Playing();
		Game_Manager gm = Find<Game_Manager>("Main Camera");
		foreach ((float x, float across, float up, float end) in new[] {
			(-0.8f, 0.4f, 0.3f, 0.8f), (0.8f, -0.4f, 0.3f, -0.8f), (-2.4f, -0.4f, 0f, -2.4f), (2.4f, 0.4f, 0f, 2.4f), (-0.8f, 0.25f, 0f, -0.8f), (0.8f, 0.4f, 0.4f, 0.8f) }) {
			Transform piece = ((GameObject)GameObject.Instantiate(gm.elements_pref[3], new Vector3(x, 0, 0), Quaternion.identity)).transform;
			Program.Drag(x - across / 2, 0, x + across / 2, up);
			Assert.Equal((x, across, up, end), (x, across, up, piece.position.x));
		}
	}

	// A score above the high score is stored only when the game ends, and a lower one never.
	[Fact]
	public void High_Score_Saved_At_Game_End()
	{
		Start_Playing();
		Game_Manager gm = Find<Game_Manager>("Main Camera");
		Game_Manager.score = 7;
		gm.Update_SCORE();
		Assert.Equal(0, Saved("high_score"));
		Assert.Equal("0", gm.high_score_main.text);
		gm._Game_OVER();
		Assert.Equal(7, Saved("high_score"));
		Assert.True(gm.menu.new_high_score);
		gm.Start_GAME();
		Game_Manager.score = 3;
		gm._Game_OVER();
		Assert.Equal(7, Saved("high_score"));
		Assert.False(gm.menu.new_high_score);
	}
}
