/*
 * Checks the rules that the jobs rest on: how a world point maps to a field cell, refusing a piece
 * over a taken or off-field cell, scoring and erase effects for full lines, blocks that run out
 * freeing their cells, the best score across rounds, and how the pinch and game tune volumes
 * follow the lamp count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on
public class Rules : Play {

	[Fact]
	public void ThePointGivesTheCellUnderIt () {
		Do ("up 200 320");
		Field field = Find<Field> ();
		Vector2 extents = field.GetComponent<BoxCollider2D> ().bounds.extents;
		// Cells are 0.96 wide, so the points test each side of the ±0.48 and ±1.44 boundaries. For
		// example, 1.43 / 0.96 ≈ 1.49 gives cell 1, and 1.45 / 0.96 ≈ 1.51 gives cell 2. The y
		// axis uses the negated points, so both axes and both signs are checked.
		float[] points = { -2.4f, -1.45f, -1.43f, -0.49f, -0.47f, 0.47f, 0.49f, 1.43f, 1.45f, 2.4f };
		float[] cells = { -2, -2, -1, -1, 0, 0, 1, 1, 2, 2 };
		for (int i = 0; i < points.Length; i++) {
			Vector2 cell = field.GetPosition (new Vector2 (points [i], -points [i]), extents);
			Assert.Equal (cells [i], cell.x);
			Assert.Equal (-cells [i], cell.y);
		}
	}

	[Fact]
	public void APieceOverATakenCellOrOffTheFieldIsNotPut () {
		Ready ();
		Put (Info.BlockColor.Purple, 0, 0);
		Vector2[] queued = Find<Sub2nd> ().GetComponent<Info> ().GetNextPosition ();

		// Blue at (1, 1) would overlap the purple row at (-1..1, 0), and purple at (2, 2) would
		// put a block at (3, 2) off the field. Neither plays a put sound, uses up the queue or
		// adds blocks.
		Put (Info.BlockColor.Blue, 1, 1);
		Put (Info.BlockColor.Purple, 2, 2);
		Assert.Equal (1, Sounds ("put"));
		Assert.Same (queued, Find<Sub2nd> ().GetComponent<Info> ().GetNextPosition ());
		Assert.Equal (3, NamedLike ("Block").Count (block => block.transform.position.y < 2.5f));
	}

	[Fact]
	public void TwoLinesAtOnceScoreThirtyAndSixSeconds () {
		Ready ();
		TwoLines ();
		Assert.Equal (30, Find<Manager> ().GetScore ());
		Assert.Equal (1, Sounds ("erase 2"));
		Assert.NotNull (Named ("+30(Clone)"));
		Assert.Equal ("+6", Text ("TimeTextEffect"));

		// each line's effects take its own blocks' colours: green at (2, -2), blue at (2, -1)
		for (int frame = 0; frame < 30; frame++) {
			foreach (GameObject effect in NamedLike ("Erase")) {
				Vector2 cell = effect.GetComponent<EraseEffectStats> ().GetNowPos ();
				if (cell.x == 2)
					Assert.Contains (cell.y == -2 ? "Green" : "Blue", effect.name);
			}
			Do ("wait 0.0333");
		}
	}

	[Fact]
	public void TheEraseEffectsRemoveEveryClearedBlock () {
		Ready ();
		OneLine ();
		// Just after the line fills, its blocks are still there. They go only as the effects pass
		// over them.
		Assert.NotNull (Named ("Erase Edge Red(Clone)"));
		Assert.True (BlockAt (-2, -2));
		Erasing (true);
		Assert.DoesNotContain (Enumerable.Range (-2, 5), x => BlockAt (x, -2));

		Put (Info.BlockColor.Blue, -2, 1);
		Put (Info.BlockColor.Yellow, -2, -1);
		Assert.NotNull (Named ("Erase Center Yellow(Clone)"));
		// Column -2 is filled and erased the same way, with blocks beside it at (-1, -1) and (2,
		// -1) kept.
		Erasing (false);
		Assert.DoesNotContain (Enumerable.Range (-2, 5), y => BlockAt (-2, y));
		Assert.True (BlockAt (-1, -1) && BlockAt (2, -1));
	}

	// for a second, each effect stands on the cell of row -2 or column -2 that it erases
	void Erasing (bool row) {
		for (int frame = 0; frame < 30; frame++) {
			foreach (GameObject effect in NamedLike ("Erase")) {
				Vector2 cell = effect.GetComponent<EraseEffectStats> ().GetNowPos ();
				Assert.Equal (-2, row ? cell.y : cell.x);
				// Each effect's world position is its cell times 0.96, to two decimal places.
				Assert.Equal (cell.x * 0.96f, effect.transform.position.x, 2);
				Assert.Equal (cell.y * 0.96f, effect.transform.position.y, 2);
			}
			Do ("wait 0.0333");
		}
	}

	[Fact]
	public void ABlockThatRunsOutFreesItsCellAndCostsTheClock () {
		Ready ();
		Put (Info.BlockColor.Purple, 0, 0);
		// The purple blocks' run-out, with its clock cost, has brought the lamps down to one by
		// the time the cells are free again.
		Until (() => !BlockAt (0, 0));
		Do ("wait 0.1");
		Assert.Equal (1, Life);

		// The freed cells take a new piece in the same place.
		Put (Info.BlockColor.Purple, 0, 0);
		Assert.Equal (2, Sounds ("put"));
		Assert.True (BlockAt (-1, 0) && BlockAt (0, 0) && BlockAt (1, 0));
	}

	[Fact]
	public void ASecondRoundBelowTheBestIsNoRecord () {
		Ready ();
		OneLine ();
		UntilGameOver ();
		int best = Find<Manager> ().GetHighScore ();
		// The best carries over from earlier rounds or tests, so it is at least OneLine's 10. The
		// second round scores nothing below it.
		Assert.True (best >= 10);

		Tap (RetryPoint);
		Do ("up " + Cell (0, 0), "wait 3");
		UntilGameOver ();
		Do ("wait 3");
		Assert.False (Find<Manager> ().GetNewRecord ());
		// With no new best, the hi mark stays hidden and the lamps are not refilled from 0.
		Assert.False (Find<TimeRamp> ().hiObj.activeSelf);
		Assert.Equal (0, Life);
		Assert.Equal (best, Find<Manager> ().GetHighScore ());
	}

	[Fact]
	public void ThePinchSoundGrowsLouderAsLampsGo () {
		Ready ();
		AudioSource pinch = Find<InterFaceSound> ().GetComponents<AudioSource> () [7];
		int[] lamps = { 4, 3, 2, 1 };
		// The pinch source plays even at four lamps, at volume 0, and grows to 0.25, 0.5 and 1 as
		// lamps go. Each value is read one frame after the drop.
		float[] volumes = { 0, 0.25f, 0.5f, 1 };
		for (int i = 0; i < lamps.Length; i++) {
			Until (() => Life == lamps [i]);
			Do ("wait 0.0333");
			Assert.Equal (volumes [i], pinch.volume);
			Assert.True (pinch.isPlaying);
		}
	}

	[Fact]
	public void TheGameTuneFollowsTheLampsAndTheTitleTuneComesBack () {
		Ready ();
		BGM_Manager bgm = Find<BGM_Manager> ();
		AudioSource[] tunes = bgm.GetComponents<AudioSource> ();
		Assert.False (tunes [0].isPlaying);
		Assert.True (tunes [1].isPlaying);
		// Source 1 carries the game tune, at the volumes set on the manager for five, four and
		// three lamps. Source 0, the title tune, is silent during play.
		float[] volumes = { bgm.volume_life5, bgm.volume_life4, bgm.volume_life3 };
		for (int i = 0; i < volumes.Length; i++) {
			Until (() => Life == 5 - i);
			Do ("wait 0.0333");
			Assert.Equal (volumes [i], tunes [1].volume);
		}

		UntilGameOver ();
		int titleTunes = Sounds ("title tune");
		// Returning by the cross logs the title tune once more and swaps which source plays.
		Do ("down " + CrossPoint);
		Assert.Equal (titleTunes + 1, Sounds ("title tune"));
		Assert.True (tunes [0].isPlaying);
		Assert.False (tunes [1].isPlaying);
	}
}
