/*
 * Holds the last preview piece. It builds one with CriateNext at start, and whenever its reload
 * flag is set it drops that piece, builds a fresh one and redraws it.
 */
using UnityEngine;

public class Sub3rd : MonoBehaviour {
    /** インスタンス */
    private Info info;

    /**
     * セットインフォ
     */
    public void SetInfo(bool b)
    {

        info.relord = b;
    }

    /**
     * ゲットインフォ
     */
    public bool GetInfo()
    {

        return info.relord;
    }

    /**
     * 次のブロック座標取得
     */
    public Vector2[] GetNextPosition()
    {

        return info.GetNextPosition();
    }

    /**
     * 次のブロック色取得
     */
    public Info.BlockColor GetNextColor()
    {

        return info.GetNextColor();
    }

    /**
	 * 初期処理
	 */
	private void Start () {

        // Info must sit on the same object; building the first piece here gives Sub2nd something
        // to copy.
        info = this.GetComponent<Info>();

        //次の情報を作る
        info.SetNextPosition(info.CriateNext());
    }
	
	/**
	 * 更新処理
	 */
	private void Update () {

        //切り替え時処理
        if (info.relord)
        {

            //情報削除
            info.DeleteNext();
            
            //次の情報持ってくる
            info.SetNextPosition(info.CriateNext());

            //次を写す
            info.PutSub();

            info.relord = false;
        }
    
    }
}
