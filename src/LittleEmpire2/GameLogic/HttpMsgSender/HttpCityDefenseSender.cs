/*
 * Senders for cage actions. Each method builds a typed request, fills it from its parameters or
 * from DataSysWarrior statics, attaches it to a PBBaseMessage under the matching action and field,
 * and passes the caller's callback straight to App.HttpManager.SendMessage. No response is handled
 * here: the caller's callback receives the request and the response message and must read the
 * reply itself.
 */
using System;
using rpc;
using view;
using LittleEmpire2.GameLogic.Network.Http;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Network.Http;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    public class HttpCityDefenseSender
    {
        /// <summary>
        /// Sends the player's own cage home layout.
        /// </summary>
        public static void SendCageHomeLayoutMessage(PBViewLayout Formantion, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCageHomeLayout message = HttpMessageBuilder.Instance.BuildCommonMessage<PBCageHomeLayout>();
            message.request.layout = Formantion;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CageHomeLayout;
            baseMessage.cageHomeLayout = message;

            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }

        /// <summary>
        /// Sends a defense invite that carries only the common fields.
        /// </summary>
        public static void SendCageDefenseInviteMessage(Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCageDefenseInvite message = HttpMessageBuilder.Instance.BuildCommonMessage<PBCageDefenseInvite>();

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CageDefenseInvite;
            baseMessage.cageDefenseInvite = message;

            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }

        /// <summary>
        /// Cancels the player's own cage layout; the request has only the common fields.
        /// </summary>
        public static void SendCageCancelLayoutMessage(Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCageCancelLayout message = HttpMessageBuilder.Instance.BuildCommonMessage<PBCageCancelLayout>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CageCancelLayout;
            baseMessage.cageCancelLayout = message;

            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }

        /// <summary>
        /// Places a layout on behalf of the given friend, sending both the friend id and the
        /// formation.
        /// </summary>
        public static void SendCageFriendLayoutMessage(long FriendId, PBViewLayout Formantion, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCageFriendLayout message = HttpMessageBuilder.Instance.BuildCommonMessage<PBCageFriendLayout>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CageFriendLayout;

            message.request.friendId = FriendId;
            message.request.layout = Formantion;

            baseMessage.cageFriendLayout = message;
            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }

        /// <summary>
        /// The friend id is sent in the request field named id, not friendId as in the other friend
        /// requests.
        /// </summary>
        public static void SendCageFriendCancelLayoutMessage(long FriendId, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCageFriendCancelLayout message = HttpMessageBuilder.Instance.BuildCommonMessage<PBCageFriendCancelLayout>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CageFriendCancelLayout;
            baseMessage.cageFriendCancelLayout = message;
            message.request.id = FriendId;

            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }

        /// <summary>
        /// The parameter is sent as defenseId.
        /// </summary>
        public static void SendCageDefenseHarvestMessage(long Id, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCageDefenseHarvest message = HttpMessageBuilder.Instance.BuildCommonMessage<PBCageDefenseHarvest>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CageDefenseHarvest;
            baseMessage.cageDefenseHarvest = message;
            message.request.defenseId = Id;

            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }

        /// <summary>
        /// Asks for new opponents; the request has only the common fields.
        /// </summary>
        public static void SendCageRefreshOpponentMessage(Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCageRefreshOpponent message = HttpMessageBuilder.Instance.BuildCommonMessage<PBCageRefreshOpponent>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CageRefreshOpponent;
            baseMessage.cageRefreshOpponent = message;

            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }

        /// <summary>
        /// Parameters are EnemyId, BuildingId, FriendId and the layout, in that order; each is
        /// copied to the request field of the same name.
        /// </summary>
        public static void SendCageAttackMessage(long EnemyId, long BuildingId, long FriendId, PBViewLayout Formantion, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCageAttack message = HttpMessageBuilder.Instance.BuildCommonMessage<PBCageAttack>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CageAttack;
            baseMessage.cageAttack = message;
            message.request.enemyId = EnemyId;
            message.request.layout = Formantion;
            message.request.buildingId = BuildingId;
            message.request.friendId = FriendId;

            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }

        /// <summary>
        /// Sends a rescue for the given friend using the given layout.
        /// </summary>
        public static void SendCageRescueMessage(long FriendId, PBViewLayout Formantion, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCageRescue message = HttpMessageBuilder.Instance.BuildCommonMessage<PBCageRescue>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CageRescue;
            message.request.layout = Formantion;
            message.request.friendId = FriendId;
            baseMessage.cageRescue = message;

            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }

        /// <summary>
        /// Only the cage-help flag comes from the caller. The friend, building and enemy ids are
        /// read from DataSysWarrior statics at call time, so those must be set before this is sent.
        /// </summary>
        public static void SendCheckValidMessage(bool CheckCageHelp, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCheckValidMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBCheckValidMessage>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CheckValid;
            message.request.friendId = DataSysWarrior.HelpUserId;
            message.request.buildingId = DataSysWarrior.SlaveBuildingId;
            message.request.enemyId = DataSysWarrior.RobUserId;
            message.request.checkCageHelp = CheckCageHelp;
            baseMessage.checkValid = message;
            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }

        /// <summary>
        /// Releases the slave held in the given building.
        /// </summary>
        public static void SendCageReleaseSlaveMessage(long BuildingId, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCageReleaseSlave message = HttpMessageBuilder.Instance.BuildCommonMessage<PBCageReleaseSlave>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CageReleaseSlave;
            baseMessage.cageReleaseSlave = message;
            message.request.buildingId = BuildingId;

            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }

        /// <summary>
        /// Like SendCheckValidMessage, the building and enemy ids come from DataSysWarrior statics,
        /// but no friend id is sent.
        /// </summary>
        public static void SendCageRevengeInviteMessage(Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCageRevengeInvite message = HttpMessageBuilder.Instance.BuildCommonMessage<PBCageRevengeInvite>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CageRevengeInvite;
            message.request.buildingId = DataSysWarrior.SlaveBuildingId;
            message.request.enemyId = DataSysWarrior.RobUserId;
            baseMessage.cageRevengeInvite = message;

            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }

        /// <summary>
        /// IsIncome is the only request field sent here.
        /// </summary>
        public static void SendCageGetHelpOtherLayoutMessage(bool IsIncome, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCageGetHelpOtherLayout message = HttpMessageBuilder.Instance.BuildCommonMessage<PBCageGetHelpOtherLayout>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CageGetHelpOtherLayout;
            message.request.isIncome = IsIncome;
            baseMessage.cageGetHelpOtherLayout = message;

            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }

        /// <summary>
        /// Asks for the enemy list; the request has only the common fields.
        /// </summary>
        public static void SendCageGetEnemyMessage(Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCageGetEnemy message = HttpMessageBuilder.Instance.BuildCommonMessage<PBCageGetEnemy>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CageGetEnemy;
            baseMessage.cageGetEnemy = message;

            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }
    }
}
