/*
 * Registers two scene builders with the engine and loads Title. Each builder makes GameObjects
 * through small helpers, adds the game's scripts and fills their public fields as a scene file
 * would. Prefabs come from Engine.Prefab and get a sprite named after them. Effect prefabs also
 * get an Animator whose timed events call their scripts. Targets links the erase effects by colour
 * through reflection, so the order of colors ties lamps, erase prefabs and field names together.
 */
using UnityEngine;

// The Title and Game scenes and their prefabs, built in code as the editor would hold them.
// Art and sounds are named blanks.
public static class Scenes {

	/// <summary>
	/// Every frame the example advances is this long, and Commands turns waited seconds into frames
	/// with it.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	/// <summary>
	/// Index order matters: 0 Blue through 5 Purple matches the first six blockColors, the lamps
	/// (first five) and the per-colour effect fields set below.
	/// </summary>
	static readonly string[] colors = { "Blue", "Green", "Yellow", "Orange", "Red", "Purple" };

	//エンジンの起動: シーンを登録してTitleを読む
	public static void Start () {
		Engine.Reset ();
		// Both builders are registered before the LoadLevel call below names Title.
		Engine.Scene ("Title", Title);
		Engine.Scene ("Game", Game);
		Application.LoadLevel ("Title");
		// One frame runs before Start returns, ahead of any typed command.
		Engine.Frame (FrameTime);
	}

	static void Title () {
		MainCamera ();
		GameObject managerObj = Make ("Manager", 0, 0, "Manager");
		managerObj.AddComponent<Manager> ();
		// This HighScore text is given the scene's Manager object, found by no lookup of its own.
		Text ("HighScore", 0, 1, "").gameObject.AddComponent<HighScore> ().managerObj = managerObj;
		Text ("TAP", 0, -2, "TAP").gameObject.AddComponent<AlphaRevers3DText> ();

		//シーンをまたぐオブジェクトは最初の一度だけ
		if (GameObject.FindWithTag ("InterFaceSound") == null) {
			// Sounds adds one AudioSource per clip name in the order given, eight here.
			Sounds (Make ("InterFaceSound", 0, 0, "InterFaceSound"), "tap title", "back to title", "ready", "retry", "count", "start", "game over", "pinch").AddComponent<InterFaceSound> ();
			BGM_Manager bgm = Sounds (Make ("BGM_Manager", 0, 0), "title tune", "game tune").AddComponent<BGM_Manager> ();
			// Volumes fall by 0.2 per lost life, from 1 at five lives to 0.2 at one.
			bgm.volume_main = 1f;
			bgm.volume_life5 = 1f;
			bgm.volume_life4 = 0.8f;
			bgm.volume_life3 = 0.6f;
			bgm.volume_life2 = 0.4f;
			bgm.volume_life1 = 0.2f;
			Make ("AspectManager", 0, 0).AddComponent<AspectManager> ();
		}
	}

