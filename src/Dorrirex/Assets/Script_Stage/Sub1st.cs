/*
 * When its Info's relord flag is set, this clears its next block and pulls the position and color
 * from the Sub2nd object. It then shows the block with PutSub and flags Sub2nd to refresh in turn.
 */
using UnityEngine;

public class Sub1st : MonoBehaviour {

	public GameObject subObj;
	private Info info;
	private Sub2nd sub2nd;

	public void SetInfo(bool b){
		info.relord = b;
	}
	public bool GetInfo(){
		return info.relord;
	}

	public Vector2[] GetNextPosition(){
		return info.GetNextPosition ();
	}
	public Info.BlockColor GetNextColor(){
		return info.GetNextColor ();
	}

	void Start () {
		sub2nd = subObj.GetComponent<Sub2nd> ();
		info = GetComponent<Info> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (info.relord) {
			info.DeleteNext ();
			info.SetNextPosition (sub2nd.GetNextPosition ());
			info.SetNextColor (sub2nd.GetNextColor ());
			info.PutSub ();
			sub2nd.SetInfo (true);
			// Clearing the flag after the pull makes the shift happen once for each request.
			info.relord = false;
		}
	}
}
