using UnityEngine;

/// <summary>
/// Holds a formation grid, its item template, an auto button and two title labels, and binds the
/// GameObject by class name in Awake.
/// </summary>
public class XDataFormationFrameWrapper : MonoBehaviour 
{
    public GameObject Grid;
    public GameObject FormationItem;
    public GameObject AutoButton;


    public UILabel TitleText1;
    public UILabel TitleText2;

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
