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
		animator = null;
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
			float alpha;
			Color color = spRenderer.color;
			alpha = currentRemainTime / fadeTime;
			color.a = alpha;
			spRenderer.color = color;
		}
	}
}
