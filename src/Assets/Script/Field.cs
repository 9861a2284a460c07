/*
 * Runs a 5x5 block board. In the RESERVE state, a release over the board's own collider moves the
 * manager to REDY. In PLAYING, a press spawns a translucent three-block preview that follows
 * drags, and a release over the board snaps the point to a cell and tries to place the piece
 * there. Placement checks each piece cell against the bounds and occupancy, instantiates blocks in
 * the next color, then clears full rows and columns, adding time and points by line count. Update
 * pulls each new shape and color from Sub1st while its flag is false, and a successful placement
 * sets that flag to true.
 */
using UnityEngine;

public class Field : MonoBehaviour {
	public GameObject subObj;

	public GameObject managerObj;

	public GameObject timeRampObj;

	public GameObject gameEffectObj;

	public GameObject timeTextEffectObj;

	private TimeTextEffect timeTextEffect;

	private InterFaceSound interFaceSound;

	/// <summary>
	/// Preview blocks for the piece being dragged, one per entry of subposition; they are created
	/// on press and destroyed on release or at game over.
	/// </summary>
	private GameObject[] viewGessObj = new GameObject[3];

	/// <summary>
	/// Placed blocks indexed [row, column]; a non-null entry marks an occupied cell, and both Check
	/// and the full-line checks rely only on this.
	/// </summary>
	private GameObject[,] fieldObj = new GameObject[5, 5];

	/// <summary>
	/// Blocks taken off the board by a line clear, kept at their cell until DeleteFieldBlock
	/// destroys them.
	/// </summary>
	private GameObject[,] fieldDustObj = new GameObject[5, 5];

	/// <summary>
	/// Color of each occupied cell, kept in step with fieldObj and reset to Non when its line is
	/// cleared.
	/// </summary>
	private Info.BlockColor[,] fieldColor = new Info.BlockColor[5, 5];

	//5*5のフィールド
	private bool viewBool = false;
	//描画フラグ
	private Vector2 viewPoint;
	//描画地点

	private Sub1st sub1st;

	private Manager manager;

	private Info info;

	private TimeRamp timeRamp;

	private GameEffect gameEffect;

	/// <summary>
	/// Offsets of the piece's three cells from the tapped cell; Start sets an L shape, and Update
	/// replaces it from Sub1st.
	/// </summary>
	private Vector2[] subposition = new Vector2[3];

	/// <summary>
	/// Last tapped cell, from -2 to 2 on each axis, reused by CheckAndDelete to place the
	/// line-clear effects.
	/// </summary>
	private Vector2 tapPointPosition = new Vector2(0, 0);

	/// <summary>
	/// World position of the first cell of the last placed piece, used as the base point for the
	/// clear and score effects.
	/// </summary>
	private Vector3 effectPosition = new Vector3(0, 0, 0);


	private AudioSource putBlockSound;
	private AudioSource eraseLineSound0;
	private AudioSource eraseLineSound1;
	private AudioSource eraseLineSound2;
	private AudioSource eraseLineSound3;

