/*
 * Bridges this component to its XData counterpart when the scene loads and keeps a target hero ID.
 * Awake copies the enabled flag and grid from that counterpart and makes sure a list populator
 * sits on its GameObject; SetTargetHeroID stores the ID and then calls RefreshUI.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic;
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;

public class ArtifactWearFrameWrapper : MonoBehaviour
{

    #region 数据

    public InfiniteListPopulator InfListPopulator;
    public UIGrid ListGrid;
    private long targetHeroID;

    #endregion

    #region 界面相关

    public void RefreshUI()
    {
    }

    public void SetTargetHeroID(long targetHeroID)
    {
        this.targetHeroID = targetHeroID;
        RefreshUI();
    }

    #endregion
    
    private void Awake()
    {
        XDataArtifactWearFrameWrapper ngui = GetComponent<XDataArtifactWearFrameWrapper>();
        if (ngui != null)
        {
            this.enabled = ngui.enabled;
            // Without a populator reference on the counterpart, InfListPopulator keeps whatever
            // value was serialized here.
            if (ngui.InfListPopulator != null)
            {
                // The existing populator is reused if present, and one is added only when it is
                // missing, so the GameObject never ends up with two of them.
                InfListPopulator = ngui.InfListPopulator.gameObject.GetComponent<InfiniteListPopulator>();
                if (InfListPopulator == null)
                {
                    InfListPopulator = ngui.InfListPopulator.gameObject.AddComponent<InfiniteListPopulator>();
                }
            }
            ListGrid = ngui.ListGrid;
        }
    }
}
