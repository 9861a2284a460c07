/*
 * On a mouse press, checks whether any 2D collider under the cursor belongs to this object, then
 * plays the retry sound and calls the Manager's SetGame.
 */
using UnityEngine;

public class RetryButton : MonoBehaviour {

	public GameObject ManagerObj;
	private Manager manager;
	private InterFaceSound interFaceSound;

	//クリックされたら
	void OnGUI ()
	{
		if (Event.current.type == EventType.MouseDown) {
			// Assigning to a Vector2 drops z, leaving the 2D point that OverlapPointAll tests.
			Vector2 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			Collider2D[] hitObject = Physics2D.OverlapPointAll (point);
			if (hitObject.Length > 0) {
				
				//配列の中から、hitされているオブジェクトをすべてチェックする
				foreach (Collider2D collider in hitObject) {					
					if (collider.gameObject == this.gameObject) {
						interFaceSound.SoundRetry ();
						manager.SetGame ();	
					}
				}
			}
		}
	}


	void Start () {
		manager = ManagerObj.GetComponent<Manager> ();
		GameObject objForSound = GameObject.FindWithTag ("InterFaceSound");
		interFaceSound = objForSound.GetComponent<InterFaceSound> ();

	}
	
	// Update is called once per frame
	void Update () {
	}
}
