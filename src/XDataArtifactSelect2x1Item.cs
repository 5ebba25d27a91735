/*
 * Two-column template holding one XDataArtifactListItem reference. RequireComponent makes Unity
 * add a UIGrid to the same object, and the template binds with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript.Artifact;
using UnityEngine;

/// <summary>
/// 2x1两列展示模板。
/// </summary>
[RequireComponent(typeof(UIGrid))]
public class XDataArtifactSelect2x1Item : MonoBehaviour
{
    public XDataArtifactListItem Item;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {
	    
	}
}
