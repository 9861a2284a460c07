/*
 * Spawns the game's visual effects on request and manages the field's colored guide lines. Start
 * caches the Field component and places eight guide-line instances, whose sprites
 * fieldGuideLineChangeColor later swaps together. For a line erase, eraseLineEffect_W or _H gets a
 * grid position from Field. SetColor then stores the center and edge prefabs for that cell's color
 * in two shared private fields. One of those prefabs is instantiated, and its EraseEffectStats
 * receives the start cell, the pattern and the color set. The other public methods each
 * instantiate one fixed prefab at a given position.
 */
using UnityEngine;

public class GameEffect : MonoBehaviour
{
    [SerializeField]
    public GameObject fieldObj;  //フィールドオブジェクト
    /// <summary>
    /// Cached in Start from fieldObj; the erase methods call it, so they need Start to have run
    /// first.
    /// </summary>
    private Field field;         //Fieldスクリプト

    //=== エフェクト格納 ===
    public GameObject destroySmokeWhiteObj;
    public GameObject destroySmokeBlackObj;
    public GameObject S_PutObj;
    public GameObject K_PutObj;
    public GameObject add10Obj;
    public GameObject add30Obj;
    public GameObject add60Obj;
    public GameObject add120Obj;
    public GameObject eraseLineStartCenterBluleObj;
    /// <summary>
    /// Holds the center prefab that SetColor picked for the latest erase; it is read by the
    /// Instantiate that directly follows that call.
    /// </summary>
    private GameObject eraseLineStartCenterObj;
    public GameObject eraseLineStartEdgeBlueObj;
    private GameObject eraseLineStartEdgeObj;
    public GameObject eraseLineStartCenterGreenObj;
    public GameObject eraseLineStartEdgeGreenObj;
    public GameObject eraseLineStartCenterYellowObj;
    public GameObject eraseLineStartEdgeYellowObj;
    public GameObject eraseLineStartCenterOrangeObj;
    public GameObject eraseLineStartEdgeOrangeObj;
    public GameObject eraseLineStartCenterRedObj;
    public GameObject eraseLineStartEdgeRedObj;
    public GameObject eraseLineStartCenterPurpleObj;
    public GameObject eraseLineStartEdgePurpleObj;    

    //=== フィールドのガイドライン格納 ===
    public GameObject fieldGuideLineObj;
    /// <summary>
    /// Filled by fieldGuideLine; the entries stay null until Start has run it.
    /// </summary>
    private GameObject[] fieldGuideLinesObj = new GameObject[8];
    public Sprite fieldGuideLineBlueSprite;
    public Sprite fieldGuideLineGreenSprite;
    public Sprite fieldGuideLineYellowSprite;
    public Sprite fieldGuideLineOrangeSprite;
    public Sprite fieldGuideLineRedSprite;
    public Sprite fieldGuideLinePurpleSprite;

    //=== フィールド用ガイドライン生成 ===
    public void fieldGuideLine()
    {
        // Eight copies of one prefab go two per side: top and bottom near y = ±2.4 at x = -1.2 and
        // 1.2, left and right near x = ±2.4 at y = 1.2 and -1.2, with each pair's two members
        // turned 180 degrees apart.
        Vector3 position = new Vector3(-1.2f, 2.395f, 0);
        Quaternion rotation = Quaternion.Euler(0, 0, 0);
        fieldGuideLinesObj[0] = Instantiate(fieldGuideLineObj, position, rotation);

        position = new Vector3(1.2f, 2.405f, 0);
        rotation = Quaternion.Euler(0, 0, 180);
        fieldGuideLinesObj[1] = Instantiate(fieldGuideLineObj, position, rotation);

        position = new Vector3(-1.2f, -2.405f, 0);
        rotation = Quaternion.Euler(0, 0, 0);
        fieldGuideLinesObj[2] = Instantiate(fieldGuideLineObj, position, rotation);

        position = new Vector3(1.2f, -2.395f, 0);
        rotation = Quaternion.Euler(0, 0, 180);
        fieldGuideLinesObj[3] = Instantiate(fieldGuideLineObj, position, rotation);

        position = new Vector3(-2.405f, 1.2f, 0);
        rotation = Quaternion.Euler(0, 0, -90);
        fieldGuideLinesObj[4] = Instantiate(fieldGuideLineObj, position, rotation);

        position = new Vector3(-2.395f, -1.2f, 0);
        rotation = Quaternion.Euler(0, 0, 90);
        fieldGuideLinesObj[5] = Instantiate(fieldGuideLineObj, position, rotation);

        position = new Vector3(2.395f, 1.2f, 0);
        rotation = Quaternion.Euler(0, 0, -90);
        fieldGuideLinesObj[6] = Instantiate(fieldGuideLineObj, position, rotation);

        position = new Vector3(2.405f, -1.2f, 0);
        rotation = Quaternion.Euler(0, 0, 90);
        fieldGuideLinesObj[7] = Instantiate(fieldGuideLineObj, position, rotation);
    }