	void OnGUI(){
		Manager.GameStats state = manager.GetGameStats ();
		switch (state) {
		case Manager.GameStats.RESERVE:
			// Only a release whose point hits this object's own collider starts the round.
			if (Event.current.type == EventType.MouseUp) {
				Vector2 mousPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Collider2D[] hitCollider = Physics2D.OverlapPointAll (mousPosition);
				if (hitCollider.Length > 0) {
					foreach (Collider2D collider in hitCollider) {
						if (collider.gameObject == this.gameObject) {
							interFaceSound.SoundRedy ();
							manager.SetGameStats (Manager.GameStats.REDY);
						}
					}
				}
			}
			break;
		case Manager.GameStats.REDY:
			break;
		case Manager.GameStats.PLAYING:
			if (Event.current.type == EventType.MouseDown) {
				Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				CriateViewGess (new Vector3 (touchPosition.x,touchPosition.y,1.0f), subposition);
				ChangeAlpha (viewGessObj);
				viewBool = true;
			}
			// viewBool keeps a drag that had no press in PLAYING from moving preview entries that
			// were never created.
			if (viewBool == true && Event.current.type == EventType.MouseDrag) {
				Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				for (int i = 0; i < viewGessObj.Length; i++) {
					viewGessObj [i].transform.position = GetViewPosition (touchPosition, subposition [i]);
				}
			}
			if (Event.current.type == EventType.MouseUp) {
				Vector2 mousPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Collider2D[] hitCollider = Physics2D.OverlapPointAll (mousPosition);
				// The preview is removed on every release, whether or not the piece ends up
				// placed.
				DeleteViewGess ();
				if (hitCollider.Length > 0) {
					foreach (Collider2D collider in hitCollider) {
						if (collider.gameObject == this.gameObject) {
							// The world point is used as it stands, so cells are counted from the
							// world origin, with one fifth of the collider's size per cell.
							tapPointPosition = GetPosition (mousPosition, collider.bounds.extents);
							CheckAndPut (tapPointPosition, subposition);
							// Put sets info.relord, so the line check runs only after a successful
							// placement, and the flag is cleared for the next one.
							if (info.relord == true) {
								CheckAndDelete ();
								info.relord = false;
							}
						}
					}
				}
				viewBool = false;
			}
			break;
		}
	}
    /// <summary>
    /// Builds a translucent preview in the caller's array for a tutorial, using the current shape
    /// and color; the array needs at least as many entries as subposition.
    /// </summary>
    public GameObject[] TutrialCriateViewGess(GameObject[] tutrialViewGessObj, Vector3 point){
        TutrialCriateViewGess(tutrialViewGessObj, point, subposition);
        ChangeAlpha(tutrialViewGessObj);
        return tutrialViewGessObj;
    }
    /// <summary>
    /// Moves a tutorial preview so that block i sits at offset subposition[i] from point.
    /// </summary>
    public GameObject[] TutrialMoveViewGess(GameObject[] tutlialViewGessObj,Vector2 point){
        for(int i=0;i<tutlialViewGessObj.Length;i++){
            tutlialViewGessObj[i].transform.position = GetViewPosition(point, subposition[i]);
        }
        return tutlialViewGessObj;
    }
    public void TutrialDeleteViewGess(GameObject[] tutrialViewGessObj){
        foreach(GameObject gessObj in tutrialViewGessObj){
            Destroy(gessObj);
        }
    }
	/// <summary>
	/// Sets each sprite's alpha to 0.65 so previews read as translucent; every entry must carry a
	/// SpriteRenderer.
	/// </summary>
	private void ChangeAlpha(GameObject[] obj){
		for (int i = 0; i < obj.Length; i++) {
			SpriteRenderer sprite = obj [i].GetComponent<SpriteRenderer> ();
			Color color = sprite.color;
			color.a = 0.65f;
			sprite.color = color;
		}
	}

	/// <summary>
	/// A single blocked cell aborts with no sound or state change; on success it tells Sub1st and
	/// the manager that the piece was used.
	/// </summary>
	private void CheckAndPut(Vector2 position, Vector2[] sub){
		for (int i=0; i<sub.Length; i++) {
			if (Check (position, sub [i]) == true) {
				return;
			}
		}
		Put (position, sub);
		putBlockSound.Play ();
		sub1st.SetInfo(true);
		manager.SetPuted (true);

	}


	/// <summary>
	/// Returns true when the cell is blocked, either outside the grid or already filled. Offsets
	/// -2..2 map to indices 0..4: for position (1,2), sub (1,0) gives x=4 and y=4, which is free to
	/// check, while sub (0,1) gives y=5 and counts as blocked.
	/// </summary>
	private bool Check(Vector2 position, Vector2 sub){
		bool checker;
		int x = 2 + (int)position.x + (int)sub.x;
		int y = 2 + (int)position.y + (int)sub.y;
		if (x >= 0 && x < 5 && y >= 0 && y < 5) {
			if (fieldObj [y, x] != null) {
				checker = true; 
			} else {
				checker = false; 
			}
		} else {
			checker = true;
		}
		return checker;
	}

