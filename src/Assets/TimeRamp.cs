/*
 * Runs a five-lamp countdown in which the time limit is split evenly across the lamps, so each
 * lamp stands for one slice of time. Each frame, Update reads the Manager's game state. During
 * REDY it adds a lamp every readyAllTime/5 seconds. During PLAYING it counts down the current
 * slice, shows the seconds left and removes a lamp when a slice runs out. During GAMEOVER with a
 * new record it refills the lamps and then shows hiObj. Lamps are added by addTime and removed by
 * reduceLife, and ChangeRampColor recolours all lamps and the field guide line to match the count.
 */
using UnityEngine;

/**
 * 時間制限ランプクラス
 */
public class TimeRamp : MonoBehaviour {

    /**　オブジェクト登録 */
    public GameObject gameEffectObj;
    public GameObject gameSoundObj;
    public GameObject managerObj;
    public GameObject LightColorBlue;
    public GameObject LightColorGreen;
    public GameObject LightColorYellow;
    public GameObject LightColorOrange;
    public GameObject LightColorRed;
    public GameObject timeValueObj;
    private TextMesh timeValue;

    /** hi文字 */
    public GameObject hiObj;

    /// <summary>
    /// Total seconds for all lamps, divided by the lamp count; for example 30 / 5 gives 6 seconds
    /// per lamp.
    /// </summary>
    public float timeRimit;

    /** さぼりペナルティ*/
    public float penalty;

    /** GameReadyの演出時間*/
    public float readyAllTime;

    /** インスタンス*/
    private GameEffect gameEffect;
    GameSound gameSound;
    private Manager manager;

    /** 時間 */
    private float time;

    /** 時間をライトごとに分割 */
    private float setDivideTime;

    /** ライフ */
    private int life;

    /// <summary>
    /// The child named "Ramp N" that anchors the lamp being placed; it is reassigned on every
    /// placement.
    /// </summary>
    private GameObject childRampObj;

    /** ゲームレディ時間 */
    private float readyTime;

    /** ゲームレディ時間 */
    private float setDivideReadyTime;

    //オブジェクト描画用
    private GameObject[] rampLightObj = new GameObject[5];

    /**
     * GetLife
     */
    public int GetLife()
    {
        return life;
    }

    /**
	* 初期処理
	*/
	void Start () {

        manager = managerObj.GetComponent<Manager>(); 
        gameEffect = gameEffectObj.GetComponent<GameEffect>();
        gameSound = gameSoundObj.GetComponent<GameSound>();
        timeValue = timeValueObj.GetComponent<TextMesh>();
                
        //ライトの個数
        life = rampLightObj.Length;

        //時間設定
        setDivideTime = timeRimit / life;

        //初期化
        this.time = setDivideTime;

        //読み込み時間
        setDivideReadyTime = readyAllTime / life;
        // Ready slice: with readyAllTime 2.5 the lamps appear 0.5 s apart; life is then set to
        // zero so REDY builds the lamps up from none.
        this.readyTime = setDivideReadyTime;

        //ライフを増やす処理のため0に戻す
        life = 0;

    }

    /**
     * 初期化処理
     */
    void Init()
    {
        //ライトの個数
        life = rampLightObj.Length;

        //時間設定
        setDivideTime = timeRimit / life;

        //初期化
        this.time = setDivideTime;

        //ランプ設定
        for (int lampNum = 0; lampNum < rampLightObj.Length; lampNum++)
        {
            // Each child "Ramp 0" to "Ramp 4" gets a blue lamp instance parented under it, so the
            // lamp moves with that child.
            childRampObj = gameObject.transform.FindChild("Ramp " + lampNum).gameObject;
            rampLightObj[lampNum] = Instantiate(LightColorBlue, childRampObj.transform.position, childRampObj.transform.rotation);
            rampLightObj[lampNum].transform.parent = childRampObj.transform;
        }
    }

	/**
	 * 更新処理
	 */
	void Update () {

        //ゲームの進行状況によって処理を変える
        switch (manager.GetGameStats())
        {
            //初期段階
            case Manager.GameStats.RESERVE:
                break;

            //ゲームの準備
            case Manager.GameStats.REDY:

            //時間を減らす
            readyTime -= Time.deltaTime;
            // When the ready slice is spent one lamp is added and the slice restarts; any
            // overshoot below zero is dropped.
            if (readyTime <= 0)
            {
                addTime();
                readyTime = setDivideReadyTime;


            }

            ChangeRampColor();

            // Shows the seconds that the lit lamps represent; with 30 s and 3 lamps lit this reads
            // 18.
            timeValue.text = ((timeRimit / rampLightObj.Length) * life).ToString();
            break;

            //ゲーム中
            case Manager.GameStats.PLAYING:

                //時間を減らす
                time -= Time.deltaTime;

                //1になるとマイナスになる不具合修正
                float resultRateMax = (timeRimit / rampLightObj.Length) * life;
                // Remaining time is the full slices of the lit lamps minus what the current slice
                // has used; with 30 s, life 5 and time 4.5 this is 30 - 1.5 = 28.5, shown as 29
                // after rounding up.
                float resultRateTime = resultRateMax - (setDivideTime - time);

                int result = Mathf.CeilToInt(resultRateTime);

           
                // penaltyTime can push time far below zero before the slice check runs, which
                // would make this figure negative.
                if (result < 0)
                {
                    result = 0;//マイナスにならないようにする
                }
                    timeValue.text = (result).ToString();//表示00秒→0に修正
           

                //時間になったら　ライフを一つ減らす
                if (time <=  0)
                {
                    reduceLife();
                    // Adding rather than assigning keeps any overshoot: if a penalty leaves time
                    // at -8 with 6 s slices, time becomes -2 and the next frame removes another
                    // lamp.
                    time += setDivideTime;

                }

                ChangeRampColor();
                break;

            //ゲーム終了
            case Manager.GameStats.GAMEOVER:

                // Lamps refill only on a new record, one per ready slice, and hiObj appears once
                // all five are lit again.
                if (manager.GetNewRecord())
                {
                    //時間を減らす
                    readyTime -= Time.deltaTime;
                    if (readyTime <= 0)
                    {
                        addTime();
                        readyTime = setDivideReadyTime;
                    }

                    if (life >= rampLightObj.Length)
                    {
                        //文字表示
                        hiObj.SetActive(true);
                    }
                }
                break;
        }
    }

