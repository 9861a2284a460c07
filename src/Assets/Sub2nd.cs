/*
 * Holds the second preview piece. When its Info reload flag is set, it drops that piece, takes
 * Sub3rd's position and color, redraws, then flags Sub3rd to regenerate.
 */
using UnityEngine;

public class Sub2nd : MonoBehaviour {

    /** オブジェクト設定 */
    public GameObject subObj;

    /** インスタンス */
    private Info info;

    private Sub3rd sub3rd;

    /**
     * セットインフォ
     */
    public void SetInfo(bool b) {

        info.relord = b;
    }

    /**
     * ゲットインフォ
     */
    public bool GetInfo() {

        return info.relord;
    }

    /**
     * 次のブロック座標取得
     */
    public Vector2[] GetNextPosition() {

        return info.GetNextPosition();
    }

    /**
     * 次のブロック色取得
     */
    public Info.BlockColor GetNextColor() {

        return info.GetNextColor();
    }

    /**
	 * 初期処理
	 */
	private void Start () {

        // subObj must carry a Sub3rd component, the source of each next piece.
        sub3rd = subObj.GetComponent<Sub3rd>();

        info = this.GetComponent<Info>();
	}
	
	/**
	* 更新処理
	*/
	private void Update () {

        //メイン写す
        if (info.relord)
        {
            //現在の情報破棄
            info.DeleteNext();

            //次の情報持ってくる
            info.SetNextPosition(sub3rd.GetNextPosition());
            // Both values are read before Sub3rd is flagged below, so the piece copied is Sub3rd's
            // current one.
            info.SetNextColor(sub3rd.GetNextColor());

            //次を写す
            info.PutSub();

            //３番目入れ替え通知
            sub3rd.SetInfo(true);

            // Clearing the flag limits the shift to once per SetInfo(true).
            info.relord = false;
        }


    }
}
