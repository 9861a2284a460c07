/*
 * Shrinks a block's target over fadeTime seconds while lifeActive is true, then charges a time
 * penalty, triggers the text effect, sound and black smoke at the block's position, and destroys
 * the block. Start must find objects tagged GameEffect, TimeRamp, TimeTextEffect and GameSound.
 */
using UnityEngine;

public class BlockLife : MonoBehaviour {

	private GameObject gameEffectObj;
	private GameEffect gameEffect;

	private GameObject timeRampObj;
	private TimeRamp timeRamp;

	private GameObject timeTextEffectObj;
	private TimeTextEffect timeTextEffect;

	private GameObject gameSoundObj;
	private GameSound gameSound;

	private Vector3 currentRemainScale;

	private float currentRemainTime;
	public float fadeTime = 10f;

	public GameObject target;

	private SpriteRenderer spRenderer;

	private bool lifeActive;

	public bool GetLifeActive(){
		return lifeActive;
	}

	public void SetLifeActive(bool set){
		this.lifeActive = set;
	}

	// Use this for initialization
	void Start () {

		gameEffectObj = GameObject.FindWithTag ("GameEffect");
		gameEffect = gameEffectObj.GetComponent<GameEffect> ();

		timeRampObj = GameObject.FindWithTag ("TimeRamp");
		timeRamp = timeRampObj.GetComponent<TimeRamp> ();

		timeTextEffectObj = GameObject.FindWithTag ("TimeTextEffect");
		timeTextEffect = timeTextEffectObj.GetComponent<TimeTextEffect> ();

		gameSoundObj = GameObject.FindWithTag ("GameSound");
		gameSound = gameSoundObj.GetComponent<GameSound> ();

		// The scale at Start is the full size; later scales are fractions of it.
		currentRemainScale = target.transform.localScale;
		currentRemainTime = fadeTime;
	}
	
	// Update is called once per frame
	void Update () {
		if (lifeActive == true) {
	
			// The countdown only advances while active, so clearing lifeActive pauses it with the
			// remaining time kept.
			currentRemainTime -= Time.deltaTime;
			// Scale shrinks linearly: with fadeTime 10, after 2.5 active seconds the remaining 7.5
			// gives 0.75 of the start scale.
			target.transform.localScale = currentRemainScale * (currentRemainTime / fadeTime);
			
			if (currentRemainTime < 0) {

				timeRamp.penaltyTime ();

				timeTextEffect.ReduceTimeTextEffect();

		
				gameSound.SoundDestroyBlock();


				gameEffect.destroySmokeBlack (this.transform.position);

				Destroy (gameObject);
			}
		}
		}
}
