/*
 * While the Manager reports GAMEOVER, spins this sprite five degrees about z each frame and
 * rewrites its red, green and blue channels, leaving alpha as read.
 */
using UnityEngine;

public class RetryCircle : MonoBehaviour {


	public GameObject managerObj;
	private Manager manager;
	private SpriteRenderer spRenderer;

	void Start () {
		manager = managerObj.GetComponent<Manager> ();
		spRenderer = this.GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {

		if (manager.GetGameStats () == Manager.GameStats.GAMEOVER) {
			transform.Rotate (0, 0, 5);

			Color col = spRenderer.color;
			col.r = 255;//変わらないまま
			col.g = 255;//変わらないまま
			col.b = 255;//変わらないまま
			spRenderer.color = col;
		}
	}
}
