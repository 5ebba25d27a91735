/*
 * Holds friend ids to invite in InviteFriends. SelectedFriend toggles ids in and out of that list,
 * and Active only asks the view to run InitUI.
 */
namespace LittleEmpire2.GameLogic.UI
{
  using System;
  using System.Collections.Generic;

  public class ChickRunInviteFriendFrame : GUIFrame
  {
    public static ChickRunInviteFriendFrame Instance = null;
    public List<long> InviteFriends = new List<long>();
    protected FriendToWarItem lastSelectedItem;

    public ChickRunInviteFriendFrame(int id) : base(id)
    {
      Instance = this;
      isModal = true;
      needBlurScene = false;
    }

    internal override void RegisterHandlers(GUIMsgMgr mgr)
    {
      base.RegisterHandlers(mgr);
    }

    public void SelectedFriend(long friendId)
    {
      // Calling twice with the same id adds it and then removes it, so the list never holds a
      // duplicate. Active does not clear the list.
      if (this.InviteFriends.Contains(friendId))
      {
        this.InviteFriends.Remove(friendId);
      }
      else
      {
        this.InviteFriends.Add(friendId);
      }
    }

    internal override void UnRegisterHandlers(GUIMsgMgr mgr)
    {
      base.UnRegisterHandlers(mgr);
    }

    public override void Active()
    {
      base.Active();
      base.CallWapperFunction("InitUI", null);
    }
  }
}
