/*
 * Plays the program through Play's typed commands, one test for each behaviour of a round: the
 * title screen, the ready count, the three-piece queue, placing and erasing, blocks running out,
 * the lamp clock, game over, retry, return to title and the viewport. Each test starts in Title
 * through Play's constructor. It then checks results only through object names, component state,
 * the logged "sound:" lines and console text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of ../shared/jobs.md
public class Jobs : Play {

	[Fact]
	public void TitlePlaysItsTuneShowsTheBestBlinksAndATapLoadsGame () {
		Assert.Equal ("Title", Application.loadedLevelName);
		Assert.True (Sounds ("title tune") > 0);
		Assert.Equal (Find<Manager> ().GetHighScore ().ToString (), Text ("HighScore"));
		TextMesh tap = Named ("TAP").GetComponent<TextMesh> ();
		float shown = tap.color.a;
		// Half a second in, the TAP text's alpha has fallen, and 0.8 s later it has risen again,
		// so the blink is a fade out and back.
		Do ("wait 0.5");
		Assert.True (tap.color.a < shown);
		shown = tap.color.a;
		Do ("wait 0.8");
		Assert.True (tap.color.a > shown);

		// A release at a far corner, not on the TAP text, is enough to load Game.
		Do ("up 10 10");
		Assert.Equal (1, Sounds ("tap title"));
		Assert.Equal ("Game", Application.loadedLevelName);
	}

	[Fact]
	public void ReadyCountLightsFiveLampsAndFillsTheQueue () {
		// The second release, 280 pixels above the centre, lies beyond every cell that Cell gives
		// (row 2 is only 122.88 pixels up), so the game stays in RESERVE with the finger hint
		// shown.
		Do ("up 200 320", "up 200 600");
		Assert.Equal (Manager.GameStats.RESERVE, Stats);
		Assert.NotNull (Named ("Finger_Tap"));

		Do ("up " + Cell (1, 1));
		Assert.Equal (1, Sounds ("ready"));
		Assert.Null (Named ("Finger_Tap"));
		// After 1.2 s, two counts have sounded and two lamps are lit. After 3.2 s in all, there
		// have been five of each, and play starts at 15 s with three blocks in each queue slot.
		Do ("wait 1.2");
		Assert.Equal (2, Sounds ("count"));
		Assert.Equal (2, NamedLike ("Lamp").Length);
		Assert.Equal (Manager.GameStats.REDY, Stats);

		Do ("wait 2");
		Assert.Equal (5, Sounds ("count"));
		Assert.Equal (1, Sounds ("start"));
		Assert.Equal (Manager.GameStats.PLAYING, Stats);
		Assert.Equal ("15", Text ("Time"));
		Assert.Equal (5, NamedLike ("Lamp").Length);
		foreach (string sub in new[] { "Sub1st", "Sub2nd", "Sub3rd" })
			Assert.Equal (3, NamedLike ("Block").Count (block => block.transform.parent == Named (sub).transform));
	}

	[Fact]
	public void APlacementMovesTheQueueOnAndMakesANewThirdPiece () {
		Ready ();
		Info first = Find<Sub1st> ().GetComponent<Info> ();
		Info second = Find<Sub2nd> ().GetComponent<Info> ();
		Info third = Find<Sub3rd> ().GetComponent<Info> ();
		foreach (Info next in new[] { first, second, third }) {
			// Each queued colour lies below Black, and its shape equals the row of Play.Shape
			// picked by that colour's number.
			Assert.True (next.GetNextColor () < Info.BlockColor.Black);
			Assert.Equal (Shape (next.GetNextColor ()), next.GetNextPosition ());
		}
		Info.BlockColor secondColor = second.GetNextColor ();
		Vector2[] secondPiece = second.GetNextPosition ();
		Vector2[] thirdPiece = third.GetNextPosition ();

		Tap (Cell (0, 0));
		Assert.Equal (1, Sounds ("put"));
		Assert.Equal (secondColor, first.GetNextColor ());
		// Assert.Same shows the queue passes the arrays along by reference: second to first, third
		// to second, and only the third gets a new one.
		Assert.Same (secondPiece, first.GetNextPosition ());
		Assert.Same (thirdPiece, second.GetNextPosition ());
		Assert.NotSame (thirdPiece, third.GetNextPosition ());
		Assert.Equal (Shape (third.GetNextColor ()), third.GetNextPosition ());
		// Nine blocks above y 3, over the field's top row at 1.92, mean the queue still shows
		// three full pieces after the placement.
		Assert.Equal (9, NamedLike ("Block").Count (block => block.transform.position.y > 3));
	}

	[Fact]
	public void PressingShowsAGhostDraggingMovesItReleasingPutsThePiece () {
		Ready ();
		Find<Sub1st> ().GetComponent<Info> ().SetNextColor (Info.BlockColor.Green);
		Find<Sub1st> ().GetComponent<Info> ().SetNextPosition (Shape (Info.BlockColor.Green));
		// Pressing without releasing shows the ghost, three ViewBlock sprites at alpha 0.65.
		// Green's offsets are (0,0), (1,0), (0,1), so ghost [1] sits at 1 × 0.96 for cell (0, 0)
		// and at 1.92 after the drag to (1, 1).
		Do ("wait 0.1", "down " + Cell (0, 0));
		GameObject[] ghost = Engine.Objects ().Where (obj => obj.GetComponent<SpriteRenderer> ()?.sortingLayerName == "ViewBlock").ToArray ();
		Assert.Equal (3, ghost.Length);
		Assert.All (ghost, block => Assert.Equal (0.65f, block.GetComponent<SpriteRenderer> ().color.a));
		Assert.Equal (0.96f, ghost [1].transform.position.x, 2);

		Do ("drag " + Cell (1, 1));
		Assert.Equal (1.92f, ghost [1].transform.position.x, 2);
		Do ("up " + Cell (1, 1));
		// After release, the ghost blocks count as destroyed, and the piece fills (1,1), (2,1) and
		// (1,2).
		Assert.All (ghost, block => Assert.True (block == null));
		Assert.True (BlockAt (1, 1) && BlockAt (2, 1) && BlockAt (1, 2));
		Assert.Equal (3, NamedLike ("Block").Count (block => block.transform.position.y < 2.5f));
		Assert.Equal (1, Sounds ("put"));
		// Each colour has its own put effect: "Put K" for Green and "Put S" for Purple.
		Assert.NotNull (Named ("Put K(Clone)"));

		Put (Info.BlockColor.Purple, 0, -1);
		Assert.NotNull (Named ("Put S(Clone)"));
	}

	[Fact]
	public void AFullRowIsErasedScoresTenAndGivesBackALamp () {
		Ready ();
		// Waiting first for a lamp to go lets the erase's returned lamp show as 4 becoming 5.
		Until (() => Life == 4);
		OneLine ();
		Assert.Equal (10, Find<Manager> ().GetScore ());
		Assert.Equal (1, Sounds ("erase 1"));
		Assert.NotNull (Named ("+10(Clone)"));
		Assert.Equal ("+3", Text ("TimeTextEffect"));
		Assert.Equal (5, Life);
		// The Score text reaches 10 only after a second, and the erase clears row -2 alone,
		// keeping the red block at (2, -1).
		Do ("wait 1");
		Assert.Equal ("10", Text ("Score"));
		Assert.DoesNotContain (Enumerable.Range (-2, 5), x => BlockAt (x, -2));
		Assert.True (BlockAt (2, -1));
	}

	[Fact]
	public void APlacedBlockShrinksAndVanishesAfterTenSeconds () {
		Ready ();
		Put (Info.BlockColor.Purple, 0, 0);
		Do ("wait 5");
		// Halfway through its ten seconds, each placed purple block's scale lies between 0.4 and
		// 0.6.
		Assert.All (NamedLike ("Block Purple").Where (block => block.transform.position.y < 2.5f), block => Assert.InRange (block.transform.localScale.x, 0.4f, 0.6f));
		Do ("wait 5.2");
		Assert.DoesNotContain (new[] { -1, 0, 1 }, x => BlockAt (x, 0));
		// One vanish sound and one black smoke per block, with 1 s taken from the clock for each,
		// giving "-3".
		Assert.Equal (3, Sounds ("block vanish"));
		Assert.Equal (3, NamedLike ("Smoke Black").Length);
		Assert.Equal ("-3", Text ("TimeTextEffect"));
		// 15 s, less about 10.8 s of play and the 3 s of the blocks
		Assert.Equal ("2", Text ("Time"));
	}

	[Fact]
	public void TheClockRunsDownLampByLampUntilGameOver () {
		Ready ();
		Do ("wait 1");
		// After one second of the 15, Time reads between 12 and 14.
		Assert.InRange (int.Parse (Text ("Time")), 12, 14);
		Until (() => Life == 4);
		Assert.Equal (1, Sounds ("lose lamp"));
		Assert.Single (NamedLike ("Smoke White"));
		// One frame is waited after the lamp drop so the colour and volume changes have been
		// applied before they are read.
		Do ("wait 0.0333");
		Assert.All (NamedLike ("Lamp"), lamp => Assert.Equal ("Lamp Green", lamp.GetComponent<SpriteRenderer> ().sprite.name));
		Assert.All (NamedLike ("Guide Line"), line => Assert.Equal ("line green", line.GetComponent<SpriteRenderer> ().sprite.name));
		Assert.Equal (0.8f, Find<BGM_Manager> ().GetComponents<AudioSource> () [1].volume);
		Until (() => Life == 2);
		Do ("wait 0.0333");
		// At two lamps, the pinch source (index 7) plays at 0.5.
		Assert.Equal (0.5f, Find<InterFaceSound> ().GetComponents<AudioSource> () [7].volume);
		UntilGameOver ();
		Assert.Equal (0, Life);
		Assert.Equal (5, Sounds ("lose lamp"));
	}

	[Fact]
	public void GameOverStopsPlayAndANewBestRefillsTheLampsAndShowsHi () {
		Ready ();
		// 30 from two lines plus 10 for the row the next two pieces complete gives 40. This is the
		// only round above 30, so it is a new best whatever order the tests run in.
		TwoLines ();
		Put (Info.BlockColor.Purple, 0, 1);
		Put (Info.BlockColor.Blue, -2, 1);
		Assert.Equal (40, Find<Manager> ().GetScore ());
		// A press held over game over leaves a ghost up, so the next checks show game over removes
		// it along with the queue.
		Do ("down " + Cell (0, 0));
		Transform retry = Named ("RetryButton").transform;
		Transform cross = Named ("ReturnTitleButton").transform;
		Assert.Equal (0f, retry.rotation.z);

		UntilGameOver ();
		Assert.Equal (1, Sounds ("game over"));
		Assert.False (Find<InterFaceSound> ().GetComponents<AudioSource> () [7].isPlaying);
		Do ("wait 0.6");
		Assert.DoesNotContain (Engine.Objects (), obj => obj.GetComponent<SpriteRenderer> ()?.sortingLayerName == "ViewBlock");
		Assert.Null (Find<SubBlockLife> ());
		Assert.All (NamedLike ("Guide Line"), line => Assert.True (line.GetComponent<SpriteRenderer> ().color.a < 1));
		// About 0.6 s after game over, the retry button has turned and the cross is scaled to 0.8.
		Assert.NotEqual (0f, retry.rotation.z);
		Assert.Equal (0.8f, cross.localScale.x);

		// Three seconds later, the new best refills the lamps to five and shows the hi mark. Ten
		// more seconds clears the guide lines.
		Do ("wait 3");
		Assert.True (Find<Manager> ().GetNewRecord ());
		Assert.Equal (5, Life);
		Assert.True (Find<TimeRamp> ().hiObj.activeSelf);
		Assert.Equal (40, Find<Manager> ().GetHighScore ());
		Assert.Equal ("40", Text ("HighScore"));
		Do ("wait 10");
		Assert.Empty (NamedLike ("Guide Line"));
	}

	[Fact]
	public void RetryStartsGameAfresh () {
		Ready ();
		OneLine ();
		UntilGameOver ();
		// After game over, a tap at the retry point reloads Game in RESERVE with the score back to
		// 0.
		Tap (RetryPoint);
		Assert.Equal (1, Sounds ("retry"));
		Assert.Equal ("Game", Application.loadedLevelName);
		Assert.Equal (Manager.GameStats.RESERVE, Stats);
		Assert.Equal ("0", Text ("Score"));
		Assert.NotNull (Named ("Finger_Tap"));
	}

	[Fact]
	public void TheCrossGoesBackToTitleWithTheBestAndATapThereStartsAGame () {
		Ready ();
		UntilGameOver ();
		// A press alone on the cross, with no release, returns to Title. There, a release at the
		// centre starts a game straight into RESERVE.
		Do ("down " + CrossPoint);
		Assert.Equal (1, Sounds ("back to title"));
		Assert.Equal ("Title", Application.loadedLevelName);
		Assert.Equal (Find<Manager> ().GetHighScore ().ToString (), Text ("HighScore"));
		Do ("up 200 320");
		Assert.Equal ("Game", Application.loadedLevelName);
		Assert.Equal (Manager.GameStats.RESERVE, Stats);
	}

	[Fact]
	public void TheViewportKeepsFourHundredBySixHundredForty () {
		// The viewport keeps 400 by 640 pixels. An 800 by 640 screen gives width 400/800 = 0.5
		// centred at x 0.25. A 400 by 1280 screen gives height 640/1280 = 0.5 at y 0.25, whose
		// centre is pixel 640.
		Do ("size 800 640");
		Assert.Equal (new Rect (0.25f, 0, 0.5f, 1), Camera.main.rect);
		Do ("size 400 1280", "up 200 640");
		Assert.Equal ("Game", Application.loadedLevelName);
		Assert.Equal (new Rect (0, 0.25f, 1, 0.5f), Camera.main.rect);
	}

	[Fact]
	public void FieldShowsMovesAndRemovesATutorialGhostAndTellsCellColours () {
		Ready ();
		Put (Info.BlockColor.Green, 0, 0);
		Field field = Find<Field> ();
		Find<Sub1st> ().GetComponent<Info> ().SetNextPosition (Shape (Info.BlockColor.Purple));
		Do ("wait 0.1");
		// The ghost is built from Sub1st's purple shape at (0, -0.96). Its third offset (-1, 0)
		// puts ghost [2] at x -0.96.
		GameObject[] ghost = field.TutrialCriateViewGess (new GameObject[3], new Vector3 (0, -0.96f, 1));
		Assert.Equal (-0.96f, ghost [2].transform.position.x, 2);
		Assert.Equal (0.65f, ghost [0].GetComponent<SpriteRenderer> ().color.a);
		// Moving sets the position rather than adding to it: ghost [0] goes from y -0.96 to -1.92,
		// not -2.88.
		field.TutrialMoveViewGess (ghost, new Vector2 (0, -1.92f));
		Assert.Equal (-1.92f, ghost [0].transform.position.y, 2);
		field.TutrialDeleteViewGess (ghost);
		Do ("wait 0.0333");
		Assert.All (ghost, block => Assert.True (block == null));

		// GetColor takes cell coordinates. The green piece at (0, 0) covers (0, 1), and (3, 0)
		// lies off the field, so it gives Non and logs an error.
		Assert.Equal (Info.BlockColor.Green, field.GetColor (new Vector2 (0, 1)));
		Assert.Equal (Info.BlockColor.Non, field.GetColor (new Vector2 (3, 0)));
		Assert.True (Logged ("BlockColorChoicePosError"));
		// Once the block at (0, 1) runs out, its freed cell reads Black, not Non.
		Until (() => !BlockAt (0, 1));
		Assert.Equal (Info.BlockColor.Black, field.GetColor (new Vector2 (0, 1)));
	}
}
