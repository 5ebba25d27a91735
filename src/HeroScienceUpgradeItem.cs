/// <summary>
/// Keeps a ScienceUpgradeInfo and, when clicked, sends it in a ScienceUpgradeItemInfoMsg through
/// the GUI message manager; Awake copies the label and texture references from
/// XDataHeroScienceUpgradeItem when that component is present.
/// </summary>
public class HeroScienceUpgradeItem : UnityEngine.MonoBehaviour
{
    public LittleEmpire2.GameLogic.DataSystem.ScienceUpgradeInfo Info;
    public UnityEngine.GameObject NameLabel;
    public UnityEngine.GameObject textureUI;
    public UnityEngine.GameObject LevelLabel;
    public UnityEngine.GameObject DescLabel;

    public HeroScienceUpgradeItem()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void InitScienceUpgradeItem(LittleEmpire2.GameLogic.DataSystem.ScienceUpgradeInfo In)
    {
        Info = In;
    }

    private void OnClick()
    {
        LittleEmpire2.GameLogic.UI.ScienceUpgradeItemInfoMsg msg = new LittleEmpire2.GameLogic.UI.ScienceUpgradeItemInfoMsg("ScienceUpgradeItemInfoMsg");
        // Info stays null until InitScienceUpgradeItem has run, and in that case the message
        // carries null.
        msg.Info = Info;
        LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
    }

    void Awake()
    {
        var xdata = GetComponent<XDataHeroScienceUpgradeItem>();
        if (xdata != null)
        {
            this.enabled = xdata.enabled;
            this.NameLabel = xdata.NameLabel;
            this.textureUI = xdata.textureUI;
            this.LevelLabel = xdata.LevelLabel;
            this.DescLabel = xdata.DescLabel;
        }
    }

}