	/// <summary>
	/// Creates a block for each piece cell in the color from info, records it in both grids and
	/// switches on its BlockLife. The world position is the board position plus the cell offset
	/// times 0.96 spacing, scaled by the parent's local scale.
	/// </summary>
	private void Put(Vector2 position, Vector2[] subs){
		int x;
		int y;
		Vector3 viewPosition;
		GameObject parent = this.gameObject.transform.parent.gameObject;
		for (int i=0; i<subs.Length; i++) {
			x = 2 + (int)position.x + (int)(subs[i].x);
			y = 2 + (int)position.y + (int)(subs[i].y);
			viewPosition = this.transform.position + (Vector3)((position + subs[i]) * 0.96f);
			viewPosition.x= viewPosition.x * parent.transform.localScale.x;
			viewPosition.y= viewPosition.y * parent.transform.localScale.y;

			switch (info.GetNextColor ()) {
			case Info.BlockColor.Blue:
				fieldObj [y, x] = Instantiate (info.blockBlueObj, viewPosition, this.transform.rotation);
				fieldColor [y, x] = Info.BlockColor.Blue;
				break;
			case Info.BlockColor.Green:
				fieldObj [y, x] = Instantiate (info.blockGreenObj, viewPosition, this.transform.rotation);
				fieldColor [y, x] = Info.BlockColor.Green;
				break;
			case Info.BlockColor.Yellow:
				fieldObj [y, x] = Instantiate (info.blockYellowObj, viewPosition, this.transform.rotation);
				fieldColor [y, x] = Info.BlockColor.Yellow;
				break;
			case Info.BlockColor.Orange:
				fieldObj [y, x] = Instantiate (info.blockOrangeObj, viewPosition, this.transform.rotation);
				fieldColor [y, x] = Info.BlockColor.Orange;
				break;
			case Info.BlockColor.Red:
				fieldObj [y, x] = Instantiate (info.blockRedObj, viewPosition, this.transform.rotation);
				fieldColor [y, x] = Info.BlockColor.Red;
				break;
			case Info.BlockColor.Purple:
				fieldObj [y, x] = Instantiate (info.blockPurpleObj, viewPosition, this.transform.rotation);
				fieldColor [y, x] = Info.BlockColor.Purple;
				break;
			default:
				fieldObj [y, x] = Instantiate (info.blockBlackObj, viewPosition, this.transform.rotation);
				fieldColor [y, x] = Info.BlockColor.Black;
				break;
			}

			fieldObj[y, x].GetComponent<BlockLife>().SetLifeActive(true);
			info.relord = true;
			// The first cell's position anchors the placement effect and the later clear effects.
			if (i == 0) {
				effectPosition = viewPosition;
			}
		}
		// If the second and third offsets share a y, the S effect is turned 90 degrees; if they
		// share an x, it is not turned. Otherwise the K effect is used, and the signs of the
		// offsets pick its rotation: (1,0) and (0,1) give none.
		if (subs [1].y == subs [2].y) {
			gameEffect.S_Put (effectPosition, Quaternion.Euler (0f, 0f, 90f));
		} else if (subs [1].x == subs [2].x) {
			gameEffect.S_Put (effectPosition, transform.rotation);
		} else {
			if (subs [1].x >= 0 && subs [2].x >= 0) {
				if (subs [1].y >= 0 && subs [2].y >= 0) {
					gameEffect.K_Put (effectPosition, transform.rotation);
				} else {
					gameEffect.K_Put (effectPosition, Quaternion.Euler (0f, 0f, 270f));
				}
			}
			if (subs [1].x <= 0 && subs [2].x <= 0) {
				if (subs [1].y >= 0 && subs [2].y >= 0) {
					gameEffect.K_Put (effectPosition, Quaternion.Euler (0f, 0f, 90f));
				} else {
					gameEffect.K_Put (effectPosition, Quaternion.Euler (0f, 0f, 180f));
				}
			}
		}
	}

