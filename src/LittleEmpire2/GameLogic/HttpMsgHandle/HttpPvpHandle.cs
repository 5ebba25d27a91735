/*
 * Handles PvP ranking and opponent-search replies by copying their lists into the battle-list data
 * system and refreshing the frames that show them. The static RankType decides which list of a
 * top-rank reply is read, so it has to hold the wanted kind when the reply comes in. Failed
 * replies change nothing.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgHandler;
using LittleEmpire2.GameLogic.Network.Http;
using LittleEmpire2.GameLogic.UI;
using rpc;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    class HttpPvpHandle
    {
        /// <summary>
        /// 0 reads topRankItems and 1 reads heroPowerRank. Any other value skips both lists but
        /// still lets an open rank frame refresh.
        /// </summary>
        public static int RankType = 0;
        public HttpPvpHandle()
        {
        }
        public static void HandleGetPVPRegionRankResponse(PBBaseMessage msg)
        {
           
        }
        public static void HandleGetPVPTopRankResponse(PBBaseMessage msg)
        {
            Logger.Log("HandleGetPVPTopRankResponseHandleGetPVPTopRankResponse");
            PBGetPVPTopRankMessage pb = msg.getPVPTopRank;

            if (pb.commonResponse.success)
            {
                DataSysBattleList dsCamp = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST) as DataSysBattleList;
                if(RankType == 0)
                {
                    // The old table is cleared first so it holds exactly this reply's items, keyed
                    // by each item's id.
                    dsCamp.TopListInfos.Clear();
                    foreach (var item in pb.response.topRankItems)
                    {
                        var topInfo = new TopListItemInfo();
                        topInfo.TopItem = item;
                        dsCamp.TopListInfos.Add(topInfo.TopItem.id, topInfo);
                    }

                    // Only the battle-list frame is refreshed here; the hero power path only gets
                    // the rank frame refresh below.
                    BattleListFrame.Instance.Refresh();
                }
                else if(RankType == 1)
                {
                    dsCamp.heroPowerRankList.Clear();
                    foreach (var item in pb.response.heroPowerRank)
                    {
                        dsCamp.heroPowerRankList.Add(item);
                    }
                }

                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.RankListFrame))
                {
                    // The rank frame is refreshed through its wrapper call only when it is already
                    // open; it isn't opened here.
                    RankListFrame.Instance.CallWapperFunction("RefreshFromServer", null);
                }
            }
        }

        public static void HandleArenaPVPFightResponse(PBBaseMessage msg)
        {
            
        }
        public static void HandleArenaPVPExerciseResponse(PBBaseMessage msg)
        {
           
        }

        public static void HandleFindPVPOpponentResponse(PBBaseMessage msg)
        {
            Logger.Log("HandleFindPVPOpponentResponseHandleFindPVPOpponentResponse");
            PBFindPVPOpponentMessage pb = msg.findPVPOpponent;

            if (pb.commonResponse.success)
            {
                DataSysBattleList dsCamp = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST) as DataSysBattleList;
                dsCamp.BattleItemInfos.Clear();
                DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                foreach (var item in pb.response.opps)
                {
                    var battleInfo = new BattleItemInfo();
                    battleInfo.Opponent = item;
                    // Self is true only for the entry whose user id matches the currently viewed
                    // user's id.
                    if(battleInfo.Opponent.userSimple.id == dsUser.ViewUser.userInfo.id)
                    {
                        battleInfo.Self = true;
                    }
                    else
                    {
                        battleInfo.Self = false;
                    }
                    // Entries are keyed by user id. If the reply repeats an id, the first entry is
                    // kept and the repeat only logs a warning.
                    if(!dsCamp.BattleItemInfos.ContainsKey(battleInfo.Opponent.userSimple.id))
                    {
                        dsCamp.BattleItemInfos.Add(battleInfo.Opponent.userSimple.id, battleInfo);
                    }
                    else
                    {
                        Logger.LogWarning("key exsit!!!");
                    }
                            
                }

                BattleListFrame.Instance.Refresh();
            }
        }

        public static void HandleSpyUserHeroResponse(PBBaseMessage msg)
        {
           
        }
    }
}
