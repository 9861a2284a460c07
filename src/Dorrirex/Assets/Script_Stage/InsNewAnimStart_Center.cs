/*
 * This handles the middle step of a block-erase effect. When OnAnimationInstantiate runs, it
 * deletes the field block at the current grid position and spawns two effect pieces, one on each
 * side along the row ("W") or the column ("H"). Each piece is either a Contenue prefab, which
 * keeps spreading, or an End prefab. The choice depends on where the current cell sits, and
 * SetColor picks the colored variant. The new pieces copy the start position, pattern and color
 * set from this object's EraseEffectStats, and OnAnimationFinish destroys this object.
 */
using UnityEngine;

public class InsNewAnimStart_Center : MonoBehaviour {

	public GameObject targetContenueBlue;
	/// <summary>
	/// Holds the prefab from the latest SetColor call with type Contenue and is shared between both
	/// spawns, so SetColor must run just before each Instantiate that uses it.
	/// </summary>
	private GameObject targetContenue;
	public GameObject targetEndBlue;
	private GameObject targetEnd;
	public GameObject targetContenueGreen;
	public GameObject targetEndGreen;
	public GameObject targetContenueYellow;
	public GameObject targetEndYellow;
	public GameObject targetContenueOrange;
	public GameObject targetEndOrange;
	public GameObject targetContenueRed;
	public GameObject targetEndRed;
	public GameObject targetContenuePurple;
	public GameObject targetEndPurple;
	private GameObject fieldObj;
	private Field field;
	private EraseEffectStats stats;

	public void OnAnimationInstantiate()
	{
		Vector3 pos = transform.position;
		Quaternion rotate = transform.rotation;
		// This is a grid coordinate relative to the middle cell; Start sets it to the start
		// position.
		Vector2 patternVector = stats.GetNowPos ();

		Vector2 posR = patternVector;
		Vector2 posL = patternVector;
		GameObject objR = null;
		GameObject objL = null;
		field.DeleteFieldBlock (stats.GetNowPos ());

		if (stats.GetPattern () == "W") {
			// For "W", the piece tracked at posR moves toward negative x and the one at posL
			// toward positive x; for example, now (0,0) gives posR (-1,0) and posL (1,0).
			posR += new Vector2 (-1, 0);
			posL += new Vector2 (1, 0);
		} else if (stats.GetPattern () == "H") {
			posR += new Vector2 (0, -1);
			posL += new Vector2 (0, 1);
		}

		// A coordinate of 0 on the pattern's axis is the middle cell, which has further cells on
		// both sides.
		if((patternVector.x == 0 && stats.GetPattern () == "W")
			|| (patternVector.y == 0 && stats.GetPattern () == "H")){
			//どちらもコンテニュー

			SetColor (posR, "Contenue");
			// 0.96 world units is the offset for one cell, and the second piece is turned 180
			// degrees so that it faces the opposite way.
			pos += transform.TransformDirection (Vector3.left) * 0.96f;
			objR = Instantiate (targetContenue, pos, rotate);
			// pos is reset so that the second offset is measured from this object and not from the
			// first piece.
			pos = transform.position;
			SetColor (posL, "Contenue");
			pos += transform.TransformDirection (Vector3.right) * 0.96f;
			rotate = rotate * Quaternion.Euler (0, 0, 180);
			objL = Instantiate (targetContenue, pos, rotate);

		}else if(stats.GetPattern () == "W"){//横向き
			// At x = -1 the neighbour at -2 is the last cell on that side, so it gets an End piece
			// while the other side continues; x = 1 mirrors this.
			if (patternVector.x <= -1f) {
				SetColor (posR, "End");
				pos += transform.TransformDirection (Vector3.left) * 0.96f;
				objR = Instantiate (targetEnd, pos, rotate);
				pos = transform.position;
				SetColor (posL, "Contenue");
				pos += transform.TransformDirection (Vector3.right) * 0.96f;
				rotate = rotate * Quaternion.Euler (0, 0, 180);
				objL = Instantiate (targetContenue, pos, rotate);
			} else if (patternVector.x >= 1f) {
				SetColor (posR, "Contenue");
				pos += transform.TransformDirection (Vector3.left) * 0.96f;
				objR = Instantiate (targetContenue, pos, rotate);
				pos = transform.position;
				SetColor (posL, "End");
				pos += transform.TransformDirection (Vector3.right) * 0.96f;
				rotate = rotate * Quaternion.Euler (0, 0, 180);
				objL = Instantiate (targetEnd, pos, rotate);
			}
		}else if(stats.GetPattern() == "H"){
			if (patternVector.y <= -1f) {
				SetColor (posR, "End");
				pos += transform.TransformDirection (Vector3.left) * 0.96f;
				objR = Instantiate (targetEnd, pos, rotate);
				pos = transform.position;
				SetColor (posL, "Contenue");
				pos += transform.TransformDirection (Vector3.right) * 0.96f;
				rotate = rotate * Quaternion.Euler (0, 0, 180);
				objL = Instantiate (targetContenue, pos, rotate);
			} else if (patternVector.y >= 1f) {
				SetColor (posR, "Contenue");
				pos += transform.TransformDirection (Vector3.left) * 0.96f;
				objR = Instantiate (targetContenue, pos, rotate);
				pos = transform.position;
				SetColor (posL, "End");
				pos += transform.TransformDirection (Vector3.right) * 0.96f;
				rotate = rotate * Quaternion.Euler (0, 0, 180);
				objL = Instantiate (targetEnd, pos, rotate);
			}
		}

		// The piece tracked at posR gets direction "L" and the piece at posL gets "R", matching
		// the sides where they were spawned.
		EraseEffectStats statsR = objR.GetComponent<EraseEffectStats> ();
		statsR.SetNowPos (posR);
		statsR.SetStartPos (stats.GetStartPos ());
		statsR.SetPattern (stats.GetPattern ());
		statsR.SetDirection ("L");
		statsR.SetColorSet (stats.GetColorSet ());
		EraseEffectStats statsL = objL.GetComponent<EraseEffectStats> ();
		statsL.SetNowPos (posL);
		statsL.SetStartPos (stats.GetStartPos ());
		statsL.SetPattern (stats.GetPattern ());
		statsL.SetDirection ("R");
		statsL.SetColorSet (stats.GetColorSet ());
	}

