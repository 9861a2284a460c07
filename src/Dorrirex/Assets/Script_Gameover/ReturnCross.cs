/*
 * While the manager reports GAMEOVER, this counts down ScaleTime seconds and then toggles the
 * object's scale between 0.8 and full size, so the sprite pulses; each frame it also sets the
 * sprite's red, green and blue to 255 and leaves alpha as it was.
 */
using UnityEngine;

public class ReturnCross : MonoBehaviour {


	public GameObject managerObj;
	private Manager manager;
	private SpriteRenderer spRenderer;
	public float ScaleTime;
	private float scaleTime;
	private bool revers;

	void Start () {
		manager = managerObj.GetComponent<Manager> ();
		spRenderer = this.GetComponent<SpriteRenderer> ();
		scaleTime = ScaleTime;
		revers = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (manager.GetGameStats () == Manager.GameStats.GAMEOVER) {
			scaleTime -= Time.deltaTime;

			// Because revers starts false, the first period ends by shrinking to 0.8, and each
			// later period switches to the other size.
			if (scaleTime <= 0) {
				if (revers) {
					gameObject.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				} else {
					gameObject.transform.localScale = new Vector3 (0.8f, 0.8f, 1.0f);
				}
				scaleTime = ScaleTime;
				revers = !revers;
			}

			Color col = spRenderer.color;
			col.r = 255;//変わらないまま
			col.g = 255;//変わらないまま
			col.b = 255;//変わらないまま
			spRenderer.color = col;			
		}

	}
}
