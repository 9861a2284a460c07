/*
 * Runs one step of a line-erase chain from animation events. OnAnimationInstantiate deletes the
 * field block at the current cell and finds the next cell one step along the row ("W") or column
 * ("H"). It then spawns a continuing or an ending prefab, colored by that next cell's entry in the
 * shared color set. The next cell, start cell, pattern, direction and color set are copied to the
 * spawned object's EraseEffectStats so it can take the following step. OnAnimationFinish destroys
 * this object.
 */
using UnityEngine;

public class InsNewAnimContenue : MonoBehaviour
{
    public GameObject targetContenueBlue;
    /// <summary>
    /// Chosen by SetColor just before it is instantiated; targetEnd works the same way.
    /// </summary>
    private GameObject targetContenue;
    public GameObject targetEndBlue;
    private GameObject targetEnd;
    public GameObject targetContenueGreen;
    public GameObject targetEndGreen;
    public GameObject targetContenueYellow;
    public GameObject targetEndYellow;
    public GameObject targetContenueOrange;
    public GameObject targetEndOrange;
    public GameObject targetContenueRed;
    public GameObject targetEndRed;
    public GameObject targetContenuePurple;
    public GameObject targetEndPurple;

    /// <summary>
    /// These three are looked up in Start and used by the animation events.
    /// </summary>
    private GameObject fieldObj;
    private Field field;
    private EraseEffectStats stats;

    //Animationで呼び出し(新規作成タイミングで呼ばれるメソッド)
    public void OnAnimationInstantiate()
    {
        Vector3 position = transform.position;
        Quaternion rotation = transform.rotation;
        // TransformDirection applies the object's rotation, so the same 0.96 offset points along
        // the line for both row and column effects.
        position += transform.TransformDirection(Vector3.left) * 0.96f;        //位置修正(位置調整が難しいため)

        Vector2 now = stats.GetNowPos();
        field.DeleteFieldBlock(stats.GetNowPos());    //現在位置のブロックを削除

        GameObject obj = null;
        
        // Starts as the current cell; "L" steps down the axis and "R" up it, so "W" with "L" from
        // x = 0 gives x = -1.
        Vector2 next = now;
        
        if(stats.GetPattern()=="W")
        {
            if(stats.GetDirection() == "L")
            {
                next += new Vector2(-1, 0);
            }
            else if(stats.GetDirection() == "R")
            {
                next += new Vector2(1, 0);
            }
        }
        else if(stats.GetPattern()=="H")
        {
            if(stats.GetDirection() == "L")
            {
                next += new Vector2(0, -1);
            }
            else if(stats.GetDirection() == "R")
            {
                next += new Vector2(0, 1);
            }
        }

        //===位置および方向毎の新規エフェクト生成===
        if(stats.GetDirection()=="L")
        {
            // && binds tighter than ||, so this reads ("W" and x <= -1) or ("H" and y <= -1). From
            // x = -1 the next cell is -2, and the ending prefab colored by set[0] is spawned.
            if(stats.GetPattern()=="W" && now.x <= -1 || stats.GetPattern()=="H" && now.y <= -1)
            {
                SetColor(next, "End");
                obj = Instantiate(targetEnd, position, rotation);
            }
            else
            {
                SetColor(next, "Contenue");
                obj = Instantiate(targetContenue, position, rotation);
            }
        }
        else if(stats.GetDirection()=="R")
        {
            // Mirror of the "L" case: from x = 1 the next cell is 2, so the ending prefab uses
            // set[4].
            if(stats.GetPattern()=="W" && now.x >= 1 || stats.GetPattern()=="H" && now.y >= 1)
            {
                SetColor(next, "End");
                obj = Instantiate(targetEnd, position, rotation);
            }
            else
            {
                SetColor(next, "Contenue");
                obj = Instantiate(targetContenue, position, rotation);
            }

        }

        //=== 新規エフェクトスクリプトへパラメタ受け渡し ===
        EraseEffectStats nextStats = obj.GetComponent<EraseEffectStats>();
        // The spawned object receives next as its current cell, so its own delete acts on the cell
        // this step moved to.
        nextStats.SetNowPos(next);
        nextStats.SetStartPos(stats.GetStartPos());
        nextStats.SetPattern(stats.GetPattern());
        nextStats.SetDirection(stats.GetDirection());
        nextStats.SetColorSet(stats.GetColorSet());
    }

    /// <summary>
    /// Reads the color at the cell's coordinate along the line plus 2 and assigns only the field
    /// named by type, leaving the other field unchanged.
    /// </summary>
    private void SetColor(Vector2 pos, string type)
    {
        Info.BlockColor[] set = stats.GetColorSet();
        float index;

        if(stats.GetPattern()=="W") index = pos.x + 2;
        else if(stats.GetPattern()=="H") index = pos.y + 2;
        else {index = 0; Debug.Log("PatternError");}

        switch(set[(int)index])
        {
            case Info.BlockColor.Blue:
                if(type == "Contenue")
                    targetContenue  = targetContenueBlue;
                else if(type== "End")
                    targetEnd = targetEndBlue;
                break;

            case Info.BlockColor.Green:
                if(type == "Contenue")
                    targetContenue = targetContenueGreen;
                else if(type == "End")
                    targetEnd = targetEndGreen;
                break;

            case Info.BlockColor.Yellow:
                if(type == "Contenue")
                    targetContenue = targetContenueYellow;
                else if(type == "End")
                    targetEnd = targetEndYellow;
                break;

            case Info.BlockColor.Orange:
                if(type == "Contenue")
                    targetContenue = targetContenueOrange;
                else if(type == "End")
                    targetEnd = targetEndOrange;
                break;

            case Info.BlockColor.Red:
                if(type == "Contenue")
                    targetContenue = targetContenueRed;
                else if(type == "End")
                    targetEnd = targetEndRed;
                break;

            case Info.BlockColor.Purple:
                if(type == "Contenue")
                    targetContenue = targetContenuePurple;
                else if(type == "End")
                    targetEnd = targetEndPurple;
                break;

            // A color outside the six cases clears both fields and logs.
            default: targetContenue = null; targetEnd = null; Debug.Log("ContenueChoisColorErrar"); break; 

        }

    }

    //Animation終了時に呼び出し
    void OnAnimationFinish()
    {
        // Called by the animation's final event; the successor spawned earlier is a separate
        // object and keeps running.
        Destroy(this.gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Requires a scene object tagged "Field" that has a Field component.
        fieldObj = GameObject.FindWithTag("Field");
        field = fieldObj.GetComponent<Field>();
        stats = gameObject.GetComponent<EraseEffectStats>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
