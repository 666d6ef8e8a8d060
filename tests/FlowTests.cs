/*
 * Drives the whole program from scripted console input and checks the scenes it prints. The
 * captured output is split into blocks at each "-- " marker, and the first line of each block
 * names the scene. The score shown at the end of the game must reappear as the first ranking row.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlowTests {
	[Fact]
	public void ANewUserPlaysThroughTheProgramsScenes() {
		PlayerPrefs.DeleteAll();
		var output = new StringWriter();
		var input = "Return 40\nSpace 20\nVertical=1 3\n300\nSpace 60\nReturn 60\nR 60\nReturn 60\n\nEscape\nSpace\n";
		Console.SetIn(new StringReader(input));
		Console.SetOut(output);
		try {
			Program.Main();
		} finally {
			// Restores a real standard output even if Main throws, so later tests do not write
			// into this StringWriter.
			Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		}
		var blocks = output.ToString().Split("-- ", StringSplitOptions.RemoveEmptyEntries).Select(b => b.Trim().Split('\n')).ToArray();
		Assert.Equal(new[] { "Game", "Game", "Game", "Game", "Ranking", "Title", "Ranking", "Title", "Title", "Title" }, blocks.Select(b => b[0]));
		Assert.Equal(new[] { "Game", "ready [200,200 400x200]" }, blocks[0]);
		var score = Assert.Single(blocks[3].Skip(1));
		Assert.Matches(@"^Score:\d+\.\d\d \[200,250 400x100\] score$", score);
		// The score line's first token looks like "Score:12.34"; Substring(6) drops "Score:", so
		// the ranking row must show the same number as Rank1.
		var row = "Rank1:" + score.Split(' ')[0].Substring(6) + " [250,60 300x20] ";
		Assert.Equal(row + "new", blocks[4][1]);
		Assert.Equal(row + "normal", blocks[6][1]);
		Assert.Equal("title [100,100 600x200]", blocks[5][1]);
	}
}
