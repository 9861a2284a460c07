/*
 * Splits a typed line into a verb and float arguments, then dispatches on both to send mouse
 * events, wait, resize the screen or print the scene's objects. Mouse and size commands each
 * advance one frame, so the scripts react before the next line is read.
 */
using System;
using System.Globalization;
using UnityEngine;

// The player's typed mouse commands, one a line
public static class Commands {

	public static void Run (string line) {
		string[] word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0)
			return;
		float[] number = new float[word.Length - 1];
		for (int i = 1; i < word.Length; i++) {
			// Invariant culture reads "0.5" the same on any machine. One unreadable argument
			// rejects the whole line before anything runs.
			if (!float.TryParse (word [i], NumberStyles.Float, CultureInfo.InvariantCulture, out number [i - 1])) {
				Console.WriteLine ("cannot read: " + line);
				return;
			}
		}
		// The key pairs the verb with its argument count: "down 120 40" gives "down 2", while
		// "down 120" gives "down 1" and falls to the default.
		switch (word [0] + " " + number.Length) {
		case "down 2":
			Mouse (EventType.MouseDown, number);
			break;
		case "drag 2":
			Mouse (EventType.MouseDrag, number);
			break;
		case "up 2":
			Mouse (EventType.MouseUp, number);
			break;
		case "wait 1":
			// Seconds become frames: "wait 1" is 1 ÷ (1/30) = 30 frames, while "wait 0.01" rounds
			// to 0 and runs none.
			for (int i = 0; i < Math.Round (number [0] / Scenes.FrameTime); i++)
				Engine.Frame (Scenes.FrameTime);
			break;
		case "size 2":
			//別の形のウインドウ
			Screen.SetResolution ((int)number [0], (int)number [1], false);
			Engine.Frame (Scenes.FrameTime);
			break;
		case "show 0":
			Show ();
			break;
		default:
			Console.WriteLine ("cannot read: " + line);
			break;
		}
	}

	static void Mouse (EventType type, float[] point) {
		Engine.Mouse (type, new Vector3 (point [0], point [1], 0));
		Engine.Frame (Scenes.FrameTime);
	}

	static void Show () {
		foreach (GameObject obj in Engine.Objects ()) {
			Vector3 at = obj.transform.position;
			string line = string.Format (CultureInfo.InvariantCulture, "{0} ({1:F2}, {2:F2})", obj.name, at.x, at.y);
			TextMesh text = obj.GetComponent<TextMesh> ();
			if (text != null)
				line += " \"" + text.text + "\"";
			Camera camera = obj.GetComponent<Camera> ();
			if (camera != null)
				line += " viewport " + camera.rect;
			Console.WriteLine (line);
		}
	}
}
