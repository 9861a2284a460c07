using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Starts the program and plays it with the player's commands. The best score stays from test
// to test, as from round to round: only the game-over test scores above 30.
public abstract class Play {

	protected const string RetryPoint = "100 80";
	protected const string CrossPoint = "300 80";

	readonly StringWriter output = new StringWriter ();

	protected Play () {
		// Console and Engine are process-wide, which is why tests run one at a time. Sounds and
		// Logged read only what this test printed.
		Console.SetOut (output);
		Scenes.Start ();
	}

	protected void Do (params string[] lines) {
		foreach (string line in lines)
			Commands.Run (line);
	}

	// the centre of cell x, y (-2 … 2) in screen pixels
	protected static string Cell (int x, int y) {
		// Each cell is 61.44 px around the centre 200 320. At 64 px a unit this matches the 0.96
		// spacing BlockAt uses. For example, Cell (1, -2) gives "261.44 197.12".
		return string.Format (CultureInfo.InvariantCulture, "{0} {1}", 200 + x * 61.44f, 320 + y * 61.44f);
	}

	protected void Tap (string point) {
		Do ("down " + point, "up " + point);
	}

	// Title tapped, the field tapped, the ready count waited out
	protected void Ready () {
		Do ("up 200 320", "up " + Cell (0, 0), "wait 3");
	}

	protected void Until (Func<bool> done) {
		// This gives up after 1200 frames, about 40 s, without failing. The asserts that follow
		// catch a condition that was never met.
		for (int frame = 0; frame < 1200 && !done (); frame++)
			Do ("wait 0.0333");
	}

	protected void UntilGameOver () {
		Until (() => Stats == Manager.GameStats.GAMEOVER);
	}

	// the next piece, set through Sub1st's Info, put at cell x, y
	protected void Put (Info.BlockColor color, int x, int y) {
		Info next = Find<Sub1st> ().GetComponent<Info> ();
		next.SetNextPosition (Shape (color));
		next.SetNextColor (color);
		Do ("wait 0.1");
		Tap (Cell (x, y));
	}

	// row -2 filled, starting at its edge: 10 points, and a red block left at (2, -1)
	protected void OneLine () {
		Put (Info.BlockColor.Purple, -1, -2);
		Put (Info.BlockColor.Red, 2, -2);
	}

	// rows -2 and -1 filled with one last piece: 30 points
	protected void TwoLines () {
		Put (Info.BlockColor.Purple, -1, -2);
		Put (Info.BlockColor.Purple, -1, -1);
		Put (Info.BlockColor.Blue, 2, 0);
		Put (Info.BlockColor.Green, 1, -2);
	}

	protected static Vector2[] Shape (Info.BlockColor color) {
		// Shapes are indexed by the colour's value, so only the first six colours have one. Any
		// later colour throws.
		int[][] shapes = { new[] { 0, 1, 0, -1 }, new[] { 1, 0, 0, 1 }, new[] { 1, 0, 0, -1 }, new[] { -1, 0, 0, -1 }, new[] { -1, 0, 0, 1 }, new[] { 1, 0, -1, 0 } };
		int[] s = shapes [(int)color];
		return new[] { new Vector2 (0, 0), new Vector2 (s [0], s [1]), new Vector2 (s [2], s [3]) };
	}

	protected static T Find<T> () where T : UnityEngine.Object {
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	protected static GameObject Named (string name) {
		return Engine.Objects ().FirstOrDefault (obj => obj.name == name);
	}

	protected static GameObject[] NamedLike (string start) {
		return Engine.Objects ().Where (obj => obj.name.StartsWith (start)).ToArray ();
	}

	protected static string Text (string name) {
		return Named (name).GetComponent<TextMesh> ().text;
	}

	protected static Manager.GameStats Stats {
		get { return Find<Manager> ().GetGameStats (); }
	}

	protected static int Life {
		get { return Find<TimeRamp> ().GetLife (); }
	}

	protected static bool BlockAt (int x, int y) {
		return NamedLike ("Block").Any (obj => Math.Abs (obj.transform.position.x - x * 0.96f) < 0.01f && Math.Abs (obj.transform.position.y - y * 0.96f) < 0.01f);
	}

	protected int Sounds (string clip) {
		// The pattern is anchored to whole lines, so "erase 1" does not count "erase 10". The clip
		// name is read as a pattern.
		return Regex.Matches (output.ToString (), "^sound: " + clip + "$", RegexOptions.Multiline).Count;
	}

	protected bool Logged (string line) {
		return output.ToString ().Contains (line);
	}
}
