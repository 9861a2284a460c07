using UnityEngine;

public class Finger_Tap : MonoBehaviour {

	private Manager manager;

	// Use this for initialization
	void Start () {
		GameObject managerObj = GameObject.FindWithTag ("Manager");
		manager = managerObj.GetComponent<Manager> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (manager.GetGameStats () == Manager.GameStats.REDY) {
			Destroy (this.gameObject);
		}
	}
}