    /**
     * ライフを1減らす
     */
    void reduceLife()
    {

        if (life != 0)
        {
            // An empty slot skips the sound, smoke and Destroy, but life still drops by one.
            if (rampLightObj[life - 1] != null)
            {

                gameSound.SoundReduceLife();
                gameEffect.destroySmokeWhite(rampLightObj[life - 1].transform.position);
                Destroy(rampLightObj[life-1]);
            }
            
            life -= 1;
        }

        //ライフが0になるとゲームオーバー
        if (life <= 0)
        {
            //ゲームモード変更【ゲームオーバー】
            manager.GameOver();

        }


    }

    /**
     * 終了ポイントに変更
     * 
     * @param Objct　変更対称
     * @param Color　変更色
     */
    public void ChangeSprite(GameObject obj, GameObject colorObj)
    {
        if (obj != null)
        {
            // Only the sprite is copied from the colour prefab, so the lamp keeps its position,
            // parent and scale; a null slot is left alone.
            obj.GetComponent<SpriteRenderer>().sprite =
                 colorObj.GetComponent<SpriteRenderer>().sprite;
        }
    }
    /**
    * 終了ポイントに変更
    */
    public void ChangeRampColor()
    {
        //警告色変更　
        switch (life)
        {
            //全部青
            case 5:
                // Every slot is recoloured to the colour for the current life, so all lit lamps
                // share one warning colour.
                foreach (GameObject lamp in rampLightObj)
                {

                    ChangeSprite(lamp, LightColorBlue);
                    gameEffect.fieldGuideLineChangeColor(GameEffect.LineColor.Blue);
                }
                break;

            //グリーン
            case 4:
                foreach  (GameObject lamp in rampLightObj){

                    ChangeSprite(lamp, LightColorGreen);
                    gameEffect.fieldGuideLineChangeColor(GameEffect.LineColor.Green);
                }
                break;

            //黄色
            case 3:
                
                foreach (GameObject lamp in rampLightObj)
                {
                    ChangeSprite(lamp, LightColorYellow);
                    gameEffect.fieldGuideLineChangeColor(GameEffect.LineColor.Yellow);
                }
                break;


            //オレンジ
            case 2:
                foreach (GameObject lamp in rampLightObj)
                {
                    ChangeSprite(lamp, LightColorOrange);
                    gameEffect.fieldGuideLineChangeColor(GameEffect.LineColor.Orange);
                    }
                break;

            //赤
            case 1:
                foreach (GameObject lamp in rampLightObj) {

                    ChangeSprite(lamp, LightColorRed);
                    gameEffect.fieldGuideLineChangeColor(GameEffect.LineColor.Red);
                    }
                break;

            // With zero lives, or any count outside 1 to 5, only the guide line turns red and no
            // lamp sprites change.
            default:
                gameEffect.fieldGuideLineChangeColor(GameEffect.LineColor.Red);
                break;

        }
    }

    /**
     * ライトの色
     */
    GameObject SelectLightColor()
    {
        //ライト生成
        GameObject light;

        // addTime calls this after raising life, so the new lamp takes the colour for the new
        // count; any count outside 1 to 5 returns null.
        switch (life)
        {
                //全部青い
            case 5:
                light = LightColorBlue;
                break;

                //グリーン
            case 4:
                light = LightColorGreen;
                break;

                //黄色
            case 3:
                light = LightColorYellow;
                break;

                //オレンジ
            case 2:
                light = LightColorOrange;
                break;

                //赤
            case 1:
                light = LightColorRed;
                break;

            default:
                light = null;
                Debug.Log("SelectRampColorErer");
                break;
        }

        return light;
    }

    /**
     * 時間の追加
     */
    public void addTime()
    { 
        // Below five lamps, life rises first and the new lamp fills slot life-1 under child "Ramp
        // life-1"; for example, going from 2 to 3 fills slot 2 under "Ramp 2".
        if (life < rampLightObj.Length)
        {
            life += 1;

            childRampObj = gameObject.transform.FindChild("Ramp " + (life - 1)).gameObject;

            GameObject light = SelectLightColor();

            rampLightObj[life - 1] = Instantiate(light, childRampObj.transform.position, childRampObj.transform.rotation);
            rampLightObj[life - 1].transform.parent = childRampObj.transform;
            rampLightObj[life - 1].transform.localScale = childRampObj.transform.localScale;

        }
        else
        {
            // With every lamp lit no lamp is added, and the current slice is refilled to full
            // instead.
            time = setDivideTime;
        }
    }

    public void penaltyTime()
    {
        // Takes the penalty from the current slice only; the PLAYING branch of Update turns an
        // overdrawn slice into lost lamps.
        time -= penalty;
        
    }

}
