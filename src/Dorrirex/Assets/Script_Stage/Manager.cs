/*
 * Holds one scene's game state and score, keeping the high score static so it outlives scene
 * loads. Start expects the InterFaceSound-tagged object, BGM_Manager and AspectManager to exist,
 * and in Game also the TimeRamp-tagged object and Sub1st. Update then runs the ready countdown
 * and, while playing, passes the lamps left to the pinch sound.
 */
using UnityEngine;

public class Manager : MonoBehaviour {

	public enum GameStats {
		RESERVE,
		REDY,
		PLAYING,
		GAMEOVER,
	}

	//シーンが変わっても残す
	private static int highScore;

	/// <summary>
	/// Update acts only in REDY and PLAYING. Leaving RESERVE takes a SetGameStats call from
	/// elsewhere.
	/// </summary>
	private GameStats gameStats = GameStats.RESERVE;
	private int score;
	private bool puted;
	private bool newRecord;
	private int rampCount;

	private InterFaceSound interFaceSound;
	private TimeRamp timeRamp;
	private Sub1st sub1st;

	public GameStats GetGameStats(){
		return gameStats;
	}
	public void SetGameStats(GameStats stats){
		gameStats = stats;
	}

	public void SetPuted(bool set){
		puted = set;
	}

	public void AddPoint(int point){
		score += point;
	}
	public int GetScore(){
		return score;
	}
	public int GetHighScore(){
		return highScore;
	}
	public bool GetNewRecord(){
		return newRecord;
	}

	public void GameOver(){
		gameStats = GameStats.GAMEOVER;
		interFaceSound.SoundPinchStop ();
		interFaceSound.SoundGameOver ();
		// Strictly greater: 120 against a high score of 120 keeps the old record and sets no
		// new-record flag.
		if (score > highScore) {
			highScore = score;
			newRecord = true;
		}
	}

	public void SetGame(){
		Application.LoadLevel ("Game");
	}
	public void SetTitle(){
		Application.LoadLevel ("Title");
	}

	void Start () {
		GameObject interFaceSoundObj = GameObject.FindWithTag ("InterFaceSound");
		interFaceSound = interFaceSoundObj.GetComponent<InterFaceSound> ();

		//シーンをまたぐオブジェクトに新しいシーンを教える
		FindObjectOfType<BGM_Manager> ().Init ();
		FindObjectOfType<AspectManager> ().Init ();

		if (Application.loadedLevelName == "Game") {
			GameObject timeRampObj = GameObject.FindWithTag ("TimeRamp");
			timeRamp = timeRampObj.GetComponent<TimeRamp> ();
			sub1st = FindObjectOfType<Sub1st> ();
		}
	}

	// Update is called once per frame
	void Update () {
		switch (gameStats) {
		case GameStats.REDY:
			//ランプが一つ点くたびにカウントしてNextを送る
			if (timeRamp.GetLife () > rampCount) {
				rampCount++;
				interFaceSound.SoundCount ();
				sub1st.SetInfo (true);
				if (rampCount >= 5) {
					interFaceSound.SoundStart ();
					gameStats = GameStats.PLAYING;
				}
			}
			break;
		case GameStats.PLAYING:
			interFaceSound.SoundPinch (timeRamp.GetLife ());
			break;
		}
	}

	void OnGUI(){
		// On Title any mouse release starts Game.
		if (Application.loadedLevelName == "Title" && Event.current.type == EventType.MouseUp) {
			interFaceSound.SoundTapTitle ();
			SetGame ();
		}
	}
}
