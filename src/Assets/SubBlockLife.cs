/*
 * Destroys its own game object once the tagged Manager reports GAMEOVER, checked every frame.
 */
using UnityEngine;

public class  SubBlockLife : MonoBehaviour {
    
    /** オブジェクト設定*/
    GameObject managerObj;
    /** インスタンス*/
    private Manager manager;

    /**
	* 初期処理
	*/
	void Start () {
        // Needs an object tagged Manager, holding a Manager component, at start.
        managerObj = GameObject.FindWithTag("Manager");
        manager = managerObj.GetComponent<Manager>();  
    }
	
	/**
     * 更新処理
     */
	void Update () {

        if (manager.GetGameStats() == Manager.GameStats.GAMEOVER)
        {
            //自殺
            Destroy(this.gameObject);
        }
    }
}
