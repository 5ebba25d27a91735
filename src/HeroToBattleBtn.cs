/// <summary>
/// On click, reads Info from the HeroChooseItem on Item and sends it in a HeroToFightMsg through
/// the GUI message manager.
/// </summary>
public class HeroToBattleBtn : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject Item;

    public HeroToBattleBtn()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnClick()
    {
        LittleEmpire2.GameLogic.UI.HeroToFightMsg msg = new LittleEmpire2.GameLogic.UI.HeroToFightMsg("HeroToFightMsg");
        // Item must carry a HeroChooseItem; otherwise heroItem is null and reading Info throws.
        HeroChooseItem heroItem = this.Item.GetComponent<HeroChooseItem>();
        msg.Info = heroItem.Info;
        LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
    }
}
