/*
 * Once the manager reports GAMEOVER, fades this sprite to clear over ten seconds and then destroys
 * the object; OnAnimationFin removes its Animator.
 */
using UnityEngine;

public class FieldGuideLine : MonoBehaviour {
	float fadeTime = 10.0f;
	private float currentRemainTime;
	private SpriteRenderer spRenderer;
	private bool fadeInit = false;


	private GameObject managerObj;
	private Manager manager;

	void OnAnimationFin(){
		Animator animator = this.gameObject.GetComponent<Animator> ();
		Destroy (animator);
	}


	void Start () {
		managerObj = GameObject.FindWithTag ("Manager");
		manager = managerObj.GetComponent<Manager> ();
	}
	
	void Update () {
		if (manager.GetGameStats () == Manager.GameStats.GAMEOVER) {
			if (fadeInit == false) {
				currentRemainTime = fadeTime;
				spRenderer = this.gameObject.GetComponent<SpriteRenderer> ();
				fadeInit = true;
			}
			currentRemainTime -= Time.deltaTime;
			if (currentRemainTime <= 0f) {
				Destroy (this.gameObject);
			}
			Color color = spRenderer.color;
			// Alpha is the fraction of time left, so 4 seconds remaining of 10 gives 0.4.
			color.a = currentRemainTime / fadeTime;
			spRenderer.color = color;
		}
	}
}
