using UnityEngine;

/// <summary>
/// Holds labels for an enemy warrior tip: HP, two attack and defence pairs and distance, plus a
/// root GameObject. Awake binds the GameObject to CodeUpdateManager by class name.
/// </summary>
public class XDataEmenyWarriorTipsFrameWrapper : MonoBehaviour 
{
    public UILabel HP;
    public UILabel Attack;
    public UILabel Defence;
    public UILabel Attack2;
    public UILabel Defence2;
    public UILabel Distance;
    public UnityEngine.GameObject Root;

	// Use this for initialization
    void Awake()
    {
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	void Start () 
    {
	}
}
