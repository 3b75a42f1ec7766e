/*
 * Builds a scene holding one Screen object whose TexturePlayback is set to 2 by 2, 30 frames a
 * second, looping and starting at once. The scene then runs for 30 frames, and the captured log is
 * checked for loop starts or an error.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MovieTests : GameTest
{
	TexturePlayback Play(string movie)
	{
		TexturePlayback playback = null;
		Load(() =>
		{
			GameObject screen = new GameObject("Screen", typeof(Renderer));
			playback = screen.AddComponent<TexturePlayback>();
			playback.width = playback.height = 2;
			playback.PlayAtFramerate = 30;
			playback.PlayLoop = playback.PlayAtStart = true;
			playback.myMovie = movie;
		});
		Frames(30);
		return playback;
	}

	[Fact]
	public void RawMovieLoopsWithRisingCount()
	{
		// This zero-filled file is short enough that 30 frames reach a second loop.
		File.WriteAllBytes("movie.raw", new byte[2 * 2 * 3 * 3]);
		TexturePlayback playback = Play("movie.raw");
		Assert.NotNull(playback.GetComponent<Renderer>().material.mainTexture);
		Assert.Contains("Starting loop nr: 1", Log);
		Assert.Contains("Starting loop nr: 2", Log);
	}

	[Fact]
	public void MissingMovieReportsTheError()
	{
		Play("none.raw");
		// A missing file logs error 2 from SetMovie, and no loop ever starts.
		Assert.Contains("Error 2 from SetMovie()", Log);
		Assert.DoesNotContain("Starting loop", Log);
	}
}
