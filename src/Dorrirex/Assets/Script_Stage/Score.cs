/*
 * Each frame, copies the Manager's score into this object's TextMesh as text, using references
 * cached in Start.
 */
using UnityEngine;

public class Score : MonoBehaviour {

	public GameObject managerObj;
	private Manager manager;
	private TextMesh tmComp;

	void Start () {
		manager = managerObj.GetComponent<Manager> ();
		tmComp = GetComponent<TextMesh> ();
	}
	
	// Update is called once per frame
	void Update () {
		tmComp.text = manager.GetScore().ToString();

	}
}
