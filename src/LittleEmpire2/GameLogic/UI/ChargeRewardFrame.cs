/*
 * Sends the text of an input label as a charge reward request. The submit handler reads the label
 * at Input/i#text_109 under the frame root. It sends the text only when root, node and label all
 * exist and the text is not empty, and otherwise does nothing. The frame stays open after sending,
 * and the close message shuts it without a sound.
 */
namespace LittleEmpire2.GameLogic.UI
{
  using UnityEngine;

  internal class ChargeRewardFrame : GUIFrame
  {
    private bool Clicked;
    public static ChargeRewardFrame Instance = null;

    public ChargeRewardFrame(int id) : base(id)
    {
      needBlurScene = false;
      Instance = this;
      isModal = true;
    }

    private void HandleChargeRewardMsg(GUIMsg msg)
    {
      if (base.root != null)
      {
        Transform codeNode = base.root.transform.Find("Input/i#text_109");
        if (codeNode != null)
        {
          UILabel codeLabel = codeNode.gameObject.GetComponent<UILabel>();
          if (codeLabel != null)
          {
            string code = codeLabel.text;
            if (!string.IsNullOrEmpty(code))
            {
              // Any text that is not empty is sent as it is, with no trimming or format check
              // here.
              HttpMsgSender.HttpShopSender.ChargeRewardRequest(code);
            }
          }
        }
      }
    }

    private void OnChargeCloseBtn(GUIMsg msg)
    {
      App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChargeRewardFrame, false);
    }

    internal override void RegisterHandlers(GUIMsgMgr mgr)
    {
      base.RegisterHandlers(mgr);
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("OnChargeCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnChargeCloseBtn));
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("ChargeRewardMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleChargeRewardMsg));
    }

    internal override void UnRegisterHandlers(GUIMsgMgr mgr)
    {
      base.UnRegisterHandlers(mgr);
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("OnChargeCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnChargeCloseBtn));
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("ChargeRewardMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleChargeRewardMsg));
    }

    public override void Active()
    {
      base.Active();
    }
  }
}
