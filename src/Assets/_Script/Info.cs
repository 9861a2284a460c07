/*
 * Holds the upcoming piece: its colour and three cell offsets, which CriateNext rolls at random.
 * PutSub draws that piece as child blocks of this object. CriateNext sets nextColor itself but
 * only returns the offsets, so they reach nextPosition through SetNextPosition. PutSub therefore
 * draws whichever offsets were last set. DeleteNext removes the drawn blocks so a new piece can be
 * drawn.
 */
using System;
using UnityEngine;

public class Info : MonoBehaviour
{
    /// <summary>
    /// CriateNext's cases never pick Black or Non. PutSub draws any colour without its own case,
    /// these two included, with blockBlackObj.
    /// </summary>
    public enum BlockColor
    {
        Blue, Green, Yellow, Orange, Red, Purple, Black, Non,
    }

    //=== オブジェクト格納配列 ===
    private BlockColor nextColor;                 //次ブロック生成用
    /// <summary>
    /// Offsets are in cell units from this object's position. PutSub writes one block per entry
    /// into the three-slot nextBlockObj, so this array must hold at most three.
    /// </summary>
    private Vector2[] nextPosition = new Vector2[3];      //次ブロック生成用
    private GameObject[] nextBlockObj = new GameObject[3];//次ブロック生成用
    public GameObject blockBlueObj;
    public GameObject blockGreenObj;
    public GameObject blockYellowObj;
    public GameObject blockOrangeObj;
    public GameObject blockRedObj;
    public GameObject blockPurpleObj;
    public GameObject blockBlackObj;


    //=== フィールドコントローラーから呼び出し ===
    public bool relord;           //リロードの可否用
    public BlockColor GetNextColor(){return nextColor;}
    public void SetNextColor(BlockColor newColor){nextColor = newColor;}
    /// <summary>
    /// Returns the stored array itself, not a copy, so a caller's edits change what PutSub draws.
    /// </summary>
    public Vector2[] GetNextPosition() {return nextPosition;}
    public void SetNextPosition(Vector2[] newNext) {nextPosition = newNext;}
    
    // Start is called before the first frame update
    void Start()
    {
        //=== パラメタ初期化 ===
        relord = false;
        for(int i = 0; i < nextBlockObj.Length; i++)
        {
            nextBlockObj[i] = null;
        }

        for(int i = 0; i < nextPosition.Length; i++)
        {
            nextPosition[i] = Vector2.zero;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //=== Nextのブロック生成 ===
    public void PutSub()
    {
        GameObject parentObj = transform.parent.gameObject;
        Vector3 position;
        GameObject prefab;

        switch(nextColor)
        {
            case BlockColor.Blue: prefab = blockBlueObj; break;          //青
            case BlockColor.Green: prefab = blockGreenObj; break;        //緑
            case BlockColor.Yellow: prefab = blockYellowObj; break;      //黄
            case BlockColor.Orange: prefab = blockOrangeObj; break;      //橙
            case BlockColor.Red: prefab = blockRedObj; break;            //赤
            case BlockColor.Purple: prefab = blockPurpleObj; break;      //紫
            default: prefab = blockBlackObj; break;                      //なし
        }

        for(int i = 0; i < nextPosition.Length; i++)
        {
            position = transform.position;
            // Offset times 0.96 times this object's scale and the parent's scale gives the world
            // shift. For example, offset x 1 with own scale 0.5 and parent scale 2 moves the block
            // 1 × 0.96 × 0.5 × 2 = 0.96 to the right.
            position.x += nextPosition[i].x * 0.96f * transform.localScale.x * parentObj.transform.localScale.x;
            position.y += nextPosition[i].y * 0.96f * transform.localScale.y * parentObj.transform.localScale.y;
            nextBlockObj[i] = Instantiate(prefab, position, transform.rotation);
            nextBlockObj[i].transform.localScale = transform.localScale;
            // Parenting to this object makes the blocks follow it when it moves.
            nextBlockObj[i].transform.parent = gameObject.transform;
            nextBlockObj[i].AddComponent<SubBlockLife>();
        }
    }

    //=== CreateScriptへ渡すための配列 ===
    public Vector2[] CriateNext()
    {
        Vector2[] tmp = new Vector2[3];

        // The int overload of Random.Range excludes its upper bound, so the result is 0 to 5 and
        // the default branch is not reached.
        switch(UnityEngine.Random.Range(0, 6))
        {
            case 0: //青
                nextColor = BlockColor.Blue;
                // Each shape is the pivot (0,0) plus two neighbouring cells. Blue, for example, is
                // a vertical line of three.
                tmp[0] = new Vector2(0, 0);
                tmp[1] = new Vector2(0, 1);
                tmp[2] = new Vector2(0, -1);
                break;

            case 1: //緑
                nextColor = BlockColor.Green;
                tmp[0] = new Vector2(0, 0);
                tmp[1] = new Vector2(1, 0);
                tmp[2] = new Vector2(0, 1);
                break;

            case 2: //黄
                nextColor = BlockColor.Yellow;
                tmp[0] = new Vector2(0, 0);
                tmp[1] = new Vector2(1, 0);
                tmp[2] = new Vector2(0, -1);
                break;

            case 3: //橙
                nextColor = BlockColor.Orange;
                tmp[0] = new Vector2(0, 0);
                tmp[1] = new Vector2(-1, 0);
                tmp[2] = new Vector2(0, -1);
                break;

            case 4: //赤
                nextColor = BlockColor.Red;
                tmp[0] = new Vector2(0, 0);
                tmp[1] = new Vector2(-1, 0);
                tmp[2] = new Vector2(0, 1);
                break;

            case 5: //紫
                nextColor = BlockColor.Purple;
                tmp[0] = new Vector2(0, 0);
                tmp[1] = new Vector2(1, 0);
                tmp[2] = new Vector2(-1, 0);
                break;

            default:nextColor = BlockColor.Black;Debug.Log("CreateErrer");break;
        }

        return tmp;
    }

    //=== ItemシーンにてNextの再生成を行うときにNextのブロック削除 ===
    public void DeleteNext()
    {
        // Destroys each drawn block but keeps the references in nextBlockObj. The next PutSub call
        // overwrites them.
        foreach(GameObject g in nextBlockObj)
        {
            Destroy(g);
        }
    }
}
