using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.DataSystem;

public class ArtifactListItemSettings : MonoBehaviour {
    public bool IsEnhanceMode;

    /// <summary>
    /// 用于预制修改传入信息。
    /// Use for modifying parameter from prefab.
    /// </summary>
    public void SetEnhanceMode(object isEnhanceMode) {
        // Throws if the prefab passes anything but a boxed bool.
        IsEnhanceMode = (bool)isEnhanceMode;
    }
}
