/*
 * Each frame, writes the Manager's high score into this object's TextMesh, using the Manager on
 * the serialized managerObj.
 */
using UnityEngine;

public class HighScore : MonoBehaviour
{
    [SerializeField]
    public GameObject managerObj;
    private Manager manager;
    private TextMesh TmComp;

    void Start()
    {
        manager = managerObj.GetComponent<Manager>();
        TmComp = GetComponent<TextMesh>();
    }

    void Update()
    {
        TmComp.text = manager.GetHighScore().ToString();
    }
}