	/// <summary>
	/// This destroys only this object; the pieces it spawned are separate objects and stay.
	/// </summary>
	private void OnAnimationFinish()
	{
		Destroy (this.gameObject);
	}

	/// <summary>
	/// This turns a grid position into a color-set index by adding 2 on the pattern's axis, so
	/// positions -2 to 2 address indices 0 to 4; for example, posL (1,0) under "W" reads index 3.
	/// It then stores the matching prefab in targetContenue or targetEnd, depending on type, and
	/// the other field keeps its earlier value.
	/// </summary>
	private void SetColor(Vector2 pos, string type){
		Info.BlockColor[] blockCorol = stats.GetColorSet();

		float putBoxPos;

		if (stats.GetPattern () == "W") {
			putBoxPos = pos.x + 2;
		} else if (stats.GetPattern () == "H") {
			putBoxPos = pos.y + 2;
		} else {
			// An unknown pattern falls back to index 0 and logs an error.
			putBoxPos = 0;
			Debug.Log ("PatternError");
		}

		switch (blockCorol [(int)putBoxPos]) {
		case Info.BlockColor.Blue:
			if (type == "Contenue")
		targetContenue = targetContenueBlue;
			else if (type == "End")
				targetEnd = targetEndBlue;
			break;
		case Info.BlockColor.Green:
			if (type == "Contenue")
				targetContenue = targetContenueGreen;
			else if (type == "End")
				targetEnd = targetEndGreen;
			break;
		case Info.BlockColor.Yellow:
			if (type == "Contenue")
				targetContenue = targetContenueYellow;
			else if (type == "End")
				targetEnd = targetEndYellow;
			break;
		case Info.BlockColor.Orange:
			if (type == "Contenue")
				targetContenue = targetContenueOrange;
			else if (type == "End")
				targetEnd = targetEndOrange;
			break;
		case Info.BlockColor.Red:
			if (type == "Contenue")
				targetContenue = targetContenueRed;
			else if (type == "End")
				targetEnd = targetEndRed;
			break;
		case Info.BlockColor.Purple:
			if (type == "Contenue")
				targetContenue = targetContenuePurple;
			else if (type == "End")
				targetEnd = targetEndPurple;
			break;
		default:
			// A color not listed here clears both prefab fields and logs an error.
			targetContenue = null;
			targetEnd = null;
			Debug.Log ("StartCenterChoisColorErrar");
			break;
		}

	}

	/// <summary>
	/// OnAnimationInstantiate needs the field and the current position, and both are set here
	/// first.
	/// </summary>
	void Start () {
		fieldObj = GameObject.FindWithTag("Field");
		field = fieldObj.GetComponent<Field> ();

		stats = gameObject.GetComponent<EraseEffectStats> ();
		stats.SetNowPos (stats.GetStartPos ());
	}
	
	// Update is called once per frame
	void Update () {

	}
}
