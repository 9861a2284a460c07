/*
 * Plays looping background music from the AudioSource components on its own object and keeps it
 * alive across scene loads. Start looks up scene objects through Init, copies the sources into
 * BGM_Box and starts element 0. After that, Update re-evaluates every frame which element plays
 * and at what volume, based on the loaded scene name, the Manager's game state and, while playing,
 * the life count from TimeRamp. ChangeBGM stops the current track at most once until Init clears
 * its flag again.
 */
using UnityEngine;

public class BGM_Manager : MonoBehaviour {

	private TimeRamp timeRamp;

	/// <summary>
	/// Filled once in Start from GetComponents; indexes 0 and 1 are used, so the object needs at
	/// least two AudioSources for the Game scene.
	/// </summary>
	private AudioSource[] audioSources;
	private AudioSource[] BGM_Box;

	public float volume_main;
	public float volume_life5;
	public float volume_life4;
	public float volume_life3;
	public float volume_life2;
	public float volume_life1;

	private Manager manager;
	private int playingElement;
	private float playingVolume;
	private bool changeBGM_Inite;

	/// <summary>
	/// Scenes other than "Title" and "Game" leave manager and timeRamp unset and the flag
	/// unchanged.
	/// </summary>
	public void Init(){

		GameObject obj;
		string sceneName = Application.loadedLevelName;
		
		switch(sceneName){
			
		case "Title":
			obj = GameObject.FindWithTag("Manager");
			manager = obj.GetComponent<Manager>();

			changeBGM_Inite = false;
			
			break;
			
		case "Game":
			obj = GameObject.FindWithTag("TimeRamp");
			timeRamp = obj.GetComponent<TimeRamp> ();

			obj = GameObject.FindWithTag("Manager");
			manager = obj.GetComponent<Manager>();

			changeBGM_Inite = false;
			
			break;
		}
	}

	/// <summary>
	/// Stops the track playing now and flips playingElement between 0 and 1, but only on the first
	/// call after Init resets the flag; later calls do nothing.
	/// </summary>
	public void ChangeBGM(){

		if (changeBGM_Inite == false) {
			StopBGM ();
			if (playingElement == 0)
				playingElement = 1;
			else
				playingElement = 0;
			changeBGM_Inite = true;
		}
	}

	public void PlayBGM(){
		if (BGM_Box [playingElement].isPlaying == false)
			BGM_Box [playingElement].Play ();
	}


	public void StopBGM(){
		BGM_Box [playingElement].Stop ();
	}


	/// <summary>
	/// In the Title case, ChangeBGM runs before playingElement is reassigned, so it stops the track
	/// left from the previous scene (for example element 1 after a game) before element 0 starts.
	/// </summary>
	private void settingBGM_And_Volume(){
		string sceneName = Application.loadedLevelName;
		
		switch(sceneName){
			
		case "Title":
			ChangeBGM ();
			playingVolume = volume_main;
			playingElement = 0;
			PlayBGM ();
			break;
			
		case "Game":
			Manager.GameStats gs = manager.GetGameStats ();
			
			switch(gs){

			case Manager.GameStats.RESERVE:
					ChangeBGM ();
					playingElement = 1;
					playingVolume =volume_main;
					PlayBGM ();
				break;

			case Manager.GameStats.REDY:

				break;

			case Manager.GameStats.PLAYING:
				
				playingChangeVolume();
				
				break;

			case Manager.GameStats.GAMEOVER:

				break;

			}
			
			break;
			
		default:
			playingVolume = 0;
			break;

		}

		// Applied every frame, so a volume_lifeN change takes effect on the next frame.
		BGM_Box [playingElement].volume = playingVolume;

	}
	
	private void playingChangeVolume(){

			int life = timeRamp.GetLife();
			
			switch (life) {
				
			case 5:
				playingVolume = volume_life5;
				break;
				
			case 4:
				playingVolume = volume_life4;
				break;
				
			case 3:
				playingVolume = volume_life3;
				break;
				
			case 2:
				playingVolume = volume_life2;
				break;

			case 1:
				playingVolume = volume_life1;
				break;
				
			// Any life outside 1 to 5, including 0, mutes the track.
			default:
				playingVolume = 0;
				break;
			}
	}

	private void shufleBGM_box(){
	}
	
	// Use this for initialization
	void Start () {
		Init ();

		// Must precede the copy of AudioSources so the same sources continue playing across scene
		// changes.
		DontDestroyOnLoad (this.gameObject);	

		audioSources = this.gameObject.GetComponents<AudioSource>();

		BGM_Box = new AudioSource[audioSources.Length];

		for (int i = 0; i < audioSources.Length; i++) {
			BGM_Box[i] = audioSources[i];
		}

		// playingElement is still 0 here, so the first source starts.
		PlayBGM ();
	}
	
	void Update () {
		settingBGM_And_Volume ();
	}
}
