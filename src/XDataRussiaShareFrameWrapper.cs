/*
 * Holds title and description labels and registers its GameObject with the CodeUpdateManager
 * singleton in Awake.
 */
using UnityEngine;

public class XDataRussiaShareFrameWrapper : MonoBehaviour
{
    public UILabel Title;
    public UILabel Desc;
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
    // Use this for initialization
    void Start()
    {
    
    }
}
