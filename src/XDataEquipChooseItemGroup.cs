using LittleEmpire2.GameLogic;
using UnityEngine;

/// <summary>
/// XData系列的装备选择的容器，挂载到container节点。
/// 要求子节点包含XDataEquipChooseItem组件。
/// </summary>
public class XDataEquipChooseItemGroup : MonoBehaviour
{
    /// <summary>
    /// Child entries in this group.
    /// </summary>
    public XDataEquipChooseItem[] Items;

    // Use this for initialization
    void Awake()
    {
        // Binds under the runtime type name.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {

	}
}
