/*
 * Holds the settings for an erase effect: start and current positions, a pattern string, a
 * direction string and a five-slot block color array, each read and written through plain getter
 * and setter pairs.
 */
using UnityEngine;

public class EraseEffectStats : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private Vector2 startPos = new Vector2(0,0);
	private Vector2 nowPos;
	private string pattern = "W";
	private string direction = "L";
	/// <summary>
	/// Starts as five default enum values.
	/// </summary>
	private Info.BlockColor[] colorSet = new Info.BlockColor[5];

	public Vector2 GetStartPos(){
		return startPos;
	}
	public void SetStartPos(Vector2 set){
		startPos = set;
	}

	public Vector2 GetNowPos(){
		return nowPos;
	}
	
	public void SetNowPos(Vector2 set){
		nowPos = set;
	}

	public string GetPattern(){
		return pattern;
	}
	public void SetPattern(string set){
		pattern = set;
	}

	public string GetDirection(){
		return direction;
	}
	public void SetDirection(string set){
		direction = set;
	}

	/// <summary>
	/// Returns the stored array itself, so writes into it change this object's colors; SetColorSet
	/// likewise keeps the caller's array.
	/// </summary>
	public Info.BlockColor[] GetColorSet(){
		return colorSet;
	}
	public void SetColorSet(Info.BlockColor[] set){
		colorSet = set;
	}
}
