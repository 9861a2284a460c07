/*
 * This plays the interface and alert sounds from eight AudioSource components on one object, which
 * survives scene loads. Start binds the sources by component order, so that order decides which
 * clip each method plays. Most methods play a one-shot of their source's own clip, while the pinch
 * source is started with Play and its volume follows the remaining life.
 */
using UnityEngine;

public class InterFaceSound : MonoBehaviour {

	private AudioSource tapTitleSound;
	private AudioSource tapBackToTitleSound;
	private AudioSource tapRedySound;
	private AudioSource tapRetrySound;
	private AudioSource countSound;
	private AudioSource startSound;
	private AudioSource gameOverSound;
	private AudioSource pinchSound;

	public void SoundTapTitle(){
		tapTitleSound.PlayOneShot (tapTitleSound.clip);
	}
	public void SoundBackToTitle(){
		tapBackToTitleSound.PlayOneShot(tapBackToTitleSound.clip);
	}	
	public void SoundRedy(){
		
		tapRedySound.PlayOneShot(tapRedySound.clip);
	}
	public void SoundRetry(){
		tapRetrySound.PlayOneShot(tapRetrySound.clip);
	}
	public void SoundCount(){
		countSound.PlayOneShot (countSound.clip);
	}
	public void SoundStart(){
		startSound.PlayOneShot(startSound.clip);
	}
	public void SoundGameOver(){
		gameOverSound.PlayOneShot (gameOverSound.clip);
	}
	public void SoundPinch(int life){
		float volume;

		// Fewer lives make the sound louder: 3 gives 0.25, 2 gives 0.5 and 1 gives full volume.
		// Any other value sets the volume to 0 but still starts the source if it is idle.
		switch (life) {
		case 3:
			volume = 0.25f;
			break;
		case 2:
			volume = 0.50f;
			break;
		case 1:
			volume = 1f;
			break;
		default:
			volume = 0;
			break;
		}


		pinchSound.volume = volume;

		// Starting only when idle lets repeated calls change the volume without restarting the
		// clip.
		if (!pinchSound.isPlaying) {
			pinchSound.Play ();
		}
	}
	public void SoundPinchStop(){
		if (pinchSound.isPlaying) {
			pinchSound.Stop ();
		}
	}

	void Start () {
		//シーンが変わっても消さない
		GameObject.DontDestroyOnLoad (this.gameObject);

		// At least eight sources are needed, and the index order maps them to the fields below.
		AudioSource[] audios = gameObject.GetComponents<AudioSource> ();

		tapTitleSound = audios [0];
		tapBackToTitleSound = audios [1];
		tapRedySound = audios [2];
		tapRetrySound = audios [3];
		countSound = audios [4];
		startSound = audios [5];
		gameOverSound = audios [6];
		pinchSound = audios [7];
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
