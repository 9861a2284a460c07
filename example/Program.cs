using System;

// Plays the engine's part: starts in Title, then reads typed mouse commands until input ends
public static class Program {

	public static void Main () {
		Scenes.Start ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Commands.Run (line);
	}
}
