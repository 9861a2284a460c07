using UnityEngine;

public class InsNewAnimEnd : MonoBehaviour
{
    private GameObject fieldObj;
    private Field field;
    private EraseEffectStats stats;

    //=== ブロック消滅 ===
    public void OnAnimationDeleteFieldBlock()
    {
        field.DeleteFieldBlock(stats.GetNowPos());
    }

    //=== オブジェクト消去 ===
    void OnAnimationFinish()
    {
        Destroy(this.gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        fieldObj = GameObject.FindWithTag("Field");
        field = fieldObj.GetComponent<Field>();
        stats = gameObject.GetComponent<EraseEffectStats>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
