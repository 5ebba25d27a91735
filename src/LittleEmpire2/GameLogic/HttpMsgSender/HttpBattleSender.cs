/*
 * Builds and sends the battle requests: army layout, arena fights, campaign, alliance, raid and
 * elite instance prepare and fight reports, and battle error logs. Every method gets a typed
 * message from HttpMessageBuilder.Instance.BuildCommonMessage, fills its request fields, wraps it
 * in a PBBaseMessage by setting the action enum and the matching payload field, and hands it to a
 * sender. Most use HttpMgr.Instance.Request with no callback; the two alliance prepare overloads
 * use App.HttpManager.SendMessage with an HttpCallback. Fight reports read static state that other
 * code fills, namely Battle3DState and DataSysPlayBackData.fightHeros. So
 * RaidInstancePrepareRequest has to run before RaidInstanceFightRequest, because it stores the
 * CurrRaidType that the fight report sends.
 */
using System;
using rpc;
using view;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    internal class HttpBattleSender
    {
        /// <summary>
        /// InstanceFightRequest sends this level id in place of the current level config whenever
        /// App.Game.NeedCg is true.
        /// </summary>
        public const int FirstInstanceLevelId = 89900001;

        /// <summary>
        /// Sends the given layout as a LayoutArmy action. No callback is attached here, and only
        /// the layout is filled in beyond the common fields.
        /// </summary>
        public static void SendLayoutArmyMessageRequset(PBViewLayout formantion)
        {
            PBLayoutArmyMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBLayoutArmyMessage>();
            message.request.layout = formantion;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.LayoutArmy;
            baseMessage.layoutArmy = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));

            Logger.Log("SendLayoutArmyMessageRequset");
        }

        /// <summary>
        /// Sends a fight against oppid using the given layout, optionally tied to a mail.
        /// </summary>
        public static void SendArenaPVPFightMessageRequset(long oppid, PBViewLayout formantion, long mailID)
        {
            PBArenaPVPFightMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBArenaPVPFightMessage>();
            message.request.oppId = oppid;
            message.request.layout = formantion;
            // A mailID of -1 means no mail, and mailId then stays unset in the request. Any other
            // value, for example 42, is copied in. The log line prints mailID either way.
            if (mailID != -1)
            {
                message.request.mailId = mailID;
            }

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ArenaPVPFight;
            baseMessage.arenaPVPFight = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));

            Logger.Log("SendArenaPVPFightMessageRequset, oppid:" + oppid + "    mailID:" + mailID);
        }

        // Alliance Instances
        public static void AllianceInstancePrepareRequest(int levelid, int instid,
            System.Action<PBBaseMessage, PBBaseMessage> errorCallback)
        {
            // This overload resets the alliance data system's FightingIndex to -1 before it sends.
            // The other overload reads that index, so it will see -1 until something stores a real
            // value. The `as` cast gives null if DS_ALLIANCE is not a DataSysAlliance, and the
            // assignment would then throw.
            LittleEmpire2.GameLogic.DataSystem.DataSysAlliance allianceDataSys =
                App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_ALLIANCE)
                as LittleEmpire2.GameLogic.DataSystem.DataSysAlliance;
            allianceDataSys.FightingIndex = -1L;

            PBAllianceInstancePrepare message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceInstancePrepare>();
            message.request.levelId = levelid;
            message.request.instanceId = instid;
            Logger.LogYellow("Sending AllianceInstance Preparation w/ inst ID: " + instid);

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.AllianceInstancePrepare;
            baseMessage.allianceInstancePrepare = message;

            // A successful reply goes straight to
            // HttpBattleHandle.HandlePBAllianceInstancePrepareResponse, and the request argument
            // is ignored. errorCallback is passed through unchanged. This overload sends neither
            // isLockInstance nor fightingIndex.
            App.HttpManager.SendMessage(baseMessage,
                new LittleEmpire2.GameLogic.Network.Http.HttpCallback((req, resp) =>
                {
                    LittleEmpire2.GameLogic.HttpMsgHandle.HttpBattleHandle.HandlePBAllianceInstancePrepareResponse(
                        resp);
                }, errorCallback, true));
        }

        /// <summary>
        /// Unlike the overload above, this one sends islock and the current FightingIndex, and it
        /// leaves the index unchanged. Both success and error handling belong to the caller's
        /// callbacks.
        /// </summary>
        public static void AllianceInstancePrepareRequest(int levelid, int instid, bool islock,
            System.Action<PBBaseMessage, PBBaseMessage> successCallback,
            System.Action<PBBaseMessage, PBBaseMessage> errorCallback)
        {
            PBAllianceInstancePrepare message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceInstancePrepare>();
            message.request.levelId = levelid;
            message.request.instanceId = instid;
            message.request.isLockInstance = islock;
            LittleEmpire2.GameLogic.DataSystem.DataSysAlliance allianceDataSys =
                App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_ALLIANCE)
                as LittleEmpire2.GameLogic.DataSystem.DataSysAlliance;
            // -1 is the value the other overload stores. Here it is only logged, and it is still
            // sent as fightingIndex.
            if (allianceDataSys.FightingIndex == -1)
            {
                Logger.LogRed("No valid fighting index.");
            }
            message.request.fightingIndex = allianceDataSys.FightingIndex;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.AllianceInstancePrepare;
            baseMessage.allianceInstancePrepare = message;

            App.HttpManager.SendMessage(baseMessage,
                new LittleEmpire2.GameLogic.Network.Http.HttpCallback(successCallback, errorCallback, true));
        }

        public static void InstancePrepareRequest(int levelID)
        {
            // If the artifact synthesis frame is active, its stack is cached before the instance
            // prepare request goes out. Otherwise the frame is not touched.
            if (App.Game.GUIFrameMgr.IsActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.ArtifactSynthesisFrame))
            {
                LittleEmpire2.GameLogic.UI.ArtifactSynthesisFrame.Instance.CacheStack();
            }
            PBInstancePrepareMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBInstancePrepareMessage>();
            message.request.levelId = levelID;
            Logger.LogYellow("Sending Instance Preparation w/ Level ID: " + levelID);
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.InstancePrepare;
            baseMessage.instancePrepare = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }

        public static void InstanceFightRequest(LBE.Data.PlaybackData[] playbacks, LBE.Data.BattleResult result,
            int deadHerosBefore = 0)
        {
            PBInstanceFightMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBInstanceFightMessage>();

            // The checksum field is flagged as present and filled with
            // HttpMessageBuilder.MockupChecksum. AllianceInstFightRequest does the same.
            message.commonRequest.instanceMd5Specified = true;
            message.commonRequest.instanceMd5 = HttpMessageBuilder.MockupChecksum;

            // With NeedCg set, the level is the fixed FirstInstanceLevelId. Otherwise it comes
            // from Battle3DState.CurrInstanceLevelConfig, which must already be set or this line
            // throws.
            if (App.Game.NeedCg)
            {
                message.request.levelId = HttpBattleSender.FirstInstanceLevelId;
            }
            else
            {
                message.request.levelId = LittleEmpire2.GameLogic.GameState.Battle3DState.CurrInstanceLevelConfig.LevelID;
            }
            message.request.playbacks.AddRange(playbacks);
            message.request.type = result.IsLeftWin ? PBResultType.WIN : PBResultType.LOSE;
            // fightHeros is a shared static list that is read here without being cleared. It
            // therefore has to hold the heroes of this battle when the report is built.
            message.request.heroLayoutData.AddRange(LittleEmpire2.GameLogic.DataSystem.DataSysPlayBackData.fightHeros);//新增布阵数据
            // The count starts from the caller's deadHerosBefore, which defaults to 0. It then
            // adds one for each hero among the left side's dead warriors; dead non-hero warriors
            // are not counted.
            int deadHeros = deadHerosBefore;
            foreach (LBE.Data.WarriorInfo warrior in result.LeftDeadWarriors)
            {
                if (warrior.IsHero)
                {
                    ++deadHeros;
                }
            }

            // A count of 0 gives 3 stars, exactly 1 gives 2 stars, and 2 or more give 1 star. For
            // example, deadHerosBefore 1 plus one dead hero in LeftDeadWarriors makes 2, so 1
            // star. The rating is computed for losses too.
            if (deadHeros == 0)
            {
                message.request.star = 3;
            }
            else if (deadHeros == 1)
            {
                message.request.star = 2;
            }
            else
            {
                message.request.star = 1;
            }
            // The star count is also stored in Battle3DState.InstanceStar so that other code can
            // read it after the request is sent.
            LittleEmpire2.GameLogic.GameState.Battle3DState.InstanceStar = message.request.star;
            // battleId is Unity's Time.time, in seconds since startup, truncated to an int. For
            // example, 123.9 becomes 123, so two reports sent within the same second get the same
            // id.
            message.request.battleId = (int)UnityEngine.Time.time;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.InstanceFight;
            baseMessage.instanceFight = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
            Logger.Log("DataSysPlayBackData.fightHeros: " + LittleEmpire2.GameLogic.DataSystem.DataSysPlayBackData.fightHeros.Count);
        }

        public static void AllianceInstFightRequest(LBE.Data.PlaybackData playback,
            LBE.Data.BattleResult result)
        {
            PBAllianceInstanceFight message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceInstanceFight>();

            message.commonRequest.instanceMd5Specified = true;
            message.commonRequest.instanceMd5 = HttpMessageBuilder.MockupChecksum;
            // The instance id comes from Battle3DState.CurrAllianceInstConfig, which must be set
            // before this call. Only one playback is sent here, and unlike the campaign report no
            // star rating is included.
            message.request.instanceId =
                LittleEmpire2.GameLogic.GameState.Battle3DState.CurrAllianceInstConfig.InstanceID;
            message.request.playback = playback;
            // This uses the PBResultType nested in PBAllianceInstanceFight, not the shared
            // PBResultType.
            message.request.type = result.IsLeftWin ? PBAllianceInstanceFight.PBResultType.WIN
                : PBAllianceInstanceFight.PBResultType.LOSE;
            message.request.heroLayoutData.AddRange(LittleEmpire2.GameLogic.DataSystem.DataSysPlayBackData.fightHeros);

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.AllianceInstanceFight;
            baseMessage.allianceInstanceFight = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
            Logger.Log("AllianceInstFightRequest.fightHeros: " + LittleEmpire2.GameLogic.DataSystem.DataSysPlayBackData.fightHeros.Count);
        }

        public static void RaidInstancePrepareRequest(int type, int difficulty)
        {
            // CurrRaidType is stored before the send so that RaidInstanceFightRequest can report
            // the same raid type later.
            LittleEmpire2.GameLogic.GameState.Battle3DState.CurrRaidType = type;
            PBRaidInstancePrepareMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBRaidInstancePrepareMessage>();
            message.request.type = type;
            message.request.difficulty = difficulty;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.RaidInstancePrepare;
            baseMessage.raidInstancePrepare = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }

        public static void RaidInstanceFightRequest(LBE.Data.PlaybackData playback, bool leftWin)
        {
            PBRaidInstanceFightMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBRaidInstanceFightMessage>();
            // Type and difficulty are both taken from Battle3DState rather than from parameters.
            // The type is the one RaidInstancePrepareRequest stored.
            message.request.type = LittleEmpire2.GameLogic.GameState.Battle3DState.CurrRaidType;
            message.request.playback = playback;
            message.request.resultType = leftWin ? PBRaidInstanceFightMessage.PBResultType.WIN : PBRaidInstanceFightMessage.PBResultType.LOSE;
            message.request.heroLayoutData.AddRange(LittleEmpire2.GameLogic.DataSystem.DataSysPlayBackData.fightHeros);
            message.request.difficulty = LittleEmpire2.GameLogic.GameState.Battle3DState.RaidInstanceDifficulty;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.RaidInstanceFight;
            baseMessage.raidInstanceFight = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }

        /// <summary>
        /// Sends the elite instance id and a version, which is 0 when the caller leaves it out. The
        /// action and payload field both use the ACT_ELITE_PREPARE name.
        /// </summary>
        public static void EliteInstancePrepareRequest(int id, int version = 0)
        {
            PBEliteInstancePrepareMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBEliteInstancePrepareMessage>();
            message.request.instanceId = id;
            message.request.version = version;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ACT_ELITE_PREPARE;
            baseMessage.ACT_ELITE_PREPARE = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }

        public static void EliteInstanceFightRequest(LBE.Data.PlaybackData playback, bool leftWin, int levelID)
        {
            PBEliteInstanceFightMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBEliteInstanceFightMessage>();
            // The levelID parameter fills the instanceId field. The confirm is sent under
            // ACT_ELITE_CONFIRM, with the shared PBResultType and the current fightHeros.
            message.request.instanceId = levelID;
            message.request.playback = playback;
            message.request.resultType = leftWin ? PBResultType.WIN : PBResultType.LOSE;
            message.request.heroLayoutData.AddRange(LittleEmpire2.GameLogic.DataSystem.DataSysPlayBackData.fightHeros);
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ACT_ELITE_CONFIRM;
            baseMessage.ACT_ELITE_CONFIRM = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }

        /// <summary>
        /// Sends only the given method name as a BattleErrorLog action. No other detail is
        /// attached, and no callback is registered.
        /// </summary>
        public static void PBBattleErrorLogMessage(string methodName)
        {
            PBBattleErrorLogMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBBattleErrorLogMessage>();
            message.request.method = methodName;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BattleErrorLog;
            baseMessage.battleErrorLog = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }
    }
}
