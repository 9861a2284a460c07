/*
 * Makes a TextMesh's alpha pulse by running a timer down to zero and back up, dividing it by
 * fadeTime each frame.
 */
using UnityEngine;

public class AlphaRevers3DText : MonoBehaviour {

	private float currentRemainTime;
	private bool replay;
	private TextMesh TmComp;
	public float fadeTime = 0.8f;
	private bool revers;

	void Start () {
		currentRemainTime = fadeTime;
		TmComp = GetComponent<TextMesh> ();
	}
	
	void Update () {
		if (revers == false) {
			currentRemainTime -= Time.deltaTime;
			if (currentRemainTime <= 0)
				revers = !revers;
		} else {
			currentRemainTime += Time.deltaTime;	
			// The upward leg stops at 1 second rather than at fadeTime, so with the default 0.8
			// the alpha reaches 1.25 before turning back.
			if(currentRemainTime >= 1)
				revers = !revers;
		}
		Color renderColor = TmComp.color;
		renderColor.a = currentRemainTime / fadeTime;
		TmComp.color = renderColor;
	}
}
