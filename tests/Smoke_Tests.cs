using UnityEngine;
using Xunit;

public class Smoke_Tests : Game_Test
{
	[Fact]
	public void Launch_Shows_Menu()
	{
		Launch("high_score=42");
		Assert.Null(GameObject.Find("splash"));
		Assert.Equal("42", Find<TextMesh>("high_score_main").text);
		Assert.NotNull(GameObject.Find("play"));
		Assert.True(Find<AudioSource>("music").isPlaying);
		Assert.Contains("[social] signed in", output.ToString());
	}
}
