/*
 * Deserializes one message type chosen by an integer key: Deserialize1 switches on key, casts obj
 * to the type that key stands for, and passes it with protoReader to that type's Read method,
 * returning whatever Read returns. Most keys go to a static Read on a per-type serializer class,
 * while keys 129, 195 and 221 instead call _129, _195 and _221 on this class. Keys are paired one
 * to one with types, and the type names rise alphabetically with the keys. Only keys 128 through
 * 255 have a case here, and any other key returns null without touching obj or the reader.
 */
using rpc;
using ProtoBuf;
using ProtoBuf.Meta;

namespace com.zenmera.ralrorex
{
	public sealed partial class DataModelSerializer : TypeModel
	{
		/// <summary>
		/// key selects the target type, obj is the instance handed to that type's Read, and
		/// protoReader is passed through unchanged; obj must already be of the type its key names,
		/// because the cast is made before Read is called.
		/// </summary>
		public object Deserialize1 (int key, object obj, ProtoReader protoReader)
		{
			// Every case returns directly, so cases never fall through into each other. An
			// incompatible non-null obj makes the explicit cast throw InvalidCastException before
			// Read runs. Trace: key 131 casts obj to PBAllianceInstanceGetDropApps.PBRequest and
			// returns PBAllianceInstanceGetDropAppsPBRequestSerializer.Read(thatRequest,
			// protoReader).
			switch (key) {
			// Key 128 reads the PBResponse nested in PBAllianceInstanceFight, so this key range
			// opens partway through that message's entries rather than on an outer message type.
			case 128:
				return PBAllianceInstanceFightPBResponseSerializer.Read ((PBAllianceInstanceFight.PBResponse)obj, protoReader);
			// Key 129 passes obj to _129 on this class without any cast, so no type check is made
			// in this method for this key.
			case 129:
				return _129 (obj, protoReader);
			// From here keys mostly run in threes per message, the outer type, then its nested
			// PBRequest, then its nested PBResponse, as with 130, 131 and 132 for
			// PBAllianceInstanceGetDropApps.
			case 130:
				return PBAllianceInstanceGetDropAppsSerializer.Read ((PBAllianceInstanceGetDropApps)obj, protoReader);
			case 131:
				return PBAllianceInstanceGetDropAppsPBRequestSerializer.Read ((PBAllianceInstanceGetDropApps.PBRequest)obj, protoReader);
			case 132:
				return PBAllianceInstanceGetDropAppsPBResponseSerializer.Read ((PBAllianceInstanceGetDropApps.PBResponse)obj, protoReader);
			// Keys 133 to 138 read two similarly named types, GetDropsDistListMessage and
			// GetDropsMessage; each key casts to its own exact type, so swapping two case bodies
			// would make calls for those keys fail their casts.
			case 133:
				return PBAllianceInstanceGetDropsDistListMessageSerializer.Read ((PBAllianceInstanceGetDropsDistListMessage)obj, protoReader);
			case 134:
				return PBAllianceInstanceGetDropsDistListMessagePBRequestSerializer.Read ((PBAllianceInstanceGetDropsDistListMessage.PBRequest)obj, protoReader);
			case 135:
				return PBAllianceInstanceGetDropsDistListMessagePBResponseSerializer.Read ((PBAllianceInstanceGetDropsDistListMessage.PBResponse)obj, protoReader);
			case 136:
				return PBAllianceInstanceGetDropsMessageSerializer.Read ((PBAllianceInstanceGetDropsMessage)obj, protoReader);
			case 137:
				return PBAllianceInstanceGetDropsMessagePBRequestSerializer.Read ((PBAllianceInstanceGetDropsMessage.PBRequest)obj, protoReader);
			case 138:
				return PBAllianceInstanceGetDropsMessagePBResponseSerializer.Read ((PBAllianceInstanceGetDropsMessage.PBResponse)obj, protoReader);
			case 139:
				return PBAllianceInstanceGetMemberRankSerializer.Read ((PBAllianceInstanceGetMemberRank)obj, protoReader);
			case 140:
				return PBAllianceInstanceGetMemberRankPBRequestSerializer.Read ((PBAllianceInstanceGetMemberRank.PBRequest)obj, protoReader);
			case 141:
				return PBAllianceInstanceGetMemberRankPBResponseSerializer.Read ((PBAllianceInstanceGetMemberRank.PBResponse)obj, protoReader);
			case 142:
				return PBAllianceInstanceGetTotalRankSerializer.Read ((PBAllianceInstanceGetTotalRank)obj, protoReader);
			case 143:
				return PBAllianceInstanceGetTotalRankPBRequestSerializer.Read ((PBAllianceInstanceGetTotalRank.PBRequest)obj, protoReader);
			case 144:
				return PBAllianceInstanceGetTotalRankPBResponseSerializer.Read ((PBAllianceInstanceGetTotalRank.PBResponse)obj, protoReader);
			case 145:
				return PBAllianceInstanceOpenSerializer.Read ((PBAllianceInstanceOpen)obj, protoReader);
			case 146:
				return PBAllianceInstanceOpenPBRequestSerializer.Read ((PBAllianceInstanceOpen.PBRequest)obj, protoReader);
			case 147:
				return PBAllianceInstanceOpenPBResponseSerializer.Read ((PBAllianceInstanceOpen.PBResponse)obj, protoReader);
			case 148:
				return PBAllianceInstancePrepareSerializer.Read ((PBAllianceInstancePrepare)obj, protoReader);
			case 149:
				return PBAllianceInstancePreparePBRequestSerializer.Read ((PBAllianceInstancePrepare.PBRequest)obj, protoReader);
			case 150:
				return PBAllianceInstancePreparePBResponseSerializer.Read ((PBAllianceInstancePrepare.PBResponse)obj, protoReader);
			// Ascending keys follow the alphabetical order of type names, as
			// AllianceInstancePrepare at 148 to 150 is followed by AllianceLogFetchMessage at 151;
			// any added or changed case must keep its key matched to the exact type it casts to.
			case 151:
				return PBAllianceLogFetchMessageSerializer.Read ((PBAllianceLogFetchMessage)obj, protoReader);
			case 152:
				return PBAllianceLogFetchMessagePBRequestSerializer.Read ((PBAllianceLogFetchMessage.PBRequest)obj, protoReader);
			case 153:
				return PBAllianceLogFetchMessagePBResponseSerializer.Read ((PBAllianceLogFetchMessage.PBResponse)obj, protoReader);
			case 154:
				return PBAlliancePromotionMessageSerializer.Read ((PBAlliancePromotionMessage)obj, protoReader);
			case 155:
				return PBAlliancePromotionMessagePBRequestSerializer.Read ((PBAlliancePromotionMessage.PBRequest)obj, protoReader);
			case 156:
				return PBAlliancePromotionMessagePBResponseSerializer.Read ((PBAlliancePromotionMessage.PBResponse)obj, protoReader);
			case 157:
				return PBAllianceRefreshMessageSerializer.Read ((PBAllianceRefreshMessage)obj, protoReader);
			case 158:
				return PBAllianceRefreshMessagePBRequestSerializer.Read ((PBAllianceRefreshMessage.PBRequest)obj, protoReader);
			case 159:
				return PBAllianceRefreshMessagePBResponseSerializer.Read ((PBAllianceRefreshMessage.PBResponse)obj, protoReader);
			case 160:
				return PBAllianceRequestJoinMessageSerializer.Read ((PBAllianceRequestJoinMessage)obj, protoReader);
			case 161:
				return PBAllianceRequestJoinMessagePBRequestSerializer.Read ((PBAllianceRequestJoinMessage.PBRequest)obj, protoReader);
			case 162:
				return PBAllianceRequestJoinMessagePBResponseSerializer.Read ((PBAllianceRequestJoinMessage.PBResponse)obj, protoReader);
			case 163:
				return PBAllianceSearchNameMessageSerializer.Read ((PBAllianceSearchNameMessage)obj, protoReader);
			case 164:
				return PBAllianceSearchNameMessagePBRequestSerializer.Read ((PBAllianceSearchNameMessage.PBRequest)obj, protoReader);
			case 165:
				return PBAllianceSearchNameMessagePBResponseSerializer.Read ((PBAllianceSearchNameMessage.PBResponse)obj, protoReader);
			case 166:
				return PBAllianceShopExchangeMessageSerializer.Read ((PBAllianceShopExchangeMessage)obj, protoReader);
			case 167:
				return PBAllianceShopExchangeMessagePBRequestSerializer.Read ((PBAllianceShopExchangeMessage.PBRequest)obj, protoReader);
			case 168:
				return PBAllianceShopExchangeMessagePBResponseSerializer.Read ((PBAllianceShopExchangeMessage.PBResponse)obj, protoReader);
			case 169:
				return PBAllianceUpdateNicknameMessageSerializer.Read ((PBAllianceUpdateNicknameMessage)obj, protoReader);
			case 170:
				return PBAllianceUpdateNicknameMessagePBRequestSerializer.Read ((PBAllianceUpdateNicknameMessage.PBRequest)obj, protoReader);
			case 171:
				return PBAllianceUpdateNicknameMessagePBResponseSerializer.Read ((PBAllianceUpdateNicknameMessage.PBResponse)obj, protoReader);
			case 172:
				return PBAllianceUpdateSignatureMessageSerializer.Read ((PBAllianceUpdateSignatureMessage)obj, protoReader);
			case 173:
				return PBAllianceUpdateSignatureMessagePBRequestSerializer.Read ((PBAllianceUpdateSignatureMessage.PBRequest)obj, protoReader);
			case 174:
				return PBAllianceUpdateSignatureMessagePBResponseSerializer.Read ((PBAllianceUpdateSignatureMessage.PBResponse)obj, protoReader);
			// Alliance war types take keys 175 to 203; most use three keys, but
			// PBAllianceWarReportDetail and PBAllianceWarReportList use more because of extra
			// nested types.
			case 175:
				return PBAllianceWarFightSerializer.Read ((PBAllianceWarFight)obj, protoReader);
			case 176:
				return PBAllianceWarFightPBRequestSerializer.Read ((PBAllianceWarFight.PBRequest)obj, protoReader);
			case 177:
				return PBAllianceWarFightPBResponseSerializer.Read ((PBAllianceWarFight.PBResponse)obj, protoReader);
			case 178:
				return PBAllianceWarLayoutSerializer.Read ((PBAllianceWarLayout)obj, protoReader);
			case 179:
				return PBAllianceWarLayoutPBRequestSerializer.Read ((PBAllianceWarLayout.PBRequest)obj, protoReader);
			case 180:
				return PBAllianceWarLayoutPBResponseSerializer.Read ((PBAllianceWarLayout.PBResponse)obj, protoReader);
			case 181:
				return PBAllianceWarMapSerializer.Read ((PBAllianceWarMap)obj, protoReader);
			case 182:
				return PBAllianceWarMapPBRequestSerializer.Read ((PBAllianceWarMap.PBRequest)obj, protoReader);
			case 183:
				return PBAllianceWarMapPBResponseSerializer.Read ((PBAllianceWarMap.PBResponse)obj, protoReader);
			case 184:
				return PBAllianceWarMemberListSerializer.Read ((PBAllianceWarMemberList)obj, protoReader);
			case 185:
				return PBAllianceWarMemberListPBRequestSerializer.Read ((PBAllianceWarMemberList.PBRequest)obj, protoReader);
			case 186:
				return PBAllianceWarMemberListPBResponseSerializer.Read ((PBAllianceWarMemberList.PBResponse)obj, protoReader);
			case 187:
				return PBAllianceWarReplaySerializer.Read ((PBAllianceWarReplay)obj, protoReader);
			case 188:
				return PBAllianceWarReplayPBRequestSerializer.Read ((PBAllianceWarReplay.PBRequest)obj, protoReader);
			case 189:
				return PBAllianceWarReplayPBResponseSerializer.Read ((PBAllianceWarReplay.PBResponse)obj, protoReader);
			case 190:
				return PBAllianceWarReportDetailSerializer.Read ((PBAllianceWarReportDetail)obj, protoReader);
			case 191:
				return PBAllianceWarReportDetailPBRequestSerializer.Read ((PBAllianceWarReportDetail.PBRequest)obj, protoReader);
			case 192:
				return PBAllianceWarReportDetailPBResponseSerializer.Read ((PBAllianceWarReportDetail.PBResponse)obj, protoReader);
			// PBAllianceWarReportDetail breaks the three-key pattern: after its message, request
			// and response at 190 to 192 come its nested PBWarDetail at 193 and PBWarEvent at 194,
			// and its keys continue up to 196.
			case 193:
				return PBAllianceWarReportDetailPBWarDetailSerializer.Read ((PBAllianceWarReportDetail.PBWarDetail)obj, protoReader);
			case 194:
				return PBAllianceWarReportDetailPBWarEventSerializer.Read ((PBAllianceWarReportDetail.PBWarEvent)obj, protoReader);
			// Key 195, between PBWarEvent and PBWarPlayer, goes to _195 with obj uncast, in the
			// same way as 129.
			case 195:
				return _195 (obj, protoReader);
			case 196:
				return PBAllianceWarReportDetailPBWarPlayerSerializer.Read ((PBAllianceWarReportDetail.PBWarPlayer)obj, protoReader);
			case 197:
				return PBAllianceWarReportListSerializer.Read ((PBAllianceWarReportList)obj, protoReader);
			case 198:
				return PBAllianceWarReportListPBRequestSerializer.Read ((PBAllianceWarReportList.PBRequest)obj, protoReader);
			case 199:
				return PBAllianceWarReportListPBResponseSerializer.Read ((PBAllianceWarReportList.PBResponse)obj, protoReader);
			// Key 200 adds a fourth entry, the nested PBWarSimpleView, to PBAllianceWarReportList,
			// so the next type, PBAllianceWarSelectPlayer, starts at 201.
			case 200:
				return PBAllianceWarReportListPBWarSimpleViewSerializer.Read ((PBAllianceWarReportList.PBWarSimpleView)obj, protoReader);
			case 201:
				return PBAllianceWarSelectPlayerSerializer.Read ((PBAllianceWarSelectPlayer)obj, protoReader);
			case 202:
				return PBAllianceWarSelectPlayerPBRequestSerializer.Read ((PBAllianceWarSelectPlayer.PBRequest)obj, protoReader);
			case 203:
				return PBAllianceWarSelectPlayerPBResponseSerializer.Read ((PBAllianceWarSelectPlayer.PBResponse)obj, protoReader);
			// Arena types start at 204; PBArenaGrabFightMessage takes four keys, 204 to 207, so
			// PBArenaGrabFindOppsMessage starts at 208.
			case 204:
				return PBArenaGrabFightMessageSerializer.Read ((PBArenaGrabFightMessage)obj, protoReader);
			case 205:
				return PBArenaGrabFightMessagePBRequestSerializer.Read ((PBArenaGrabFightMessage.PBRequest)obj, protoReader);
			case 206:
				return PBArenaGrabFightMessagePBResponseSerializer.Read ((PBArenaGrabFightMessage.PBResponse)obj, protoReader);
			// Key 207 casts to a type nested two levels deep,
			// PBArenaGrabFightMessage.PBResponse.RewardArr, which has its own serializer separate
			// from the PBResponse reader at 206.
			case 207:
				return PBArenaGrabFightMessagePBResponseRewardArrSerializer.Read ((PBArenaGrabFightMessage.PBResponse.RewardArr)obj, protoReader);
			case 208:
				return PBArenaGrabFindOppsMessageSerializer.Read ((PBArenaGrabFindOppsMessage)obj, protoReader);
			case 209:
				return PBArenaGrabFindOppsMessagePBRequestSerializer.Read ((PBArenaGrabFindOppsMessage.PBRequest)obj, protoReader);
			case 210:
				return PBArenaGrabFindOppsMessagePBResponseSerializer.Read ((PBArenaGrabFindOppsMessage.PBResponse)obj, protoReader);
			case 211:
				return PBArenaPVPFightMessageSerializer.Read ((PBArenaPVPFightMessage)obj, protoReader);
			case 212:
				return PBArenaPVPFightMessagePBRequestSerializer.Read ((PBArenaPVPFightMessage.PBRequest)obj, protoReader);
			case 213:
				return PBArenaPVPFightMessagePBResponseSerializer.Read ((PBArenaPVPFightMessage.PBResponse)obj, protoReader);
			case 214:
				return PBArenaShopExchangeMessageSerializer.Read ((PBArenaShopExchangeMessage)obj, protoReader);
			case 215:
				return PBArenaShopExchangeMessagePBRequestSerializer.Read ((PBArenaShopExchangeMessage.PBRequest)obj, protoReader);
			case 216:
				return PBArenaShopExchangeMessagePBResponseSerializer.Read ((PBArenaShopExchangeMessage.PBResponse)obj, protoReader);
			case 217:
				return PBArtifactEnhanceMessageSerializer.Read ((PBArtifactEnhanceMessage)obj, protoReader);
			case 218:
				return PBArtifactEnhanceMessagePBRequestSerializer.Read ((PBArtifactEnhanceMessage.PBRequest)obj, protoReader);
			case 219:
				return PBArtifactEnhanceMessagePBResponseSerializer.Read ((PBArtifactEnhanceMessage.PBResponse)obj, protoReader);
			// PBBaseMessage at 220 has no request or response keys here; 221 goes to _221 with obj
			// uncast, and 222 moves on to PBBattleErrorLogMessage.
			case 220:
				return PBBaseMessageSerializer.Read ((PBBaseMessage)obj, protoReader);
			case 221:
				return _221 (obj, protoReader);
			case 222:
				return PBBattleErrorLogMessageSerializer.Read ((PBBattleErrorLogMessage)obj, protoReader);
			case 223:
				return PBBattleErrorLogMessagePBRequestSerializer.Read ((PBBattleErrorLogMessage.PBRequest)obj, protoReader);
			case 224:
				return PBBattleErrorLogMessagePBResponseSerializer.Read ((PBBattleErrorLogMessage.PBResponse)obj, protoReader);
			// Battle types run from 222: error log at 222 to 224, fight at 225 to 227 and replay
			// at 228 to 230, each as message, request and response.
			case 225:
				return PBBattleFightMessageSerializer.Read ((PBBattleFightMessage)obj, protoReader);
			case 226:
				return PBBattleFightMessagePBRequestSerializer.Read ((PBBattleFightMessage.PBRequest)obj, protoReader);
			case 227:
				return PBBattleFightMessagePBResponseSerializer.Read ((PBBattleFightMessage.PBResponse)obj, protoReader);
			case 228:
				return PBBattleReplayMessageSerializer.Read ((PBBattleReplayMessage)obj, protoReader);
			case 229:
				return PBBattleReplayMessagePBRequestSerializer.Read ((PBBattleReplayMessage.PBRequest)obj, protoReader);
			case 230:
				return PBBattleReplayMessagePBResponseSerializer.Read ((PBBattleReplayMessage.PBResponse)obj, protoReader);
			// PBBattleReport at 231 stands alone with no nested request or response key, so
			// PBBindEmailMessage begins at 232.
			case 231:
				return PBBattleReportSerializer.Read ((PBBattleReport)obj, protoReader);
			case 232:
				return PBBindEmailMessageSerializer.Read ((PBBindEmailMessage)obj, protoReader);
			case 233:
				return PBBindEmailMessagePBRequestSerializer.Read ((PBBindEmailMessage.PBRequest)obj, protoReader);
			case 234:
				return PBBindEmailMessagePBResponseSerializer.Read ((PBBindEmailMessage.PBResponse)obj, protoReader);
			case 235:
				return PBBuildingUpgradeMessageSerializer.Read ((PBBuildingUpgradeMessage)obj, protoReader);
			case 236:
				return PBBuildingUpgradeMessagePBRequestSerializer.Read ((PBBuildingUpgradeMessage.PBRequest)obj, protoReader);
			case 237:
				return PBBuildingUpgradeMessagePBResponseSerializer.Read ((PBBuildingUpgradeMessage.PBResponse)obj, protoReader);
			case 238:
				return PBBuyActivityPackageMessageSerializer.Read ((PBBuyActivityPackageMessage)obj, protoReader);
			case 239:
				return PBBuyActivityPackageMessagePBRequestSerializer.Read ((PBBuyActivityPackageMessage.PBRequest)obj, protoReader);
			case 240:
				return PBBuyActivityPackageMessagePBResponseSerializer.Read ((PBBuyActivityPackageMessage.PBResponse)obj, protoReader);
			case 241:
				return PBBuyVipRewardMessageSerializer.Read ((PBBuyVipRewardMessage)obj, protoReader);
			case 242:
				return PBBuyVipRewardMessagePBRequestSerializer.Read ((PBBuyVipRewardMessage.PBRequest)obj, protoReader);
			case 243:
				return PBBuyVipRewardMessagePBResponseSerializer.Read ((PBBuyVipRewardMessage.PBResponse)obj, protoReader);
			// Cage types fill the last keys in threes, attack at 244 to 246, cancel layout at 247
			// to 249, defense harvest at 250 to 252 and defense invite at 253 to 255.
			case 244:
				return PBCageAttackSerializer.Read ((PBCageAttack)obj, protoReader);
			case 245:
				return PBCageAttackPBRequestSerializer.Read ((PBCageAttack.PBRequest)obj, protoReader);
			case 246:
				return PBCageAttackPBResponseSerializer.Read ((PBCageAttack.PBResponse)obj, protoReader);
			case 247:
				return PBCageCancelLayoutSerializer.Read ((PBCageCancelLayout)obj, protoReader);
			case 248:
				return PBCageCancelLayoutPBRequestSerializer.Read ((PBCageCancelLayout.PBRequest)obj, protoReader);
			case 249:
				return PBCageCancelLayoutPBResponseSerializer.Read ((PBCageCancelLayout.PBResponse)obj, protoReader);
			case 250:
				return PBCageDefenseHarvestSerializer.Read ((PBCageDefenseHarvest)obj, protoReader);
			case 251:
				return PBCageDefenseHarvestPBRequestSerializer.Read ((PBCageDefenseHarvest.PBRequest)obj, protoReader);
			case 252:
				return PBCageDefenseHarvestPBResponseSerializer.Read ((PBCageDefenseHarvest.PBResponse)obj, protoReader);
			case 253:
				return PBCageDefenseInviteSerializer.Read ((PBCageDefenseInvite)obj, protoReader);
			case 254:
				return PBCageDefenseInvitePBRequestSerializer.Read ((PBCageDefenseInvite.PBRequest)obj, protoReader);
			// 255 is the highest key with a case; 256 and above, like 127 and below, reach the
			// null return.
			case 255:
				return PBCageDefenseInvitePBResponseSerializer.Read ((PBCageDefenseInvite.PBResponse)obj, protoReader);
			}
			// Reached only when key matches no case, for example 127, 256 or a negative key; on
			// this path obj is not cast and protoReader is not passed to any Read.
			return null;
		}
	}
}
