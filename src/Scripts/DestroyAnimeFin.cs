using UnityEngine;

public class DestroyAnimeFin : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnAnimationFinish(){
		Destroy (gameObject);
	}
}
