/*
 * Shows a floating "+N" or "-N" label for time gained or lost and fades it out over fadeTime.
 * AddTimeTextEffect and ReduceTimeTextEffect update the running total addNum and restart the fade.
 * While addNum is nonzero, Update tints and writes the label and calls fadeText, which lowers the
 * alpha and clears addNum when the time runs out.
 */
using UnityEngine;

/**
 * TimeTextEffectクラス
 * 時間追加/減少の視覚情報
 */
public class TimeTextEffect : MonoBehaviour {

    /** 消える時間 */
    public float fadeTime;

    /** テキスト */
    private TextMesh textM;

    /** addNum*/
    private int addNum;

    /** 時間*/
    private float time;

    /**
     * 時間加算情報
     */
    public void AddTimeTextEffect()
    {
        gameObject.SetActive(true);
        time = fadeTime;
        // Gains within one fade stack in steps of 3 (+3, +6, ...); a gain that follows a loss
        // starts again at +3.
        if (addNum <= 0)
        {
            addNum = 3;
        }
        else
        {
            addNum += 3;
        }
    }

    /**
     * 時間減少情報
     */
    public void ReduceTimeTextEffect()
    {
        gameObject.SetActive(true);
        time = fadeTime;
        // Losses stack as -1, -2, ...; a loss that follows a gain starts again at -1.
        if (addNum >= 0)
        {
            addNum = -1;
        }
        else
        {
            addNum -= 1;
        }
       
    }

    /**
     * テキストフェード
     */
    void fadeText()
    {
        //減少
        time -= Time.deltaTime;
        
        //Alfa　
        float fadeAlfa;

        Color col = textM.color;

        if (time > 0) {
            fadeAlfa = time / fadeTime;

            // Alpha follows the remaining time, so 0.5 s left of 1 s gives 0.5, but it stays at
            // 0.2 or above until the fade ends.
            if(fadeAlfa <= 0.2f)
            {
                //透明にはしない
                fadeAlfa = 0.2f;
            }
        }
        else
        {
            // Setting addNum to zero stops Update from redrawing, which leaves the label fully
            // transparent.
            addNum = 0;
            fadeAlfa = 0;
        }

        col.a = fadeAlfa;

        textM.color = col;

    }

	/**
	 * 初期化
	 */
	void Start () {
        textM = gameObject.GetComponent<TextMesh>();
        addNum = 0;
        time = fadeTime;

        Color col = textM.color;
        // The label starts invisible until the first gain or loss.
        col.a = 0;

        textM.color = col;
    }
	
	/**
	 * 更新
	 */
	void Update () {
        if (addNum != 0)
        {
            
           //RGB 
            Color col = textM.color;
            if (addNum > 0 ){
                col.r = 0;
                col.g = 255;
                col.b = 255;

                textM.color = col;
                textM.text = "+" + addNum;
            }
            else
            {
                col.r = 255;
                col.g = 0;
                col.b = 0;

                textM.color = col;
                textM.text = "" + addNum;
            }

            fadeText();
        }

    }
}
