/*
 * Holds arrays of name labels, open-time labels, open marks, hero anchors and active/inactive edge
 * objects for an event adventure view, plus a title label. Awake binds the GameObject by class
 * name.
 */
using UnityEngine;

public class XDataEventAdventureFrameWrapper : MonoBehaviour 
{
    public UILabel[] NameLabels;
    public UILabel[] OpenTimeLabels;
    public GameObject[] OpenMarkObjs;
    public Transform[] HeroAnchors;
    /// <summary>
    /// The active and inactive edge arrays are separate serialized lists whose lengths Unity does
    /// not tie together.
    /// </summary>
    public GameObject[] EdgeActiveObjs;
    public GameObject[] EdgeInactiveObjs;

    public UILabel TitleLabel;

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