	/// <summary>
	/// Converts a world point to a cell offset on each axis; set is one fifth of the collider's
	/// full width or height, one cell.
	/// </summary>
	public Vector2 GetPosition(Vector2 tatchposition, Vector2 extents){
		Vector2 position = new Vector2(0.0f, 0.0f);
		Vector2 set = extents * 2.0f / 10.0f;
		position.x = SelectPosition (tatchposition.x, set.x);
		position.y = SelectPosition (tatchposition.y, set.y);
		return position;
	}

	/// <summary>
	/// Buckets value into -2..2 with cell size set: the open span (-set, set) gives 0, set up to
	/// 3*set gives 1, and beyond that gives 2. With set 1, value 2.5 gives 1, value 3 gives 2 and
	/// value -0.5 gives 0.
	/// </summary>
	public float SelectPosition(float value, float set){
		float point = 0.0f;
		if (value < set && value > -set) {
			point = 0.0f;
		} else {
			if (value >= set * 3.0f) {
				point = 2.0f;
			}else if (value >= set) {
				point = 1.0f;
			}
			if (value <= -(set * 3.0f)) {
				point = -2.0f;
			} else if (value <= -set) {
				point = -1.0f;
			}
		}
		return point;
	}

	/// <summary>
	/// Finds every full row and column before clearing any, so a block where a row and a column
	/// cross counts toward both. Each cleared line adds time and a time-text effect. The line count
	/// picks the sound, effect and score: 1, 2, 3 or 4 lines give 10, 30, 60 or 120 points, and a
	/// count above four matches no case.
	/// </summary>
	private void CheckAndDelete(){
		bool[] checkerW = new bool[5];
		bool[] checkerH = new bool[5];

		int eraseCount = 0;

		Vector3 effectPosition_new;

		// Clearing a row before this scan would leave a crossing column one block short, so it
		// would go undetected.
		for (int i = 0; i < 5; i++) {
			checkerW [i] = checkerH [i] = false;
			if (CheckLineW (i) == true) {
				checkerW [i] = true;
			}
			if (CheckLineH (i) == true) {
				checkerH [i] = true;
			}
		}

		for (int i = 0; i < 5; i++) {
			if (checkerW [i] == true) {
				Info.BlockColor[] colorSetW = new Info.BlockColor[5];
				DeliteLineW (i, colorSetW);
				eraseCount++;
				timeRamp.addTime ();
				timeTextEffect.AddTimeTextEffect ();
				effectPosition_new = effectPosition;
				// When the cleared row is not the tapped row, the effect moves to the row of the
				// piece cell lying in it; if none does, it keeps the anchor's height.
				if (tapPointPosition.y + 2 != i) {
					foreach (Vector2 subPosition in subposition) {
						if (tapPointPosition.y + 2 + subPosition.y == i) {
							effectPosition_new.y = (tapPointPosition.y + subPosition.y) * 0.96f;
						}
					}
				}
				gameEffect.eraseLineEffect_W (effectPosition_new, Quaternion.Euler (0.0f, 0.0f, 0.0f), colorSetW);

			}
			if (checkerH [i] == true) {
				Info.BlockColor[] colorSetH = new Info.BlockColor[5];
				DeliteLineH (i, colorSetH);
				eraseCount++;
				timeRamp.addTime ();
				timeTextEffect.AddTimeTextEffect ();
				effectPosition_new = effectPosition;
				// Same as for rows: the effect shifts to the column of the piece cell that lies in
				// the cleared column.
				if (tapPointPosition.x + 2 != i) {
					foreach (Vector2 subPosition in subposition) {
						if (tapPointPosition.x + 2 + subPosition.x == i) {
							effectPosition_new.x = (tapPointPosition.x + subPosition.x) * 0.96f;
						}
					}
				}
				gameEffect.eraseLineEffect_H (effectPosition_new, Quaternion.Euler (0.0f, 0.0f, 90.0f), colorSetH);
			}
		}
		switch (eraseCount) {
		case 0:
			return;
		case 1:
			eraseLineSound0.PlayOneShot (eraseLineSound0.clip);
			gameEffect.addEffect10 (effectPosition);
			manager.AddPoint (10);
			break;
		case 2:
			eraseLineSound1.PlayOneShot (eraseLineSound1.clip);
			gameEffect.addEffect30 (effectPosition);
			manager.AddPoint (30);
			break;
		case 3:
			eraseLineSound2.PlayOneShot (eraseLineSound2.clip);
			gameEffect.addEffect60 (effectPosition);
			manager.AddPoint (60);
			break;
		case 4:
			eraseLineSound3.PlayOneShot (eraseLineSound3.clip);
			gameEffect.addEffect120 (effectPosition);
			manager.AddPoint (120);
			break;
		}
	}