	static void Game () {
		MainCamera ();
		GameObject managerObj = Make ("Manager", 0, 0, "Manager");
		managerObj.AddComponent<Manager> ();

		// Seven blocks: the six colours plus Black at index 6.
		GameObject[] blocks = new GameObject[7];
		string[] blockColors = { "Blue", "Green", "Yellow", "Orange", "Red", "Purple", "Black" };
		for (int i = 0; i < blocks.Length; i++) {
			blocks [i] = Prefab ("Block " + blockColors [i]);
			BlockLife life = blocks [i].AddComponent<BlockLife> ();
			// The target is the prefab itself; Instantiate maps references inside the copied tree
			// to the copy, so each clone's BlockLife points at that clone.
			life.target = blocks [i];
			life.fadeTime = 10f;
		}
		// Five lamps, Blue to Red; Purple has none.
		GameObject[] lamps = new GameObject[5];
		for (int i = 0; i < lamps.Length; i++)
			lamps [i] = Prefab ("Lamp " + colors [i]);

		//フィールド
		GameObject stage = Make ("Stage", 0, 0);
		GameObject fieldObj = Make ("Field", 0, 0, "Field");
		fieldObj.transform.parent = stage.transform;
		Field field = fieldObj.AddComponent<Field> ();
		// Blocks fills Info with the seven block prefabs in the same index order.
		Blocks (fieldObj.AddComponent<Info> (), blocks);
		// Five AudioSources in order: put, then erase 1 to 4.
		Sounds (fieldObj, "put", "erase 1", "erase 2", "erase 3", "erase 4");
		// In the stub BoxCollider2D the extents are half the size times the scale, so points
		// within ±2.4 of the origin hit the field.
		fieldObj.AddComponent<BoxCollider2D> ().size = new Vector2 (4.8f, 4.8f);

		//Next: 1番目、2番目、3番目
		GameObject sub1Obj = Sub ("Sub1st", -1.2f, 3.6f, 0.5f, blocks);
		GameObject sub2Obj = Sub ("Sub2nd", 0.6f, 3.6f, 0.35f, blocks);
		GameObject sub3Obj = Sub ("Sub3rd", 1.8f, 3.6f, 0.35f, blocks);
		// Sub1st knows Sub2nd's object and Sub2nd knows Sub3rd's, forming a chain that ends at
		// Sub3rd.
		sub1Obj.AddComponent<Sub1st> ().subObj = sub2Obj;
		sub2Obj.AddComponent<Sub2nd> ().subObj = sub3Obj;
		sub3Obj.AddComponent<Sub3rd> ();

		//エフェクト
		GameObject effectObj = Make ("GameEffect", 0, 0, "GameEffect");
		GameEffect effect = effectObj.AddComponent<GameEffect> ();
		effect.fieldObj = fieldObj;
		// Each Effect prefab fires OnAnimationFinish 0.5 s after it starts.
		effect.destroySmokeWhiteObj = Effect ("Smoke White");
		effect.destroySmokeBlackObj = Effect ("Smoke Black");
		effect.S_PutObj = Effect ("Put S");
		effect.K_PutObj = Effect ("Put K");
		effect.add10Obj = Effect ("+10");
		effect.add30Obj = Effect ("+30");
		effect.add60Obj = Effect ("+60");
		effect.add120Obj = Effect ("+120");
		// One slot per colour index, six in each array.
		GameObject[] center = new GameObject[6], edge = new GameObject[6], contenue = new GameObject[6], end = new GameObject[6];
		for (int i = 0; i < colors.Length; i++) {
			// Center, edge and continue prefabs fire OnAnimationInstantiate at 0.1 s. End prefabs
			// fire OnAnimationDeleteFieldBlock instead. All of them then fire OnAnimationFinish at
			// 0.2 s.
			center [i] = Erase<InsNewAnimStart_Center> ("Erase Center " + colors [i], "OnAnimationInstantiate");
			edge [i] = Erase<InsNewAnimStart_Edge> ("Erase Edge " + colors [i], "OnAnimationInstantiate");
			contenue [i] = Erase<InsNewAnimContenue> ("Erase Contenue " + colors [i], "OnAnimationInstantiate");
			end [i] = Erase<InsNewAnimEnd> ("Erase End " + colors [i], "OnAnimationDeleteFieldBlock");
		}
		// Only center, edge and continue scripts get targets. Each points at the continue and end
		// prefab of every colour, so a continue prefab leads to further continue prefabs.
		foreach (GameObject[] erase in new[] { center, edge, contenue }) {
			foreach (GameObject obj in erase)
				Targets (obj, contenue, end);
		}
		// GameEffect holds only the center and edge prefabs; continue and end are reached through
		// their targets.
		effect.eraseLineStartCenterBluleObj = center [0];
		effect.eraseLineStartEdgeBlueObj = edge [0];
		effect.eraseLineStartCenterGreenObj = center [1];
		effect.eraseLineStartEdgeGreenObj = edge [1];
		effect.eraseLineStartCenterYellowObj = center [2];
		effect.eraseLineStartEdgeYellowObj = edge [2];
		effect.eraseLineStartCenterOrangeObj = center [3];
		effect.eraseLineStartEdgeOrangeObj = edge [3];
		effect.eraseLineStartCenterRedObj = center [4];
		effect.eraseLineStartEdgeRedObj = edge [4];
		effect.eraseLineStartCenterPurpleObj = center [5];
		effect.eraseLineStartEdgePurpleObj = edge [5];
		effect.fieldGuideLineObj = Prefab ("Guide Line");
		effect.fieldGuideLineObj.AddComponent<FieldGuideLine> ();
		// The guide line fires OnAnimationFin at 0.5 s.
		effect.fieldGuideLineObj.AddComponent<Animator> ().events = new[] { (0.5f, "OnAnimationFin") };
		effect.fieldGuideLineBlueSprite = new Sprite { name = "line blue" };
		effect.fieldGuideLineGreenSprite = new Sprite { name = "line green" };
		effect.fieldGuideLineYellowSprite = new Sprite { name = "line yellow" };
		effect.fieldGuideLineOrangeSprite = new Sprite { name = "line orange" };
		effect.fieldGuideLineRedSprite = new Sprite { name = "line red" };
		effect.fieldGuideLinePurpleSprite = new Sprite { name = "line purple" };

		GameObject soundObj = Sounds (Make ("GameSound", 0, 0, "GameSound"), "block vanish", "lose lamp");
		soundObj.AddComponent<GameSound> ();
		TextMesh timeText = Text ("TimeTextEffect", 2.2f, 2.9f, "");
		timeText.gameObject.tag = "TimeTextEffect";
		// The same object is also tagged TimeTextEffect and handed to the Field below.
		timeText.gameObject.AddComponent<TimeTextEffect> ().fadeTime = 1f;

		//時間のランプ
		GameObject timeRampObj = Make ("TimeRamp", 0, -2.9f, "TimeRamp");
		// Five children spaced 0.8 apart at x = -1.6, -0.8, 0, 0.8, 1.6.
		for (int i = 0; i < 5; i++)
			Make ("Ramp " + i, -1.6f + 0.8f * i, -2.9f).transform.parent = timeRampObj.transform;
		TimeRamp timeRamp = timeRampObj.AddComponent<TimeRamp> ();
		timeRamp.gameEffectObj = effectObj;
		timeRamp.gameSoundObj = soundObj;
		timeRamp.managerObj = managerObj;
		timeRamp.LightColorBlue = lamps [0];
		timeRamp.LightColorGreen = lamps [1];
		timeRamp.LightColorYellow = lamps [2];
		timeRamp.LightColorOrange = lamps [3];
		timeRamp.LightColorRed = lamps [4];
		timeRamp.timeValueObj = Text ("Time", -2.2f, 2.9f, "").gameObject;
		timeRamp.hiObj = Text ("hi", 0, 1, "hi").gameObject;
		// The hi text starts inactive.
		timeRamp.hiObj.SetActive (false);
		timeRamp.timeRimit = 15f;
		timeRamp.penalty = 1f;
		timeRamp.readyAllTime = 2.5f;

		// These references are set only after every object they name has been made.
		field.subObj = sub1Obj;
		field.managerObj = managerObj;
		field.timeRampObj = timeRampObj;
		field.gameEffectObj = effectObj;
		field.timeTextEffectObj = timeText.gameObject;

		Text ("Score", -2.2f, 4.6f, "").gameObject.AddComponent<Score> ().managerObj = managerObj;
		Text ("HighScore", 2.2f, 4.6f, "").gameObject.AddComponent<HighScore> ().managerObj = managerObj;
		Make ("Finger_Tap", 0, -1).AddComponent<Finger_Tap> ();

		//ゲームオーバー時のボタン
		GameObject retry = Button ("RetryButton", -1.5625f);
		retry.AddComponent<RetryButton> ().ManagerObj = managerObj;
		retry.AddComponent<RetryCircle> ().managerObj = managerObj;
		GameObject returnTitle = Button ("ReturnTitleButton", 1.5625f);
		returnTitle.AddComponent<ReturnTitleButton> ().ManagerObj = managerObj;
		ReturnCross cross = returnTitle.AddComponent<ReturnCross> ();
		cross.managerObj = managerObj;
		cross.ScaleTime = 0.5f;
	}

