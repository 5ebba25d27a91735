/*
 * Serializes one message object into a protobuf-net ProtoWriter, inside DataModelSerializer, a
 * sealed partial TypeModel. An integer key chooses both the type to cast obj to and the static
 * Write method of the matching generated serializer class. Serialize2 reads no fields and keeps no
 * state of its own. All output goes to the ProtoWriter passed in, so the caller must open that
 * writer before the call and finish it afterwards. Most keys come in runs of three: a message
 * type, then its nested PBRequest, then its nested PBResponse. A few runs break that pattern.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using rpc;

namespace com.zenmera.ralrorex
{
	public sealed partial class DataModelSerializer : TypeModel
	{
		/// <summary>
		/// Writes obj with the writer chosen by key, covering keys 256 through 383 only. The key
		/// alone picks the writer, so the caller must pass the key that matches obj's runtime type.
		/// A mismatched pair fails at the cast with InvalidCastException before anything is
		/// written. Each case returns right after its Write, so exactly one writer runs per call.
		/// </summary>
		public void Serialize2(int key, object obj, ProtoWriter protoWriter)
		{
			// Each case pairs the writer's parameter type with the cast target, so the cast is the
			// only type check on obj. Changing a key's number also changes which type is expected
			// for it.
			switch (key)
			{
			// Reference casts such as this one let a null obj through unchanged, so null reaches
			// the writer, and what happens next depends on that writer. Worked example: key 257
			// casts obj to PBCageFriendCancelLayout.PBRequest and calls
			// PBCageFriendCancelLayoutPBRequestSerializer.Write.
			case 256:
				PBCageFriendCancelLayoutSerializer.Write((PBCageFriendCancelLayout)obj, protoWriter);
				return;
			case 257:
				PBCageFriendCancelLayoutPBRequestSerializer.Write((PBCageFriendCancelLayout.PBRequest)obj, protoWriter);
				return;
			case 258:
				PBCageFriendCancelLayoutPBResponseSerializer.Write((PBCageFriendCancelLayout.PBResponse)obj, protoWriter);
				return;
			case 259:
				PBCageFriendLayoutSerializer.Write((PBCageFriendLayout)obj, protoWriter);
				return;
			case 260:
				PBCageFriendLayoutPBRequestSerializer.Write((PBCageFriendLayout.PBRequest)obj, protoWriter);
				return;
			case 261:
				PBCageFriendLayoutPBResponseSerializer.Write((PBCageFriendLayout.PBResponse)obj, protoWriter);
				return;
			// The Cage messages take keys 256 through 288, which is eleven runs of three. Within a
			// run, the offset from the run's first key picks the kind: 262 is PBCageGetEnemy, 263
			// is its PBRequest and 264 is its PBResponse.
			case 262:
				PBCageGetEnemySerializer.Write((PBCageGetEnemy)obj, protoWriter);
				return;
			case 263:
				PBCageGetEnemyPBRequestSerializer.Write((PBCageGetEnemy.PBRequest)obj, protoWriter);
				return;
			case 264:
				PBCageGetEnemyPBResponseSerializer.Write((PBCageGetEnemy.PBResponse)obj, protoWriter);
				return;
			case 265:
				PBCageGetHelpOtherLayoutSerializer.Write((PBCageGetHelpOtherLayout)obj, protoWriter);
				return;
			case 266:
				PBCageGetHelpOtherLayoutPBRequestSerializer.Write((PBCageGetHelpOtherLayout.PBRequest)obj, protoWriter);
				return;
			case 267:
				PBCageGetHelpOtherLayoutPBResponseSerializer.Write((PBCageGetHelpOtherLayout.PBResponse)obj, protoWriter);
				return;
			case 268:
				PBCageGetHomeLayoutSerializer.Write((PBCageGetHomeLayout)obj, protoWriter);
				return;
			case 269:
				PBCageGetHomeLayoutPBRequestSerializer.Write((PBCageGetHomeLayout.PBRequest)obj, protoWriter);
				return;
			case 270:
				PBCageGetHomeLayoutPBResponseSerializer.Write((PBCageGetHomeLayout.PBResponse)obj, protoWriter);
				return;
			case 271:
				PBCageHelpRevengeSerializer.Write((PBCageHelpRevenge)obj, protoWriter);
				return;
			case 272:
				PBCageHelpRevengePBRequestSerializer.Write((PBCageHelpRevenge.PBRequest)obj, protoWriter);
				return;
			case 273:
				PBCageHelpRevengePBResponseSerializer.Write((PBCageHelpRevenge.PBResponse)obj, protoWriter);
				return;
			case 274:
				PBCageHomeLayoutSerializer.Write((PBCageHomeLayout)obj, protoWriter);
				return;
			case 275:
				PBCageHomeLayoutPBRequestSerializer.Write((PBCageHomeLayout.PBRequest)obj, protoWriter);
				return;
			case 276:
				PBCageHomeLayoutPBResponseSerializer.Write((PBCageHomeLayout.PBResponse)obj, protoWriter);
				return;
			case 277:
				PBCageRefreshOpponentSerializer.Write((PBCageRefreshOpponent)obj, protoWriter);
				return;
			case 278:
				PBCageRefreshOpponentPBRequestSerializer.Write((PBCageRefreshOpponent.PBRequest)obj, protoWriter);
				return;
			// From 289 on, the runs of three continue for messages outside the Cage group: base
			// type, PBRequest, PBResponse in that order.
			case 279:
				PBCageRefreshOpponentPBResponseSerializer.Write((PBCageRefreshOpponent.PBResponse)obj, protoWriter);
				return;
			case 280:
				PBCageReleaseSlaveSerializer.Write((PBCageReleaseSlave)obj, protoWriter);
				return;
			case 281:
				PBCageReleaseSlavePBRequestSerializer.Write((PBCageReleaseSlave.PBRequest)obj, protoWriter);
				return;
			case 282:
				PBCageReleaseSlavePBResponseSerializer.Write((PBCageReleaseSlave.PBResponse)obj, protoWriter);
				return;
			case 283:
				PBCageRescueSerializer.Write((PBCageRescue)obj, protoWriter);
				return;
			case 284:
				PBCageRescuePBRequestSerializer.Write((PBCageRescue.PBRequest)obj, protoWriter);
				return;
			case 285:
				PBCageRescuePBResponseSerializer.Write((PBCageRescue.PBResponse)obj, protoWriter);
				return;
			case 286:
				PBCageRevengeInviteSerializer.Write((PBCageRevengeInvite)obj, protoWriter);
				return;
			case 287:
				PBCageRevengeInvitePBRequestSerializer.Write((PBCageRevengeInvite.PBRequest)obj, protoWriter);
				return;
			case 288:
				PBCageRevengeInvitePBResponseSerializer.Write((PBCageRevengeInvite.PBResponse)obj, protoWriter);
				return;
			case 289:
				PBCancelBuildingMessageSerializer.Write((PBCancelBuildingMessage)obj, protoWriter);
				return;
			case 290:
				PBCancelBuildingMessagePBRequestSerializer.Write((PBCancelBuildingMessage.PBRequest)obj, protoWriter);
				return;
			case 291:
				PBCancelBuildingMessagePBResponseSerializer.Write((PBCancelBuildingMessage.PBResponse)obj, protoWriter);
				return;
			case 292:
				PBChangeIconMessageSerializer.Write((PBChangeIconMessage)obj, protoWriter);
				return;
			case 293:
				PBChangeIconMessagePBRequestSerializer.Write((PBChangeIconMessage.PBRequest)obj, protoWriter);
				return;
			case 294:
				PBChangeIconMessagePBResponseSerializer.Write((PBChangeIconMessage.PBResponse)obj, protoWriter);
				return;
			case 295:
				PBChangePasswordMessageSerializer.Write((PBChangePasswordMessage)obj, protoWriter);
				return;
			case 296:
				PBChangePasswordMessagePBRequestSerializer.Write((PBChangePasswordMessage.PBRequest)obj, protoWriter);
				return;
			case 297:
				PBChangePasswordMessagePBResponseSerializer.Write((PBChangePasswordMessage.PBResponse)obj, protoWriter);
				return;
			case 298:
				PBChangeSignMessageSerializer.Write((PBChangeSignMessage)obj, protoWriter);
				return;
			case 299:
				PBChangeSignMessagePBRequestSerializer.Write((PBChangeSignMessage.PBRequest)obj, protoWriter);
				return;
			case 300:
				PBChangeSignMessagePBResponseSerializer.Write((PBChangeSignMessage.PBResponse)obj, protoWriter);
				return;
			case 301:
				PBChargeGetRewardMessageSerializer.Write((PBChargeGetRewardMessage)obj, protoWriter);
				return;
			case 302:
				PBChargeGetRewardMessagePBRequestSerializer.Write((PBChargeGetRewardMessage.PBRequest)obj, protoWriter);
				return;
			case 303:
				PBChargeGetRewardMessagePBResponseSerializer.Write((PBChargeGetRewardMessage.PBResponse)obj, protoWriter);
				return;
			case 304:
				PBChargeGetSelfInviteCodeMessageSerializer.Write((PBChargeGetSelfInviteCodeMessage)obj, protoWriter);
				return;
			case 305:
				PBChargeGetSelfInviteCodeMessagePBRequestSerializer.Write((PBChargeGetSelfInviteCodeMessage.PBRequest)obj, protoWriter);
				return;
			case 306:
				PBChargeGetSelfInviteCodeMessagePBResponseSerializer.Write((PBChargeGetSelfInviteCodeMessage.PBResponse)obj, protoWriter);
				return;
			case 307:
				PBChargeSetInviteCodeMessageSerializer.Write((PBChargeSetInviteCodeMessage)obj, protoWriter);
				return;
			case 308:
				PBChargeSetInviteCodeMessagePBRequestSerializer.Write((PBChargeSetInviteCodeMessage.PBRequest)obj, protoWriter);
				return;
			case 309:
				PBChargeSetInviteCodeMessagePBResponseSerializer.Write((PBChargeSetInviteCodeMessage.PBResponse)obj, protoWriter);
				return;
			case 310:
				PBCheckValidMessageSerializer.Write((PBCheckValidMessage)obj, protoWriter);
				return;
			case 311:
				PBCheckValidMessagePBRequestSerializer.Write((PBCheckValidMessage.PBRequest)obj, protoWriter);
				return;
			case 312:
				PBCheckValidMessagePBResponseSerializer.Write((PBCheckValidMessage.PBResponse)obj, protoWriter);
				return;
			case 313:
				PBCheckVersionMessageSerializer.Write((PBCheckVersionMessage)obj, protoWriter);
				return;
			case 314:
				PBCheckVersionMessagePBRequestSerializer.Write((PBCheckVersionMessage.PBRequest)obj, protoWriter);
				return;
			case 315:
				PBCheckVersionMessagePBResponseSerializer.Write((PBCheckVersionMessage.PBResponse)obj, protoWriter);
				return;
			// PBChickenPrepareView is a single key with no request or response. The next run
			// therefore starts at 317, not 319, so a key can't be computed from a fixed stride of
			// three past this point.
			case 316:
				PBChickenPrepareViewSerializer.Write((PBChickenPrepareView)obj, protoWriter);
				return;
			case 317:
				PBChickenRunAttackMessageSerializer.Write((PBChickenRunAttackMessage)obj, protoWriter);
				return;
			case 318:
				PBChickenRunAttackMessagePBRequestSerializer.Write((PBChickenRunAttackMessage.PBRequest)obj, protoWriter);
				return;
			case 319:
				PBChickenRunAttackMessagePBResponseSerializer.Write((PBChickenRunAttackMessage.PBResponse)obj, protoWriter);
				return;
			case 320:
				PBChickenRunBackMessageSerializer.Write((PBChickenRunBackMessage)obj, protoWriter);
				return;
			case 321:
				PBChickenRunBackMessagePBRequestSerializer.Write((PBChickenRunBackMessage.PBRequest)obj, protoWriter);
				return;
			case 322:
				PBChickenRunBackMessagePBResponseSerializer.Write((PBChickenRunBackMessage.PBResponse)obj, protoWriter);
				return;
			case 323:
				PBChickenRunEscortMessageSerializer.Write((PBChickenRunEscortMessage)obj, protoWriter);
				return;
			// Here obj is first unboxed as int and then converted to the enum. A null obj throws
			// NullReferenceException, and a boxed type the runtime won't unbox as int, such as a
			// boxed long, throws InvalidCastException. The int-to-enum conversion checks no range,
			// so an int value that no ChickenRunStatus member names still reaches the writer.
			case 324:
				PBChickenRunEscortMessageChickenRunStatusSerializer.Write((PBChickenRunEscortMessage.ChickenRunStatus)(int)obj, protoWriter);
				return;
			// Because the enum sits at 324, the PBChickenRunEscortMessage run covers four keys,
			// 323 through 326. Its PBRequest and PBResponse are each shifted one key later than
			// the usual pattern.
			case 325:
				PBChickenRunEscortMessagePBRequestSerializer.Write((PBChickenRunEscortMessage.PBRequest)obj, protoWriter);
				return;
			case 326:
				PBChickenRunEscortMessagePBResponseSerializer.Write((PBChickenRunEscortMessage.PBResponse)obj, protoWriter);
				return;
			case 327:
				PBChickenRunHelpMessageSerializer.Write((PBChickenRunHelpMessage)obj, protoWriter);
				return;
			case 328:
				PBChickenRunHelpMessagePBRequestSerializer.Write((PBChickenRunHelpMessage.PBRequest)obj, protoWriter);
				return;
			case 329:
				PBChickenRunHelpMessagePBResponseSerializer.Write((PBChickenRunHelpMessage.PBResponse)obj, protoWriter);
				return;
			case 330:
				PBChickenRunHelpViewMessageSerializer.Write((PBChickenRunHelpViewMessage)obj, protoWriter);
				return;
			case 331:
				PBChickenRunHelpViewMessagePBRequestSerializer.Write((PBChickenRunHelpViewMessage.PBRequest)obj, protoWriter);
				return;
			case 332:
				PBChickenRunHelpViewMessagePBResponseSerializer.Write((PBChickenRunHelpViewMessage.PBResponse)obj, protoWriter);
				return;
			case 333:
				PBChickenRunInviteMessageSerializer.Write((PBChickenRunInviteMessage)obj, protoWriter);
				return;
			case 334:
				PBChickenRunInviteMessagePBRequestSerializer.Write((PBChickenRunInviteMessage.PBRequest)obj, protoWriter);
				return;
			case 335:
				PBChickenRunInviteMessagePBResponseSerializer.Write((PBChickenRunInviteMessage.PBResponse)obj, protoWriter);
				return;
			case 336:
				PBChickenRunLootPlaybackMessageSerializer.Write((PBChickenRunLootPlaybackMessage)obj, protoWriter);
				return;
			case 337:
				PBChickenRunLootPlaybackMessagePBRequestSerializer.Write((PBChickenRunLootPlaybackMessage.PBRequest)obj, protoWriter);
				return;
			case 338:
				PBChickenRunLootPlaybackMessagePBResponseSerializer.Write((PBChickenRunLootPlaybackMessage.PBResponse)obj, protoWriter);
				return;
			case 339:
				PBChickenRunLootPrepareMessageSerializer.Write((PBChickenRunLootPrepareMessage)obj, protoWriter);
				return;
			case 340:
				PBChickenRunLootPrepareMessagePBRequestSerializer.Write((PBChickenRunLootPrepareMessage.PBRequest)obj, protoWriter);
				return;
			case 341:
				PBChickenRunLootPrepareMessagePBResponseSerializer.Write((PBChickenRunLootPrepareMessage.PBResponse)obj, protoWriter);
				return;
			case 342:
				PBChickenRunLootSearchMessageSerializer.Write((PBChickenRunLootSearchMessage)obj, protoWriter);
				return;
			case 343:
				PBChickenRunLootSearchMessagePBRequestSerializer.Write((PBChickenRunLootSearchMessage.PBRequest)obj, protoWriter);
				return;
			case 344:
				PBChickenRunLootSearchMessagePBResponseSerializer.Write((PBChickenRunLootSearchMessage.PBResponse)obj, protoWriter);
				return;
			// PBTarget is an extra nested type of PBChickenRunLootSearchMessage. That run
			// therefore spans 342 through 345, and the next type starts at 346.
			case 345:
				PBChickenRunLootSearchMessagePBTargetSerializer.Write((PBChickenRunLootSearchMessage.PBTarget)obj, protoWriter);
				return;
			// PBChickenRunningView is another single key with no request or response. The
			// PBChickenRunRefreshMessage run starts right after it, at 347.
			case 346:
				PBChickenRunningViewSerializer.Write((PBChickenRunningView)obj, protoWriter);
				return;
			case 347:
				PBChickenRunRefreshMessageSerializer.Write((PBChickenRunRefreshMessage)obj, protoWriter);
				return;
			case 348:
				PBChickenRunRefreshMessagePBRequestSerializer.Write((PBChickenRunRefreshMessage.PBRequest)obj, protoWriter);
				return;
			case 349:
				PBChickenRunRefreshMessagePBResponseSerializer.Write((PBChickenRunRefreshMessage.PBResponse)obj, protoWriter);
				return;
			case 350:
				PBChickenRunStartMessageSerializer.Write((PBChickenRunStartMessage)obj, protoWriter);
				return;
			case 351:
				PBChickenRunStartMessagePBRequestSerializer.Write((PBChickenRunStartMessage.PBRequest)obj, protoWriter);
				return;
			case 352:
				PBChickenRunStartMessagePBResponseSerializer.Write((PBChickenRunStartMessage.PBResponse)obj, protoWriter);
				return;
			// PBChickenSingleRunning and its nested PBLootEvent form a pair at 353 and 354.
			// Neither has a request or response key, so the next run starts at 355.
			case 353:
				PBChickenSingleRunningSerializer.Write((PBChickenSingleRunning)obj, protoWriter);
				return;
			case 354:
				PBChickenSingleRunningPBLootEventSerializer.Write((PBChickenSingleRunning.PBLootEvent)obj, protoWriter);
				return;
			case 355:
				PBClickRefreshIconMessageSerializer.Write((PBClickRefreshIconMessage)obj, protoWriter);
				return;
			case 356:
				PBClickRefreshIconMessagePBRequestSerializer.Write((PBClickRefreshIconMessage.PBRequest)obj, protoWriter);
				return;
			case 357:
				PBClickRefreshIconMessagePBResponseSerializer.Write((PBClickRefreshIconMessage.PBResponse)obj, protoWriter);
				return;
			// PBCommonRequest and PBCommonResponse are top-level types, not nested ones, and each
			// has its own key, 358 and 359. Code that treats them as a single message's request
			// and response must still pass the right key for each.
			case 358:
				PBCommonRequestSerializer.Write((PBCommonRequest)obj, protoWriter);
				return;
			case 359:
				PBCommonResponseSerializer.Write((PBCommonResponse)obj, protoWriter);
				return;
			case 360:
				PBConvertSoulToHeroMessageSerializer.Write((PBConvertSoulToHeroMessage)obj, protoWriter);
				return;
			case 361:
				PBConvertSoulToHeroMessagePBRequestSerializer.Write((PBConvertSoulToHeroMessage.PBRequest)obj, protoWriter);
				return;
			case 362:
				PBConvertSoulToHeroMessagePBResponseSerializer.Write((PBConvertSoulToHeroMessage.PBResponse)obj, protoWriter);
				return;
			case 363:
				PBCreateBuildingMessageSerializer.Write((PBCreateBuildingMessage)obj, protoWriter);
				return;
			case 364:
				PBCreateBuildingMessagePBRequestSerializer.Write((PBCreateBuildingMessage.PBRequest)obj, protoWriter);
				return;
			case 365:
				PBCreateBuildingMessagePBResponseSerializer.Write((PBCreateBuildingMessage.PBResponse)obj, protoWriter);
				return;
			// The runs of three resume here. Key 366 is PBCreatePaymentOrderMessage, 367 its
			// PBRequest and 368 its PBResponse.
			case 366:
				PBCreatePaymentOrderMessageSerializer.Write((PBCreatePaymentOrderMessage)obj, protoWriter);
				return;
			case 367:
				PBCreatePaymentOrderMessagePBRequestSerializer.Write((PBCreatePaymentOrderMessage.PBRequest)obj, protoWriter);
				return;
			case 368:
				PBCreatePaymentOrderMessagePBResponseSerializer.Write((PBCreatePaymentOrderMessage.PBResponse)obj, protoWriter);
				return;
			case 369:
				PBCrossArenaFightMessageSerializer.Write((PBCrossArenaFightMessage)obj, protoWriter);
				return;
			case 370:
				PBCrossArenaFightMessagePBRequestSerializer.Write((PBCrossArenaFightMessage.PBRequest)obj, protoWriter);
				return;
			case 371:
				PBCrossArenaFightMessagePBResponseSerializer.Write((PBCrossArenaFightMessage.PBResponse)obj, protoWriter);
				return;
			case 372:
				PBCrossArenaGetTopRankMessageSerializer.Write((PBCrossArenaGetTopRankMessage)obj, protoWriter);
				return;
			case 373:
				PBCrossArenaGetTopRankMessagePBRequestSerializer.Write((PBCrossArenaGetTopRankMessage.PBRequest)obj, protoWriter);
				return;
			case 374:
				PBCrossArenaGetTopRankMessagePBResponseSerializer.Write((PBCrossArenaGetTopRankMessage.PBResponse)obj, protoWriter);
				return;
			case 375:
				PBCrossArenaHeroOperationMessageSerializer.Write((PBCrossArenaHeroOperationMessage)obj, protoWriter);
				return;
			// Like key 324, this key expects a boxed integer and converts it to
			// PBArenaHeroOperation with no range check. That makes the
			// PBCrossArenaHeroOperationMessage run four keys long, 375 through 378, with the enum
			// at 376.
			case 376:
				PBCrossArenaHeroOperationMessagePBArenaHeroOperationSerializer.Write((PBCrossArenaHeroOperationMessage.PBArenaHeroOperation)(int)obj, protoWriter);
				return;
			case 377:
				PBCrossArenaHeroOperationMessagePBRequestSerializer.Write((PBCrossArenaHeroOperationMessage.PBRequest)obj, protoWriter);
				return;
			case 378:
				PBCrossArenaHeroOperationMessagePBResponseSerializer.Write((PBCrossArenaHeroOperationMessage.PBResponse)obj, protoWriter);
				return;
			case 379:
				PBCrossArenaLayoutArmyMessageSerializer.Write((PBCrossArenaLayoutArmyMessage)obj, protoWriter);
				return;
			case 380:
				PBCrossArenaLayoutArmyMessagePBRequestSerializer.Write((PBCrossArenaLayoutArmyMessage.PBRequest)obj, protoWriter);
				return;
			case 381:
				PBCrossArenaLayoutArmyMessagePBResponseSerializer.Write((PBCrossArenaLayoutArmyMessage.PBResponse)obj, protoWriter);
				return;
			// The PBCrossArenaSwitchSceneMessage run starts at 382. In this method it goes only as
			// far as its PBRequest at 383, the top of the range this switch handles.
			case 382:
				PBCrossArenaSwitchSceneMessageSerializer.Write((PBCrossArenaSwitchSceneMessage)obj, protoWriter);
				return;
			case 383:
				PBCrossArenaSwitchSceneMessagePBRequestSerializer.Write((PBCrossArenaSwitchSceneMessage.PBRequest)obj, protoWriter);
				return;
			// Any key without a case, whether below 256 or above 383, returns quietly without
			// writing anything and without an exception. The method returns void, so a caller that
			// passes a wrong key gets nothing in the stream and no signal that nothing was
			// written.
			default:
				// This return leaves protoWriter as it was on entry, whereas every case above
				// returns only after its Write has run.
				return;
			}
		}
	}
}
