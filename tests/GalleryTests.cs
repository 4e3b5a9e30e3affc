/*
 * Runs the Gallery scene through Build and Step, then checks the Status string and the overlay
 * lines that GUI.Label writes to standard output. Each test calls Build first, because the scene
 * and engine state are static and would otherwise carry over from the previous test. Frames swaps
 * Console's writer for a StringWriter, so what it returns holds only the output of its own lines.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GalleryTests
{
	// Runs the lines as frames of the example's scene and answers what the overlay drew.
	static string Frames(params string[] lines)
	{
		var drawn = new StringWriter();
		// The writer is not restored afterwards; each call installs a new one, so earlier output
		// never leaks into a later result.
		Console.SetOut(drawn);
		foreach (var line in lines)
		{
			Gallery.Step(line);
		}
		return drawn.ToString();
	}

	[Fact]
	public void EscapeQuits()
	{
		Gallery.Build(1920, 1080);
		Assert.True(Gallery.Step("0 0"));
		Assert.False(Gallery.Step("0 0 Escape"));
	}

	[Fact]
	public void WalkRevealsPaintingsInOrderThenLogos()
	{
		Gallery.Build(1920, 1080);
		Frames("0 0");
		string shown = "shown painting_1_square";
		Assert.StartsWith(shown + "; logos hidden", Gallery.Status());
		for (int k = 2; k <= 9; k++)
		{
			// For k = 2 this walks to x 1, z 50, and for k = 3 to x -1, z 150, so the horizontal
			// axis flips sign at every step while z rises by 100.
			Frames((k % 2 == 0 ? 1 : -1) + " " + (100 * k - 150));
			shown += " painting_" + k;
			Assert.StartsWith(shown + "; logos " + (k == 9 ? "shown" : "hidden"), Gallery.Status());
		}
	}

	[Theory]
	[InlineData("1 250")]
	[InlineData("-1 50")]
	public void NothingShownOutsideTheBandOrWithoutCrossing(string step)
	{
		Gallery.Build(1920, 1080);
		// Both steps start from (0, 0), so "1 250" moves right and "-1 50" moves left, each in a
		// single frame.
		Frames("0 0", step);
		Assert.StartsWith("shown painting_1_square;", Gallery.Status());
	}

	[Fact]
	public void MusicFadesInOverFiveSeconds()
	{
		Gallery.Build(1920, 1080);
		for (int second = 1; second <= 7; second++)
		{
			Frames("0 0 1");
			// Each frame lasts one second, so the expected volume runs 0.20, 0.40, and so on up to
			// 1.00, then stays at 1.00 for the sixth and seventh seconds.
			Assert.EndsWith("volume " + Math.Min(second * 0.2, 1).ToString("0.00"), Gallery.Status());
		}
	}

	[Fact]
	public void F3TogglesTheOverlay()
	{
		Gallery.Build(1920, 1080);
		string drawn = Frames("0 0 F3");
		Assert.Contains("\"" + Application.productName + "\" v" + Application.version, drawn);
		Assert.Contains("Resolution: 1920x1080", drawn);
		Assert.Contains("FPS: 60.0", drawn);
		// The overlay is on from the F3 above, so this F3 turns it off before anything is drawn,
		// and neither frame prints.
		Assert.Equal("", Frames("0 0 F3", "0 0"));
	}

	[Theory]
	[InlineData(1366, 768, "16:9")]
	[InlineData(1680, 1050, "16:10")]
	[InlineData(1920, 1080, "16:9")]
	public void AspectRatio(int width, int height, string ratio)
	{
		Gallery.Build(width, height);
		Assert.Contains("Aspect Ratio: " + ratio + ":", Frames("0 0 F3"));
	}

	[Fact]
	public void FpsFollowsFrameLengths()
	{
		Gallery.Build(1920, 1080);
		// The frames last 0.5, 0.01 and 0 seconds, which gives 1/0.01 = 100.0 as the max, 2.0 for
		// the half-second frame, and FPS 0.0 for the zero-length frame.
		Frames("0 0 0.5 F3", "0 0 0.01");
		string drawn = Frames("0 0 0");
		Assert.Contains("FPS: 0.0", drawn);
		Assert.Contains("(froze) 2.0", drawn);
		Assert.Contains("(avg) 58.7", drawn);
		Assert.Contains("(min) 0.0", drawn);
		Assert.Contains("(max) 100.0", drawn);
	}
}