	/// <summary>
	/// Objects made here are untagged unless a tag is passed, and they sit at z = 0.
	/// </summary>
	static GameObject Make (string name, float x, float y, string tag = "Untagged") {
		GameObject obj = new GameObject (name);
		obj.tag = tag;
		obj.transform.position = new Vector3 (x, y, 0);
		return obj;
	}

	static void MainCamera () {
		GameObject cameraObj = Make ("Main Camera", 0, 0, "MainCamera");
		// The camera is moved back to z = -10 after Make placed it at 0. An orthographicSize of 5
		// shows 10 world units of height.
		cameraObj.transform.position = new Vector3 (0, 0, -10);
		cameraObj.AddComponent<Camera> ().orthographicSize = 5;
	}

	static TextMesh Text (string name, float x, float y, string text) {
		TextMesh textMesh = Make (name, x, y).AddComponent<TextMesh> ();
		textMesh.text = text;
		return textMesh;
	}

	/// <summary>
	/// Clips are only named. The AudioSources keep the order given, which GetComponents returns.
	/// </summary>
	static GameObject Sounds (GameObject obj, params string[] clips) {
		foreach (string clip in clips)
			obj.AddComponent<AudioSource> ().clip = new AudioClip { name = clip };
		return obj;
	}

	static GameObject Prefab (string name) {
		GameObject obj = Engine.Prefab (name);
		obj.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = name };
		return obj;
	}

	static GameObject Effect (string name) {
		GameObject obj = Prefab (name);
		obj.AddComponent<DestroyAnimeFin> ();
		obj.AddComponent<Animator> ().events = new[] { (0.5f, "OnAnimationFinish") };
		return obj;
	}

	/// <summary>
	/// AddComponent needs a parameterless constructor, hence new().
	/// </summary>
	static GameObject Erase<T> (string name, string firstEvent) where T : MonoBehaviour, new() {
		GameObject obj = Prefab (name);
		obj.AddComponent<T> ();
		obj.AddComponent<EraseEffectStats> ();
		obj.AddComponent<Animator> ().events = new[] { (0.1f, firstEvent), (0.2f, "OnAnimationFinish") };
		return obj;
	}

	//消去エフェクトの次とおわりを色ごとに
	static void Targets (GameObject obj, GameObject[] contenue, GameObject[] end) {
		// This is the first MonoBehaviour, the T that Erase added before EraseEffectStats.
		MonoBehaviour script = obj.GetComponent<MonoBehaviour> ();
		for (int i = 0; i < colors.Length; i++) {
			// The lookup finds public fields such as targetContenueBlue. A script missing one gets
			// null here and the SetValue call throws.
			script.GetType ().GetField ("targetContenue" + colors [i]).SetValue (script, contenue [i]);
			System.Reflection.FieldInfo endField = script.GetType ().GetField ("targetEnd" + colors [i]);
			// A targetEnd field is optional and skipped when absent.
			if (endField != null)
				endField.SetValue (script, end [i]);
		}
	}

	static void Blocks (Info info, GameObject[] blocks) {
		info.blockBlueObj = blocks [0];
		info.blockGreenObj = blocks [1];
		info.blockYellowObj = blocks [2];
		info.blockOrangeObj = blocks [3];
		info.blockRedObj = blocks [4];
		info.blockPurpleObj = blocks [5];
		info.blockBlackObj = blocks [6];
	}

	static GameObject Sub (string name, float x, float y, float scale, GameObject[] blocks) {
		GameObject parent = Make (name + " Frame", x, y);
		GameObject sub = Make (name, x, y);
		// Only the child is scaled; the frame keeps scale 1. Parenting after positioning keeps
		// both at (x, y).
		sub.transform.localScale = new Vector3 (scale, scale, 1);
		sub.transform.parent = parent.transform;
		Blocks (sub.AddComponent<Info> (), blocks);
		return sub;
	}

	static GameObject Button (string name, float x) {
		GameObject button = Make (name, x, -3.75f);
		// The renderer has no sprite.
		button.AddComponent<SpriteRenderer> ();
		button.AddComponent<BoxCollider2D> ();
		return button;
	}
}