	/// <summary>
	/// True only when all five cells of row y are filled.
	/// </summary>
	private bool CheckLineW(int y){
		bool checker = false;
		int horizontalCount = 0;
		for (int x = 0; x < 5; x++) {
			if (fieldObj [y, x] != null) {
				horizontalCount += 1;
			}
		}
		if (horizontalCount == 5) {
			checker = true;
		}
		return checker;
	}
	private bool CheckLineH(int x){
		bool checker = false;
		int verticalCount = 0;
		for (int y = 0; y < 5; y++) {
			if (fieldObj [y, x] != null) {
				verticalCount += 1;
			}
		}
		if (verticalCount == 5) {
			checker = true;
		}
		return checker;
	}
	/// <summary>
	/// Empties row y: switches off each block's BlockLife, copies its color into set by column for
	/// the effect, and moves the object to the dust grid instead of destroying it.
	/// </summary>
	private void DeliteLineW(int y, Info.BlockColor[] set){
		for (int x = 0; x < 5; x++) {
			if (fieldObj [y, x] != null) {
				fieldObj [y, x].GetComponent<BlockLife>().SetLifeActive(false);
				set [x] = fieldColor [y, x];
				fieldColor [y, x] = Info.BlockColor.Non;
				fieldDustObj [y, x] = fieldObj [y, x];
				fieldObj [y, x] = null;
			}
		}
	}
	private void DeliteLineH(int x, Info.BlockColor[] set){
		for (int y = 0; y < 5; y++) {
			if (fieldObj [y, x] != null) {
				fieldObj [y, x].GetComponent<BlockLife>().SetLifeActive(false);
				set [y] = fieldColor [y, x];
				fieldColor [y, x] = Info.BlockColor.Non;
				fieldDustObj [y, x] = fieldObj [y, x];
				fieldObj [y, x] = null;
			}
		}
	}

	/// <summary>
	/// Offsets a point by a piece cell times 0.96 and the parent's scale at z 1, so the previews
	/// keep the same gaps as placed blocks.
	/// </summary>
	private Vector3 GetViewPosition(Vector2 position, Vector2 sub){
		Vector3 viewPosition;
		GameObject parent = this.gameObject.transform.parent.gameObject;
		viewPosition = new Vector3 (position.x, position.y, 1f);
		viewPosition.x += sub.x * 0.96f * parent.transform.localScale.x;
		viewPosition.y += sub.y * 0.96f * parent.transform.localScale.y;
		return viewPosition;
	}

