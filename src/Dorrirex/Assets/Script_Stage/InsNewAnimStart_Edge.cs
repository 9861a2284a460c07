/*
 * This handles an effect piece at an end of a row or column. When OnAnimationInstantiate runs, it
 * deletes the field block under its current grid position and spawns one Contenue piece, one cell
 * toward the middle. SetColor chooses the prefab from the color set, and the new piece copies the
 * start position, pattern and color set. OnAnimationFinish then destroys this object.
 */
using UnityEngine;

public class InsNewAnimStart_Edge : MonoBehaviour {

	public GameObject targetContenueBlue;
	private GameObject targetContenue;
	public GameObject targetContenueGreen;
	public GameObject targetContenueYellow;
	public GameObject targetContenueOrange;
	public GameObject targetContenueRed;
	public GameObject targetContenuePurple;
	private GameObject fieldObj;
	private Field field;
	private EraseEffectStats stats;

	public void OnAnimationInstantiate()
	{
		Vector3 pos = transform.position;
		Quaternion rotate = transform.rotation;
		Vector2 patternVector = stats.GetNowPos ();

		Vector2 nextPos = patternVector;
		GameObject obj = null;
		field.DeleteFieldBlock (stats.GetNowPos ());

		if (stats.GetPattern () == "W") {//横方向
			// At -2 or below, the next cell is one step toward positive, spawned to the local
			// right, turned 180 degrees and given direction R. At 2 or above it is one step toward
			// negative, to the left, with direction L; for example, x = 2 under "W" gives nextPos
			// (1,0).
			if (patternVector.x <= -2f) {
				pos += transform.TransformDirection (Vector3.right) * 0.96f;
				rotate = rotate * Quaternion.Euler (0, 0, 180);
				nextPos += new Vector2 (1, 0);
				// SetColor has to run before Instantiate because it sets targetContenue; its
				// second argument is not read, since the pattern comes from stats.
				SetColor (nextPos, "W");
				obj =  Instantiate (targetContenue, pos, rotate);
				obj.GetComponent<EraseEffectStats> ().SetDirection ("R");
			} else if (patternVector.x >= 2f) {
				pos += transform.TransformDirection (Vector3.left) * 0.96f;
				nextPos += new Vector2 (-1, 0);
				SetColor (nextPos,"W");
				obj = Instantiate (targetContenue, pos, rotate);
				obj.GetComponent<EraseEffectStats> ().SetDirection ("L");
			}
		}else if(stats.GetPattern() == "H"){//縦
			if (patternVector.y <= -2f) {
				pos += transform.TransformDirection (Vector3.right) * 0.96f;
				rotate = rotate * Quaternion.Euler (0, 0, 180);
				nextPos += new Vector2 (0, 1);
				SetColor (nextPos, "H");
				obj =  Instantiate (targetContenue, pos, rotate);
				obj.GetComponent<EraseEffectStats> ().SetDirection ("R");
			} else if (patternVector.y >= 2f) {
				pos += transform.TransformDirection (Vector3.left) * 0.96f;
				nextPos += new Vector2 (0, -1);
				SetColor (nextPos, "H");
				obj =  Instantiate (targetContenue, pos, rotate);
				obj.GetComponent<EraseEffectStats> ().SetDirection ("L");
			}
		}


		// The direction was set inside the branch above, and the rest of the state is copied here.
		EraseEffectStats nextStats = obj.GetComponent<EraseEffectStats> ();
		nextStats.SetNowPos (nextPos);
		nextStats.SetStartPos (this.stats.GetStartPos ());
		nextStats.SetPattern (this.stats.GetPattern ());
		nextStats.SetColorSet (this.stats.GetColorSet ());
	}

	/// <summary>
	/// This uses the same index mapping as the middle step, the axis coordinate plus 2; for
	/// example, nextPos.x = 1 reads index 3.
	/// </summary>
	private void SetColor(Vector2 pos, string type){
		Info.BlockColor[] blockCorol = stats.GetColorSet();

		float putBoxPos;
		if (stats.GetPattern () == "W") {
			putBoxPos = pos.x + 2;
		} else if (stats.GetPattern () == "H") {
			putBoxPos = pos.y + 2;
		} else {
			putBoxPos = 0;
			Debug.Log ("PatternError");
		}

		switch (blockCorol [(int)putBoxPos]) {
		case Info.BlockColor.Blue:
			targetContenue = targetContenueBlue;
			break;
		case Info.BlockColor.Green:
			targetContenue = targetContenueGreen;
			break;
		case Info.BlockColor.Yellow:
			targetContenue = targetContenueYellow;
			break;
		case Info.BlockColor.Orange:
			targetContenue = targetContenueOrange;
			break;
		case Info.BlockColor.Red:
			targetContenue = targetContenueRed;
			break;
		case Info.BlockColor.Purple:
			targetContenue = targetContenuePurple;
			break;
		default:
			targetContenue = null;
			Debug.Log ("StartEdgeChoisColorErrar");
			break;
		}

	}


	//アニメーション消えた
	private void OnAnimationFinish()
	{
		Destroy (this.gameObject);
	}


	/// <summary>
	/// The field lookup and the starting position have to be in place before the animation calls
	/// OnAnimationInstantiate.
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
