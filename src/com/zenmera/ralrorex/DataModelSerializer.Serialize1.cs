/*
 * Routes one serialization request by integer key to a generated protobuf-net writer, one writer
 * per message or enum type, for a contiguous block of keys inside a TypeModel subclass. The caller
 * supplies the key, the object and an open ProtoWriter. The switch picks one static Write method,
 * converts obj to that method's parameter type and passes the same writer along, so all output
 * goes to the caller's writer and the method keeps no state of its own. Message keys mostly come
 * in threes: an outer type, then its nested PBRequest, then its PBResponse. A few extra nested
 * types and enums sit between these threes.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
namespace com.zenmera.ralrorex
{
    public sealed partial class DataModelSerializer : TypeModel
    {
        /// <summary>
        /// Writes obj with the writer that key selects. Only keys 128 through 255 are handled
        /// here, one type per key in an unbroken run. obj must already be the type its key names,
        /// because each case casts it directly. A mismatch throws InvalidCastException before that
        /// case's writer is called.
        /// </summary>
        public void Serialize1(int key, object obj, ProtoWriter protoWriter) {
      // The switch has no default branch. A key below 128 or above 255 matches no case, so nothing
      // is written to protoWriter and no exception is raised, and the caller gets a silent no-op
      // rather than an error. Within the block, keys follow the ordinal order of the full type
      // names, with nested names after their outer type, so a type's key can be found by its name.
      switch(key)
      {
        // The block opens on a response type, so key 128 maps to
        // PBAllianceInstanceFight.PBResponse. For this and every other reference-type case, a null
        // obj passes the cast unchanged and reaches the writer as null.
        case 128: rpc.PBAllianceInstanceFightPBResponseSerializer.Write ((global::rpc.PBAllianceInstanceFight.PBResponse)obj, protoWriter); break;
        // This is an enum case: obj is first unboxed as int and then converted to PBResultType.
        // Unboxing needs a boxed int or a boxed enum whose underlying type is int. A boxed long,
        // short or byte throws InvalidCastException even when the number fits, and a null obj
        // throws NullReferenceException before the writer is called.
        case 129: rpc.PBAllianceInstanceFightPBResultTypeSerializer.Write ((global::rpc.PBAllianceInstanceFight.PBResultType)(int)obj, protoWriter); break;
        // From here most groups are threes in key order. For example, 130 is the outer
        // PBAllianceInstanceGetDropApps, 131 is its PBRequest and 132 is its PBResponse.
        case 130: rpc.PBAllianceInstanceGetDropAppsSerializer.Write ((global::rpc.PBAllianceInstanceGetDropApps)obj, protoWriter); break;
        case 131: rpc.PBAllianceInstanceGetDropAppsPBRequestSerializer.Write ((global::rpc.PBAllianceInstanceGetDropApps.PBRequest)obj, protoWriter); break;
        case 132: rpc.PBAllianceInstanceGetDropAppsPBResponseSerializer.Write ((global::rpc.PBAllianceInstanceGetDropApps.PBResponse)obj, protoWriter); break;
        // The GetDropsDistListMessage three (133 to 135) comes before the GetDropsMessage three
        // (136 to 138) because, after the shared prefix, ordinal comparison puts 'D' before 'M'.
        case 133: rpc.PBAllianceInstanceGetDropsDistListMessageSerializer.Write ((global::rpc.PBAllianceInstanceGetDropsDistListMessage)obj, protoWriter); break;
        case 134: rpc.PBAllianceInstanceGetDropsDistListMessagePBRequestSerializer.Write ((global::rpc.PBAllianceInstanceGetDropsDistListMessage.PBRequest)obj, protoWriter); break;
        case 135: rpc.PBAllianceInstanceGetDropsDistListMessagePBResponseSerializer.Write ((global::rpc.PBAllianceInstanceGetDropsDistListMessage.PBResponse)obj, protoWriter); break;
        case 136: rpc.PBAllianceInstanceGetDropsMessageSerializer.Write ((global::rpc.PBAllianceInstanceGetDropsMessage)obj, protoWriter); break;
        case 137: rpc.PBAllianceInstanceGetDropsMessagePBRequestSerializer.Write ((global::rpc.PBAllianceInstanceGetDropsMessage.PBRequest)obj, protoWriter); break;
        case 138: rpc.PBAllianceInstanceGetDropsMessagePBResponseSerializer.Write ((global::rpc.PBAllianceInstanceGetDropsMessage.PBResponse)obj, protoWriter); break;
        // Each cast names one exact type, so key and type must match. Passing an outer
        // PBAllianceInstanceGetMemberRank object with key 140, which expects its PBRequest, throws
        // InvalidCastException.
        case 139: rpc.PBAllianceInstanceGetMemberRankSerializer.Write ((global::rpc.PBAllianceInstanceGetMemberRank)obj, protoWriter); break;
        case 140: rpc.PBAllianceInstanceGetMemberRankPBRequestSerializer.Write ((global::rpc.PBAllianceInstanceGetMemberRank.PBRequest)obj, protoWriter); break;
        case 141: rpc.PBAllianceInstanceGetMemberRankPBResponseSerializer.Write ((global::rpc.PBAllianceInstanceGetMemberRank.PBResponse)obj, protoWriter); break;
        case 142: rpc.PBAllianceInstanceGetTotalRankSerializer.Write ((global::rpc.PBAllianceInstanceGetTotalRank)obj, protoWriter); break;
        case 143: rpc.PBAllianceInstanceGetTotalRankPBRequestSerializer.Write ((global::rpc.PBAllianceInstanceGetTotalRank.PBRequest)obj, protoWriter); break;
        case 144: rpc.PBAllianceInstanceGetTotalRankPBResponseSerializer.Write ((global::rpc.PBAllianceInstanceGetTotalRank.PBResponse)obj, protoWriter); break;
        // The Open (145 to 147) and Prepare (148 to 150) threes finish the PBAllianceInstance
        // types. From 151 on, the keys move to other PBAlliance types in the same three-key
        // pattern.
        case 145: rpc.PBAllianceInstanceOpenSerializer.Write ((global::rpc.PBAllianceInstanceOpen)obj, protoWriter); break;
        case 146: rpc.PBAllianceInstanceOpenPBRequestSerializer.Write ((global::rpc.PBAllianceInstanceOpen.PBRequest)obj, protoWriter); break;
        case 147: rpc.PBAllianceInstanceOpenPBResponseSerializer.Write ((global::rpc.PBAllianceInstanceOpen.PBResponse)obj, protoWriter); break;
        case 148: rpc.PBAllianceInstancePrepareSerializer.Write ((global::rpc.PBAllianceInstancePrepare)obj, protoWriter); break;
        case 149: rpc.PBAllianceInstancePreparePBRequestSerializer.Write ((global::rpc.PBAllianceInstancePrepare.PBRequest)obj, protoWriter); break;
        case 150: rpc.PBAllianceInstancePreparePBResponseSerializer.Write ((global::rpc.PBAllianceInstancePrepare.PBResponse)obj, protoWriter); break;
        // Keys 151 through 174 are eight plain threes: log fetch, promotion, refresh, request
        // join, search name, shop exchange, update nickname and update signature. Eight groups of
        // three fill exactly 24 keys.
        case 151: rpc.PBAllianceLogFetchMessageSerializer.Write ((global::rpc.PBAllianceLogFetchMessage)obj, protoWriter); break;
        case 152: rpc.PBAllianceLogFetchMessagePBRequestSerializer.Write ((global::rpc.PBAllianceLogFetchMessage.PBRequest)obj, protoWriter); break;
        case 153: rpc.PBAllianceLogFetchMessagePBResponseSerializer.Write ((global::rpc.PBAllianceLogFetchMessage.PBResponse)obj, protoWriter); break;
        case 154: rpc.PBAlliancePromotionMessageSerializer.Write ((global::rpc.PBAlliancePromotionMessage)obj, protoWriter); break;
        case 155: rpc.PBAlliancePromotionMessagePBRequestSerializer.Write ((global::rpc.PBAlliancePromotionMessage.PBRequest)obj, protoWriter); break;
        case 156: rpc.PBAlliancePromotionMessagePBResponseSerializer.Write ((global::rpc.PBAlliancePromotionMessage.PBResponse)obj, protoWriter); break;
        case 157: rpc.PBAllianceRefreshMessageSerializer.Write ((global::rpc.PBAllianceRefreshMessage)obj, protoWriter); break;
        case 158: rpc.PBAllianceRefreshMessagePBRequestSerializer.Write ((global::rpc.PBAllianceRefreshMessage.PBRequest)obj, protoWriter); break;
        case 159: rpc.PBAllianceRefreshMessagePBResponseSerializer.Write ((global::rpc.PBAllianceRefreshMessage.PBResponse)obj, protoWriter); break;
        case 160: rpc.PBAllianceRequestJoinMessageSerializer.Write ((global::rpc.PBAllianceRequestJoinMessage)obj, protoWriter); break;
        case 161: rpc.PBAllianceRequestJoinMessagePBRequestSerializer.Write ((global::rpc.PBAllianceRequestJoinMessage.PBRequest)obj, protoWriter); break;
        case 162: rpc.PBAllianceRequestJoinMessagePBResponseSerializer.Write ((global::rpc.PBAllianceRequestJoinMessage.PBResponse)obj, protoWriter); break;
        case 163: rpc.PBAllianceSearchNameMessageSerializer.Write ((global::rpc.PBAllianceSearchNameMessage)obj, protoWriter); break;
        case 164: rpc.PBAllianceSearchNameMessagePBRequestSerializer.Write ((global::rpc.PBAllianceSearchNameMessage.PBRequest)obj, protoWriter); break;
        case 165: rpc.PBAllianceSearchNameMessagePBResponseSerializer.Write ((global::rpc.PBAllianceSearchNameMessage.PBResponse)obj, protoWriter); break;
        case 166: rpc.PBAllianceShopExchangeMessageSerializer.Write ((global::rpc.PBAllianceShopExchangeMessage)obj, protoWriter); break;
        case 167: rpc.PBAllianceShopExchangeMessagePBRequestSerializer.Write ((global::rpc.PBAllianceShopExchangeMessage.PBRequest)obj, protoWriter); break;
        case 168: rpc.PBAllianceShopExchangeMessagePBResponseSerializer.Write ((global::rpc.PBAllianceShopExchangeMessage.PBResponse)obj, protoWriter); break;
        case 169: rpc.PBAllianceUpdateNicknameMessageSerializer.Write ((global::rpc.PBAllianceUpdateNicknameMessage)obj, protoWriter); break;
        case 170: rpc.PBAllianceUpdateNicknameMessagePBRequestSerializer.Write ((global::rpc.PBAllianceUpdateNicknameMessage.PBRequest)obj, protoWriter); break;
        case 171: rpc.PBAllianceUpdateNicknameMessagePBResponseSerializer.Write ((global::rpc.PBAllianceUpdateNicknameMessage.PBResponse)obj, protoWriter); break;
        case 172: rpc.PBAllianceUpdateSignatureMessageSerializer.Write ((global::rpc.PBAllianceUpdateSignatureMessage)obj, protoWriter); break;
        case 173: rpc.PBAllianceUpdateSignatureMessagePBRequestSerializer.Write ((global::rpc.PBAllianceUpdateSignatureMessage.PBRequest)obj, protoWriter); break;
        case 174: rpc.PBAllianceUpdateSignatureMessagePBResponseSerializer.Write ((global::rpc.PBAllianceUpdateSignatureMessage.PBResponse)obj, protoWriter); break;
        // The PBAllianceWar types span keys 175 through 203. Most are threes, but the
        // report-detail group starting at 190 takes seven keys and the report-list group starting
        // at 197 takes four, because their extra nested types take the keys that follow.
        case 175: rpc.PBAllianceWarFightSerializer.Write ((global::rpc.PBAllianceWarFight)obj, protoWriter); break;
        case 176: rpc.PBAllianceWarFightPBRequestSerializer.Write ((global::rpc.PBAllianceWarFight.PBRequest)obj, protoWriter); break;
        case 177: rpc.PBAllianceWarFightPBResponseSerializer.Write ((global::rpc.PBAllianceWarFight.PBResponse)obj, protoWriter); break;
        case 178: rpc.PBAllianceWarLayoutSerializer.Write ((global::rpc.PBAllianceWarLayout)obj, protoWriter); break;
        case 179: rpc.PBAllianceWarLayoutPBRequestSerializer.Write ((global::rpc.PBAllianceWarLayout.PBRequest)obj, protoWriter); break;
        case 180: rpc.PBAllianceWarLayoutPBResponseSerializer.Write ((global::rpc.PBAllianceWarLayout.PBResponse)obj, protoWriter); break;
        case 181: rpc.PBAllianceWarMapSerializer.Write ((global::rpc.PBAllianceWarMap)obj, protoWriter); break;
        case 182: rpc.PBAllianceWarMapPBRequestSerializer.Write ((global::rpc.PBAllianceWarMap.PBRequest)obj, protoWriter); break;
        case 183: rpc.PBAllianceWarMapPBResponseSerializer.Write ((global::rpc.PBAllianceWarMap.PBResponse)obj, protoWriter); break;
        case 184: rpc.PBAllianceWarMemberListSerializer.Write ((global::rpc.PBAllianceWarMemberList)obj, protoWriter); break;
        case 185: rpc.PBAllianceWarMemberListPBRequestSerializer.Write ((global::rpc.PBAllianceWarMemberList.PBRequest)obj, protoWriter); break;
        case 186: rpc.PBAllianceWarMemberListPBResponseSerializer.Write ((global::rpc.PBAllianceWarMemberList.PBResponse)obj, protoWriter); break;
        case 187: rpc.PBAllianceWarReplaySerializer.Write ((global::rpc.PBAllianceWarReplay)obj, protoWriter); break;
        case 188: rpc.PBAllianceWarReplayPBRequestSerializer.Write ((global::rpc.PBAllianceWarReplay.PBRequest)obj, protoWriter); break;
        case 189: rpc.PBAllianceWarReplayPBResponseSerializer.Write ((global::rpc.PBAllianceWarReplay.PBResponse)obj, protoWriter); break;
        case 190: rpc.PBAllianceWarReportDetailSerializer.Write ((global::rpc.PBAllianceWarReportDetail)obj, protoWriter); break;
        case 191: rpc.PBAllianceWarReportDetailPBRequestSerializer.Write ((global::rpc.PBAllianceWarReportDetail.PBRequest)obj, protoWriter); break;
        case 192: rpc.PBAllianceWarReportDetailPBResponseSerializer.Write ((global::rpc.PBAllianceWarReportDetail.PBResponse)obj, protoWriter); break;
        // Keys 193 through 196 are further nested types of PBAllianceWarReportDetail, placed after
        // its PBResponse. These are PBWarDetail, PBWarEvent, the PBWarEventType enum and
        // PBWarPlayer.
        case 193: rpc.PBAllianceWarReportDetailPBWarDetailSerializer.Write ((global::rpc.PBAllianceWarReportDetail.PBWarDetail)obj, protoWriter); break;
        case 194: rpc.PBAllianceWarReportDetailPBWarEventSerializer.Write ((global::rpc.PBAllianceWarReportDetail.PBWarEvent)obj, protoWriter); break;
        // This is the second enum case, with the same int unbox as key 129. A boxed PBWarEventType
        // passes only when its underlying type is int, which is the C# default for enums. A boxed
        // int with no matching named member is still converted without any range check.
        case 195: rpc.PBAllianceWarReportDetailPBWarEventTypeSerializer.Write ((global::rpc.PBAllianceWarReportDetail.PBWarEventType)(int)obj, protoWriter); break;
        case 196: rpc.PBAllianceWarReportDetailPBWarPlayerSerializer.Write ((global::rpc.PBAllianceWarReportDetail.PBWarPlayer)obj, protoWriter); break;
        case 197: rpc.PBAllianceWarReportListSerializer.Write ((global::rpc.PBAllianceWarReportList)obj, protoWriter); break;
        case 198: rpc.PBAllianceWarReportListPBRequestSerializer.Write ((global::rpc.PBAllianceWarReportList.PBRequest)obj, protoWriter); break;
        case 199: rpc.PBAllianceWarReportListPBResponseSerializer.Write ((global::rpc.PBAllianceWarReportList.PBResponse)obj, protoWriter); break;
        // PBWarSimpleView is the single extra nested type of PBAllianceWarReportList. It takes key
        // 200, so the PBAllianceWarSelectPlayer three starts at 201.
        case 200: rpc.PBAllianceWarReportListPBWarSimpleViewSerializer.Write ((global::rpc.PBAllianceWarReportList.PBWarSimpleView)obj, protoWriter); break;
        case 201: rpc.PBAllianceWarSelectPlayerSerializer.Write ((global::rpc.PBAllianceWarSelectPlayer)obj, protoWriter); break;
        case 202: rpc.PBAllianceWarSelectPlayerPBRequestSerializer.Write ((global::rpc.PBAllianceWarSelectPlayer.PBRequest)obj, protoWriter); break;
        case 203: rpc.PBAllianceWarSelectPlayerPBResponseSerializer.Write ((global::rpc.PBAllianceWarSelectPlayer.PBResponse)obj, protoWriter); break;
        case 204: rpc.PBArenaGrabFightMessageSerializer.Write ((global::rpc.PBArenaGrabFightMessage)obj, protoWriter); break;
        case 205: rpc.PBArenaGrabFightMessagePBRequestSerializer.Write ((global::rpc.PBArenaGrabFightMessage.PBRequest)obj, protoWriter); break;
        case 206: rpc.PBArenaGrabFightMessagePBResponseSerializer.Write ((global::rpc.PBArenaGrabFightMessage.PBResponse)obj, protoWriter); break;
        // RewardArr is nested two levels deep, inside PBArenaGrabFightMessage.PBResponse, and
        // takes 207 right after that response. That pushes the PBArenaGrabFindOppsMessage three to
        // 208 through 210.
        case 207: rpc.PBArenaGrabFightMessagePBResponseRewardArrSerializer.Write ((global::rpc.PBArenaGrabFightMessage.PBResponse.RewardArr)obj, protoWriter); break;
        case 208: rpc.PBArenaGrabFindOppsMessageSerializer.Write ((global::rpc.PBArenaGrabFindOppsMessage)obj, protoWriter); break;
        case 209: rpc.PBArenaGrabFindOppsMessagePBRequestSerializer.Write ((global::rpc.PBArenaGrabFindOppsMessage.PBRequest)obj, protoWriter); break;
        case 210: rpc.PBArenaGrabFindOppsMessagePBResponseSerializer.Write ((global::rpc.PBArenaGrabFindOppsMessage.PBResponse)obj, protoWriter); break;
        // Keys 211 through 219 are three plain threes: arena PVP fight, arena shop exchange and
        // artifact enhance. This is why PBBaseMessage lands on 220.
        case 211: rpc.PBArenaPVPFightMessageSerializer.Write ((global::rpc.PBArenaPVPFightMessage)obj, protoWriter); break;
        case 212: rpc.PBArenaPVPFightMessagePBRequestSerializer.Write ((global::rpc.PBArenaPVPFightMessage.PBRequest)obj, protoWriter); break;
        case 213: rpc.PBArenaPVPFightMessagePBResponseSerializer.Write ((global::rpc.PBArenaPVPFightMessage.PBResponse)obj, protoWriter); break;
        case 214: rpc.PBArenaShopExchangeMessageSerializer.Write ((global::rpc.PBArenaShopExchangeMessage)obj, protoWriter); break;
        case 215: rpc.PBArenaShopExchangeMessagePBRequestSerializer.Write ((global::rpc.PBArenaShopExchangeMessage.PBRequest)obj, protoWriter); break;
        case 216: rpc.PBArenaShopExchangeMessagePBResponseSerializer.Write ((global::rpc.PBArenaShopExchangeMessage.PBResponse)obj, protoWriter); break;
        case 217: rpc.PBArtifactEnhanceMessageSerializer.Write ((global::rpc.PBArtifactEnhanceMessage)obj, protoWriter); break;
        case 218: rpc.PBArtifactEnhanceMessagePBRequestSerializer.Write ((global::rpc.PBArtifactEnhanceMessage.PBRequest)obj, protoWriter); break;
        case 219: rpc.PBArtifactEnhanceMessagePBResponseSerializer.Write ((global::rpc.PBArtifactEnhanceMessage.PBResponse)obj, protoWriter); break;
        // PBBaseMessage has no PBRequest or PBResponse in this block. Its only companion is the
        // Action enum at 221, so the BattleErrorLog three begins at 222.
        case 220: rpc.PBBaseMessageSerializer.Write ((global::rpc.PBBaseMessage)obj, protoWriter); break;
        // This is the third and last enum case, also reached through an int unbox. A null obj
        // throws NullReferenceException here instead of reaching the writer, unlike the
        // reference-type cases.
        case 221: rpc.PBBaseMessageActionSerializer.Write ((global::rpc.PBBaseMessage.Action)(int)obj, protoWriter); break;
        case 222: rpc.PBBattleErrorLogMessageSerializer.Write ((global::rpc.PBBattleErrorLogMessage)obj, protoWriter); break;
        case 223: rpc.PBBattleErrorLogMessagePBRequestSerializer.Write ((global::rpc.PBBattleErrorLogMessage.PBRequest)obj, protoWriter); break;
        case 224: rpc.PBBattleErrorLogMessagePBResponseSerializer.Write ((global::rpc.PBBattleErrorLogMessage.PBResponse)obj, protoWriter); break;
        case 225: rpc.PBBattleFightMessageSerializer.Write ((global::rpc.PBBattleFightMessage)obj, protoWriter); break;
        case 226: rpc.PBBattleFightMessagePBRequestSerializer.Write ((global::rpc.PBBattleFightMessage.PBRequest)obj, protoWriter); break;
        case 227: rpc.PBBattleFightMessagePBResponseSerializer.Write ((global::rpc.PBBattleFightMessage.PBResponse)obj, protoWriter); break;
        case 228: rpc.PBBattleReplayMessageSerializer.Write ((global::rpc.PBBattleReplayMessage)obj, protoWriter); break;
        case 229: rpc.PBBattleReplayMessagePBRequestSerializer.Write ((global::rpc.PBBattleReplayMessage.PBRequest)obj, protoWriter); break;
        case 230: rpc.PBBattleReplayMessagePBResponseSerializer.Write ((global::rpc.PBBattleReplayMessage.PBResponse)obj, protoWriter); break;
        // PBBattleReport at 231 stands alone with no nested types, so the next three starts at
        // 232.
        case 231: rpc.PBBattleReportSerializer.Write ((global::rpc.PBBattleReport)obj, protoWriter); break;
        // Keys 232 through 243 are four plain threes: bind email, building upgrade, buy activity
        // package and buy VIP reward. Four threes from 232 place the first PBCage type at 244.
        case 232: rpc.PBBindEmailMessageSerializer.Write ((global::rpc.PBBindEmailMessage)obj, protoWriter); break;
        case 233: rpc.PBBindEmailMessagePBRequestSerializer.Write ((global::rpc.PBBindEmailMessage.PBRequest)obj, protoWriter); break;
        case 234: rpc.PBBindEmailMessagePBResponseSerializer.Write ((global::rpc.PBBindEmailMessage.PBResponse)obj, protoWriter); break;
        case 235: rpc.PBBuildingUpgradeMessageSerializer.Write ((global::rpc.PBBuildingUpgradeMessage)obj, protoWriter); break;
        case 236: rpc.PBBuildingUpgradeMessagePBRequestSerializer.Write ((global::rpc.PBBuildingUpgradeMessage.PBRequest)obj, protoWriter); break;
        case 237: rpc.PBBuildingUpgradeMessagePBResponseSerializer.Write ((global::rpc.PBBuildingUpgradeMessage.PBResponse)obj, protoWriter); break;
        case 238: rpc.PBBuyActivityPackageMessageSerializer.Write ((global::rpc.PBBuyActivityPackageMessage)obj, protoWriter); break;
        case 239: rpc.PBBuyActivityPackageMessagePBRequestSerializer.Write ((global::rpc.PBBuyActivityPackageMessage.PBRequest)obj, protoWriter); break;
        case 240: rpc.PBBuyActivityPackageMessagePBResponseSerializer.Write ((global::rpc.PBBuyActivityPackageMessage.PBResponse)obj, protoWriter); break;
        case 241: rpc.PBBuyVipRewardMessageSerializer.Write ((global::rpc.PBBuyVipRewardMessage)obj, protoWriter); break;
        case 242: rpc.PBBuyVipRewardMessagePBRequestSerializer.Write ((global::rpc.PBBuyVipRewardMessage.PBRequest)obj, protoWriter); break;
        case 243: rpc.PBBuyVipRewardMessagePBResponseSerializer.Write ((global::rpc.PBBuyVipRewardMessage.PBResponse)obj, protoWriter); break;
        // The PBCage types fill keys 244 through 255 as four threes: attack, cancel layout,
        // defense harvest and defense invite.
        case 244: rpc.PBCageAttackSerializer.Write ((global::rpc.PBCageAttack)obj, protoWriter); break;
        case 245: rpc.PBCageAttackPBRequestSerializer.Write ((global::rpc.PBCageAttack.PBRequest)obj, protoWriter); break;
        case 246: rpc.PBCageAttackPBResponseSerializer.Write ((global::rpc.PBCageAttack.PBResponse)obj, protoWriter); break;
        case 247: rpc.PBCageCancelLayoutSerializer.Write ((global::rpc.PBCageCancelLayout)obj, protoWriter); break;
        case 248: rpc.PBCageCancelLayoutPBRequestSerializer.Write ((global::rpc.PBCageCancelLayout.PBRequest)obj, protoWriter); break;
        case 249: rpc.PBCageCancelLayoutPBResponseSerializer.Write ((global::rpc.PBCageCancelLayout.PBResponse)obj, protoWriter); break;
        case 250: rpc.PBCageDefenseHarvestSerializer.Write ((global::rpc.PBCageDefenseHarvest)obj, protoWriter); break;
        case 251: rpc.PBCageDefenseHarvestPBRequestSerializer.Write ((global::rpc.PBCageDefenseHarvest.PBRequest)obj, protoWriter); break;
        case 252: rpc.PBCageDefenseHarvestPBResponseSerializer.Write ((global::rpc.PBCageDefenseHarvest.PBResponse)obj, protoWriter); break;
        case 253: rpc.PBCageDefenseInviteSerializer.Write ((global::rpc.PBCageDefenseInvite)obj, protoWriter); break;
        case 254: rpc.PBCageDefenseInvitePBRequestSerializer.Write ((global::rpc.PBCageDefenseInvite.PBRequest)obj, protoWriter); break;
        // Key 255 is the last case. From 128 to 255 there are 128 keys with no gaps, and each key
        // makes exactly one writer call.
        case 255: rpc.PBCageDefenseInvitePBResponseSerializer.Write ((global::rpc.PBCageDefenseInvite.PBResponse)obj, protoWriter); break;
      }
      // Control reaches this point after a matching case's break, and also straight away when no
      // case matches. Any failure comes only as an exception from a cast or from the called
      // writer, never as a return value.
      return;
    }    }
}