	/// <summary>
	/// Creates one preview block per offset in the next color on the ViewBlock sorting layer; subs
	/// may have at most three entries, the size of viewGessObj.
	/// </summary>
	private void CriateViewGess(Vector2 position, Vector2[] subs){
		for (int i=0; i<subs.Length; i++) {
			Vector3 viewPosition = GetViewPosition (position, subs [i]);
				switch (info.GetNextColor ()) {
				case Info.BlockColor.Blue:
					viewGessObj [i] = Instantiate (info.blockBlueObj, viewPosition, this.transform.rotation);
					break;
				case Info.BlockColor.Green:
					viewGessObj [i] = Instantiate (info.blockGreenObj, viewPosition, this.transform.rotation);
					break;
				case Info.BlockColor.Yellow:
					viewGessObj [i] = Instantiate (info.blockYellowObj, viewPosition, this.transform.rotation);
					break;
				case Info.BlockColor.Orange:
					viewGessObj [i] = Instantiate (info.blockOrangeObj, viewPosition, this.transform.rotation);
					break;
				case Info.BlockColor.Red:
					viewGessObj [i] = Instantiate (info.blockRedObj, viewPosition, this.transform.rotation);
					break;
				case Info.BlockColor.Purple:
					viewGessObj [i] = Instantiate (info.blockPurpleObj, viewPosition, this.transform.rotation);
					break;
				default:
					viewGessObj [i] = Instantiate (info.blockBlackObj, viewPosition, this.transform.rotation);
					break;
				}
				viewGessObj [i].GetComponent<SpriteRenderer>().sortingLayerName = "ViewBlock";
		}
	}
	/// <summary>
	/// Same as CriateViewGess, but fills the caller's array instead of viewGessObj.
	/// </summary>
	private void TutrialCriateViewGess(GameObject[] tutrialviewGessObj,Vector2 position, Vector2[] subs){
		for (int i=0; i<subs.Length; i++) {
			Vector3 viewPosition = GetViewPosition (position, subs [i]);
			switch (info.GetNextColor ()) {
			case Info.BlockColor.Blue:
				tutrialviewGessObj [i] = Instantiate (info.blockBlueObj, viewPosition, this.transform.rotation);
				break;
			case Info.BlockColor.Green:
				tutrialviewGessObj [i] = Instantiate (info.blockGreenObj, viewPosition, this.transform.rotation);
				break;
			case Info.BlockColor.Yellow:
				tutrialviewGessObj [i] = Instantiate (info.blockYellowObj, viewPosition, this.transform.rotation);
				break;
			case Info.BlockColor.Orange:
				tutrialviewGessObj [i] = Instantiate (info.blockOrangeObj, viewPosition, this.transform.rotation);
				break;
			case Info.BlockColor.Red:
				tutrialviewGessObj [i] = Instantiate (info.blockRedObj, viewPosition, this.transform.rotation);
				break;
			case Info.BlockColor.Purple:
				tutrialviewGessObj [i] = Instantiate (info.blockPurpleObj, viewPosition, this.transform.rotation);
				break;
			default:
				tutrialviewGessObj [i] = Instantiate (info.blockBlackObj, viewPosition, this.transform.rotation);
				break;
			}
			tutrialviewGessObj [i].GetComponent<SpriteRenderer>().sortingLayerName = "ViewBlock";
		}
	}

	private void DeleteViewGess(){
		foreach (GameObject GessObj in viewGessObj) {
			Destroy (GessObj);
		}
	}

	/// <summary>
	/// Destroys the cleared block parked at offset pos and frees its dust slot; an empty slot is
	/// left alone. Each axis must be in -2..2 to index the grid.
	/// </summary>
	public void DeleteFieldBlock(Vector2 pos){
		Vector2 fildpos = new Vector2 (pos.x + 2.0f, pos.y + 2.0f);
		if (fieldDustObj [(int)(fildpos.y), (int)(fildpos.x)] != null) {
			Destroy (fieldDustObj [(int)(fildpos.y), (int)(fildpos.x)]);
			fieldDustObj [(int)(fildpos.y), (int)(fildpos.x)] = null;
		}
	}