    public enum LineColor
    {
        Blue,
        Green,
        Yellow,
        Orange,
        Red,
        Purple,
    }

    //=== 色変更 ===
    public void fieldGuideLineChangeColor(LineColor color)
    {
        // Maps the enum to its sprite; a value outside the six cases logs and leaves sprite null.
        Sprite sprite;
        switch(color)
        {
            case LineColor.Blue: sprite = fieldGuideLineBlueSprite; break;
            case LineColor.Green: sprite = fieldGuideLineGreenSprite; break;
            case LineColor.Yellow: sprite = fieldGuideLineYellowSprite; break;
            case LineColor.Orange: sprite = fieldGuideLineOrangeSprite; break;
            case LineColor.Red: sprite = fieldGuideLineRedSprite; break;
            case LineColor.Purple: sprite = fieldGuideLinePurpleSprite; break;
            default: sprite = null; Debug.Log("fieldGuideLineChoiceColorError"); break;
        }
        // All eight stored lines get the same sprite, so fieldGuideLine must already have filled
        // the array, which Start does.
        foreach(GameObject line in fieldGuideLinesObj)
        {
            line.GetComponent<SpriteRenderer>().sprite = sprite;
        }
    }

    //=== ブロック消去(横) ===
    public void eraseLineEffect_W(Vector3 position, Quaternion rotation, Info.BlockColor[] set)
    {
        GameObject obj;
        // extents is half the collider's size; the returned Vector2 is used as a grid coordinate,
        // compared with -1..1 here and offset by 2 in SetColor to index set.
        Vector2 startPos = field.GetPosition(position, fieldObj.GetComponent<BoxCollider2D>().bounds.extents);

        // Must come before Instantiate because it assigns the two prefab fields read below.
        SetColor(startPos, set, "W");

        // Cells with x from -1 to 1 use the center prefab and all others the edge prefab, so x = 0
        // picks center and x = 2 picks edge.
        if(startPos.x >= -1 && startPos.x <=1)
            obj = Instantiate(eraseLineStartCenterObj, position, rotation);
        else
            obj = Instantiate(eraseLineStartEdgeObj, position, rotation);

        obj.GetComponent<Animator>().speed = 2;
        // The spawned object carries the start cell, pattern letter and color set for the
        // animation scripts that continue the erase from it.
        EraseEffectStats obj_stats = obj.GetComponent<EraseEffectStats>();
        obj_stats.SetStartPos(startPos);
        obj_stats.SetPattern("W");
        obj_stats.SetColorSet(set);
    }

    //=== ブロック消去(縦) ===
    public void eraseLineEffect_H(Vector3 position, Quaternion rotation, Info.BlockColor[] set)
    {
        GameObject obj;
        Vector2 startPos = field.GetPosition(position, fieldObj.GetComponent<BoxCollider2D>().bounds.extents);

        // Same steps as eraseLineEffect_W for a column: pattern "H" and the y coordinate choose
        // the color and the prefab.
        SetColor(startPos, set, "H");

        if(startPos.y >= -1 && startPos.y<=1)
            obj = Instantiate(eraseLineStartCenterObj, position, rotation);
        else
            obj = Instantiate(eraseLineStartEdgeObj, position, rotation);

        obj.GetComponent<Animator>().speed = 2;
        EraseEffectStats obj_stats = obj.GetComponent<EraseEffectStats>();
        obj_stats.SetStartPos(startPos);
        obj_stats.SetPattern("H");
        obj_stats.SetColorSet(set);
    }