	/// <summary>
	/// An empty cell has its color reset to Non first, which falls to the default branch and comes
	/// back as Black with a log line; a position off the board returns Non.
	/// </summary>
	public Info.BlockColor GetColor(Vector2 pos){
		Info.BlockColor color;
		Vector2 fildpos = new Vector2 (pos.x + 2.0f, pos.y + 2.0f);

		if (fildpos.x >= 0 && fildpos.x < 5.0f && fildpos.y >= 0 && fildpos.y < 5.0f) {
			if (fieldObj [(int)(fildpos.y), (int)(fildpos.x)] == null) {	//消えたブロックのマスは空き
				fieldColor [(int)(fildpos.y), (int)(fildpos.x)] = Info.BlockColor.Non;
			}
			switch (fieldColor [(int)(fildpos.y), (int)(fildpos.x)]) {
			case Info.BlockColor.Blue:
				color = Info.BlockColor.Blue;
				break;
			case Info.BlockColor.Green:
				color = Info.BlockColor.Green;
				break;
			case Info.BlockColor.Yellow:
				color = Info.BlockColor.Yellow;
				break;
			case Info.BlockColor.Orange:
				color = Info.BlockColor.Orange;
				break;
			case Info.BlockColor.Red:
				color = Info.BlockColor.Red;
				break;
			case Info.BlockColor.Purple:
				color = Info.BlockColor.Purple;
				break;
			default:
				color = Info.BlockColor.Black;
				Debug.Log("BlockColorChoiceError");
				Debug.Log("BlockColor = " + fieldColor[(int)(fildpos.y), (int)(fildpos.x)]);
				break;
			}
		} else {
			color = Info.BlockColor.Non;
			Debug.Log("BlockColorChoicePosError");
			Debug.Log("pos = " + pos);
		}
		return color;
	}



	/// <summary>
	/// Takes the five AudioSources on this object in order: placement, then clears of one to four
	/// lines. It then empties all grids and sets a starting L shape.
	/// </summary>
	void Start () {
		info = this.GetComponent<Info> ();
		sub1st = subObj.GetComponent<Sub1st> ();
		manager = managerObj.GetComponent<Manager> ();
		timeRamp = timeRampObj.GetComponent<TimeRamp> ();
		gameEffect = gameEffectObj.GetComponent<GameEffect> ();
        timeTextEffect = timeTextEffectObj.GetComponent<TimeTextEffect> ();
        GameObject interFaceSoundObj = GameObject.FindWithTag ("InterFaceSound");
		interFaceSound = interFaceSoundObj.GetComponent<InterFaceSound> ();

		AudioSource[] audioSource = this.gameObject.GetComponents<AudioSource> ();
		putBlockSound = audioSource [0];
		eraseLineSound0 = audioSource [1];
		eraseLineSound1 = audioSource [2];
		eraseLineSound2 = audioSource [3];
		eraseLineSound3 = audioSource [4];

		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 5; j++) {
				fieldObj[i, j] = null;
				fieldDustObj [i, j] = null;
				fieldColor [i, j] = Info.BlockColor.Non;
			}
		}

		subposition[0] = new Vector2(0, 0);
		subposition[1] = new Vector2(1, 0);
		subposition[2] = new Vector2(0, 1);

	}
	/// <summary>
	/// While Sub1st's flag is false, it copies the next shape and color every frame; once
	/// CheckAndPut sets the flag true, the shape stays fixed until Sub1st clears it.
	/// </summary>
	void Update () {
		Vector2[] subPointRe = new Vector2[subposition.Length];
		if (sub1st.GetInfo () == false) {
			subPointRe = sub1st.GetNextPosition ();
			info.SetNextColor (sub1st.GetNextColor ());
			for (int i = 0; i < subposition.Length; i++) {
				subposition [i] = subPointRe [i];
			}
		}

		// At game over, any preview still on screen is destroyed.
		if (manager.GetGameStats () == Manager.GameStats.GAMEOVER) {
			foreach (GameObject GessObj in viewGessObj) {
				if (GessObj != null) {
					Destroy (GessObj);
				}
			}
		}
	}

}