    //=== ブロック加算(10) ===
    public void addEffect10(Vector3 position)
    {
        // Uses this component's own rotation rather than one from the caller; the three methods
        // below differ only in the prefab.
        Instantiate(add10Obj, position, transform.rotation);
    }

    //=== ブロック加算(30) ===
    public void addEffect30(Vector3 position)
    {
        Instantiate(add30Obj, position, transform.rotation);
    }

    //=== ブロック加算(60) ===
    public void addEffect60(Vector3 position)
    {
        Instantiate(add60Obj, position, transform.rotation);
    }

    //=== ブロック加算(120) ===
    public void addEffect120(Vector3 position)
    {
        Instantiate(add120Obj, position, transform.rotation);
    }

    //=== ブロック設置(S) ===
    public void S_Put(Vector3 position, Quaternion rotation)
    {
        // Unlike the add effects, the caller supplies the rotation; K_Put does the same with its
        // own prefab.
        Instantiate(S_PutObj, position, rotation);
    }

    //=== ブロック設置(K) ===
    public void K_Put(Vector3 position, Quaternion rotation)
    {
        Instantiate(K_PutObj, position, rotation);
    }
    
    //=== スモークエフェクトin()FieldController参照
    //== 白
    public void destroySmokeWhite(Vector3 position)
    {
        Instantiate(destroySmokeWhiteObj, position, transform.rotation);
    }
    //== 黒
    public void destroySmokeBlack(Vector3 position)
    {
        Instantiate(destroySmokeBlackObj, position, transform.rotation);
    }

    /// <summary>
    /// The index is the coordinate along the line plus 2, truncated by the int cast. For example,
    /// "W" with pos.x = -2 reads set[0], and pos.x = 1 reads set[3]. Any other pattern logs and
    /// falls back to index 0.
    /// </summary>
    private void SetColor(Vector2 pos, Info.BlockColor[] set, string pattern)
    {
        float index;

        if(pattern == "W") index = pos.x + 2;
        else if(pattern == "H") index = pos.y + 2;
        else {index = 0; Debug.Log("TypeError");}

        switch(set[(int)index])
        {
            case Info.BlockColor.Blue:
                    eraseLineStartCenterObj = eraseLineStartCenterBluleObj;
                    eraseLineStartEdgeObj = eraseLineStartEdgeBlueObj;
                    break;
            case Info.BlockColor.Green:
                    eraseLineStartCenterObj = eraseLineStartCenterGreenObj;
                    eraseLineStartEdgeObj = eraseLineStartEdgeGreenObj;
                    break;
            case Info.BlockColor.Yellow:
                    eraseLineStartCenterObj = eraseLineStartCenterYellowObj;
                    eraseLineStartEdgeObj = eraseLineStartEdgeYellowObj;
                    break;
            case Info.BlockColor.Orange:
                    eraseLineStartCenterObj = eraseLineStartCenterOrangeObj;
                    eraseLineStartEdgeObj = eraseLineStartEdgeOrangeObj;
                    break;
            case Info.BlockColor.Red:
                    eraseLineStartCenterObj = eraseLineStartCenterRedObj;
                    eraseLineStartEdgeObj = eraseLineStartEdgeRedObj;
                    break;
            case Info.BlockColor.Purple:
                    eraseLineStartCenterObj = eraseLineStartCenterPurpleObj;
                    eraseLineStartEdgeObj = eraseLineStartEdgePurpleObj;
                    break;
            // A color outside the six cases clears both prefab fields and logs.
            default: eraseLineStartCenterObj = null; eraseLineStartEdgeObj = null; Debug.Log("gmeColorChoiceErrar"); break;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // field must be set before any erase effect runs, and the guide lines are created here
        // once so that later color changes have objects to act on.
        field = fieldObj.GetComponent<Field>();
        fieldGuideLine();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
