/*
 * Dispatches protobuf-net deserialization for type keys 256 through 383 to per-type Read methods
 * in the rpc namespace. DataModelSerializer derives from ProtoBuf.Meta.TypeModel, and Deserialize2
 * receives a key, the target object and the ProtoReader to read from. One switch maps the key to
 * one reader, casts obj to that reader's type and returns the reader's result. Keys follow type
 * names in alphabetical order, and most message types take three adjacent keys: the outer type,
 * then its PBRequest, then its PBResponse. Keys 324 and 376 go to _324 and _376 instead, and
 * unlisted keys yield null.
 */
using ProtoBuf;
using ProtoBuf.Meta;

namespace com.zenmera.ralrorex
{
    public sealed partial class DataModelSerializer : TypeModel
    {
        /// <summary>
        /// Reads one message or nested part for type keys 256 through 383. key picks the reader,
        /// and obj is cast to the type that key names before it is passed on. An obj of any other
        /// type throws InvalidCastException before protoReader is used. Each key must stay paired
        /// with the same type everywhere keys are assigned. Renumbering a case here alone would
        /// send one type's data to another type's reader.
        /// </summary>
        public object Deserialize2(int key, object obj, ProtoBuf.ProtoReader protoReader)
        {
            // The switch looks only at key, so the choice of reader never depends on obj's runtime
            // type. An obj of some other type is not redirected to its own reader. Each section
            // ends in a return, so no case falls through to the next. For example, key 257 casts
            // obj to rpc.PBCageFriendCancelLayout.PBRequest and returns the result of
            // PBCageFriendCancelLayoutPBRequestSerializer.Read on it.
            switch (key)
            {
                // 256 is the lowest key handled here. From here through 315, keys come in runs of
                // three: the outer type at 256 + 3n, its PBRequest at 256 + 3n + 1 and its
                // PBResponse at 256 + 3n + 2. For n = 0 that gives 256, 257 and 258, as below.
                case 256:
                    // The reader's return value is handed back as is, with no wrapping or extra
                    // checks in this method.
                    return rpc.PBCageFriendCancelLayoutSerializer.Read((rpc.PBCageFriendCancelLayout)obj, protoReader);
                // Nested PBRequest and PBResponse types are reached through the outer type's name.
                // Each has its own serializer class, named by joining the outer name and the
                // nested name, as in PBCageFriendCancelLayoutPBRequestSerializer.
                case 257:
                    return rpc.PBCageFriendCancelLayoutPBRequestSerializer.Read((rpc.PBCageFriendCancelLayout.PBRequest)obj, protoReader);
                case 258:
                    return rpc.PBCageFriendCancelLayoutPBResponseSerializer.Read((rpc.PBCageFriendCancelLayout.PBResponse)obj, protoReader);
                case 259:
                    return rpc.PBCageFriendLayoutSerializer.Read((rpc.PBCageFriendLayout)obj, protoReader);
                case 260:
                    return rpc.PBCageFriendLayoutPBRequestSerializer.Read((rpc.PBCageFriendLayout.PBRequest)obj, protoReader);
                case 261:
                    return rpc.PBCageFriendLayoutPBResponseSerializer.Read((rpc.PBCageFriendLayout.PBResponse)obj, protoReader);
                case 262:
                    return rpc.PBCageGetEnemySerializer.Read((rpc.PBCageGetEnemy)obj, protoReader);
                case 263:
                    return rpc.PBCageGetEnemyPBRequestSerializer.Read((rpc.PBCageGetEnemy.PBRequest)obj, protoReader);
                case 264:
                    return rpc.PBCageGetEnemyPBResponseSerializer.Read((rpc.PBCageGetEnemy.PBResponse)obj, protoReader);
                case 265:
                    return rpc.PBCageGetHelpOtherLayoutSerializer.Read((rpc.PBCageGetHelpOtherLayout)obj, protoReader);
                case 266:
                    return rpc.PBCageGetHelpOtherLayoutPBRequestSerializer.Read((rpc.PBCageGetHelpOtherLayout.PBRequest)obj, protoReader);
                case 267:
                    return rpc.PBCageGetHelpOtherLayoutPBResponseSerializer.Read((rpc.PBCageGetHelpOtherLayout.PBResponse)obj, protoReader);
                case 268:
                    return rpc.PBCageGetHomeLayoutSerializer.Read((rpc.PBCageGetHomeLayout)obj, protoReader);
                case 269:
                    return rpc.PBCageGetHomeLayoutPBRequestSerializer.Read((rpc.PBCageGetHomeLayout.PBRequest)obj, protoReader);
                case 270:
                    return rpc.PBCageGetHomeLayoutPBResponseSerializer.Read((rpc.PBCageGetHomeLayout.PBResponse)obj, protoReader);
                // As a stride check, PBCageHelpRevenge is the sixth group, so n = 5 and its outer
                // key is 256 + 15 = 271. Its request is at 272 and its response at 273, which
                // matches the three cases here.
                case 271:
                    return rpc.PBCageHelpRevengeSerializer.Read((rpc.PBCageHelpRevenge)obj, protoReader);
                case 272:
                    return rpc.PBCageHelpRevengePBRequestSerializer.Read((rpc.PBCageHelpRevenge.PBRequest)obj, protoReader);
                case 273:
                    return rpc.PBCageHelpRevengePBResponseSerializer.Read((rpc.PBCageHelpRevenge.PBResponse)obj, protoReader);
                case 274:
                    return rpc.PBCageHomeLayoutSerializer.Read((rpc.PBCageHomeLayout)obj, protoReader);
                case 275:
                    return rpc.PBCageHomeLayoutPBRequestSerializer.Read((rpc.PBCageHomeLayout.PBRequest)obj, protoReader);
                case 276:
                    return rpc.PBCageHomeLayoutPBResponseSerializer.Read((rpc.PBCageHomeLayout.PBResponse)obj, protoReader);
                case 277:
                    return rpc.PBCageRefreshOpponentSerializer.Read((rpc.PBCageRefreshOpponent)obj, protoReader);
                case 278:
                    return rpc.PBCageRefreshOpponentPBRequestSerializer.Read((rpc.PBCageRefreshOpponent.PBRequest)obj, protoReader);
                case 279:
                    return rpc.PBCageRefreshOpponentPBResponseSerializer.Read((rpc.PBCageRefreshOpponent.PBResponse)obj, protoReader);
                case 280:
                    return rpc.PBCageReleaseSlaveSerializer.Read((rpc.PBCageReleaseSlave)obj, protoReader);
                case 281:
                    return rpc.PBCageReleaseSlavePBRequestSerializer.Read((rpc.PBCageReleaseSlave.PBRequest)obj, protoReader);
                case 282:
                    return rpc.PBCageReleaseSlavePBResponseSerializer.Read((rpc.PBCageReleaseSlave.PBResponse)obj, protoReader);
                case 283:
                    return rpc.PBCageRescueSerializer.Read((rpc.PBCageRescue)obj, protoReader);
                case 284:
                    return rpc.PBCageRescuePBRequestSerializer.Read((rpc.PBCageRescue.PBRequest)obj, protoReader);
                case 285:
                    return rpc.PBCageRescuePBResponseSerializer.Read((rpc.PBCageRescue.PBResponse)obj, protoReader);
                case 286:
                    return rpc.PBCageRevengeInviteSerializer.Read((rpc.PBCageRevengeInvite)obj, protoReader);
                // PBCageRevengeInvite, with n = 10, lands on 256 + 30 = 286. It is the last Cage
                // group, and the Cancel, Change and Charge groups that follow keep the same
                // three-key stride.
                case 287:
                    return rpc.PBCageRevengeInvitePBRequestSerializer.Read((rpc.PBCageRevengeInvite.PBRequest)obj, protoReader);
                case 288:
                    return rpc.PBCageRevengeInvitePBResponseSerializer.Read((rpc.PBCageRevengeInvite.PBResponse)obj, protoReader);
                case 289:
                    return rpc.PBCancelBuildingMessageSerializer.Read((rpc.PBCancelBuildingMessage)obj, protoReader);
                case 290:
                    return rpc.PBCancelBuildingMessagePBRequestSerializer.Read((rpc.PBCancelBuildingMessage.PBRequest)obj, protoReader);
                case 291:
                    return rpc.PBCancelBuildingMessagePBResponseSerializer.Read((rpc.PBCancelBuildingMessage.PBResponse)obj, protoReader);
                case 292:
                    return rpc.PBChangeIconMessageSerializer.Read((rpc.PBChangeIconMessage)obj, protoReader);
                case 293:
                    return rpc.PBChangeIconMessagePBRequestSerializer.Read((rpc.PBChangeIconMessage.PBRequest)obj, protoReader);
                case 294:
                    return rpc.PBChangeIconMessagePBResponseSerializer.Read((rpc.PBChangeIconMessage.PBResponse)obj, protoReader);
                case 295:
                    return rpc.PBChangePasswordMessageSerializer.Read((rpc.PBChangePasswordMessage)obj, protoReader);
                case 296:
                    return rpc.PBChangePasswordMessagePBRequestSerializer.Read((rpc.PBChangePasswordMessage.PBRequest)obj, protoReader);
                case 297:
                    return rpc.PBChangePasswordMessagePBResponseSerializer.Read((rpc.PBChangePasswordMessage.PBResponse)obj, protoReader);
                case 298:
                    return rpc.PBChangeSignMessageSerializer.Read((rpc.PBChangeSignMessage)obj, protoReader);
                case 299:
                    return rpc.PBChangeSignMessagePBRequestSerializer.Read((rpc.PBChangeSignMessage.PBRequest)obj, protoReader);
                case 300:
                    return rpc.PBChangeSignMessagePBResponseSerializer.Read((rpc.PBChangeSignMessage.PBResponse)obj, protoReader);
                case 301:
                    return rpc.PBChargeGetRewardMessageSerializer.Read((rpc.PBChargeGetRewardMessage)obj, protoReader);
                case 302:
                    return rpc.PBChargeGetRewardMessagePBRequestSerializer.Read((rpc.PBChargeGetRewardMessage.PBRequest)obj, protoReader);
                case 303:
                    return rpc.PBChargeGetRewardMessagePBResponseSerializer.Read((rpc.PBChargeGetRewardMessage.PBResponse)obj, protoReader);
                // PBChargeGetSelfInviteCodeMessage, with n = 16, starts at 256 + 48 = 304, with
                // its request at 305 and its response at 306.
                case 304:
                    return rpc.PBChargeGetSelfInviteCodeMessageSerializer.Read((rpc.PBChargeGetSelfInviteCodeMessage)obj, protoReader);
                case 305:
                    return rpc.PBChargeGetSelfInviteCodeMessagePBRequestSerializer.Read((rpc.PBChargeGetSelfInviteCodeMessage.PBRequest)obj, protoReader);
                case 306:
                    return rpc.PBChargeGetSelfInviteCodeMessagePBResponseSerializer.Read((rpc.PBChargeGetSelfInviteCodeMessage.PBResponse)obj, protoReader);
                case 307:
                    return rpc.PBChargeSetInviteCodeMessageSerializer.Read((rpc.PBChargeSetInviteCodeMessage)obj, protoReader);
                case 308:
                    return rpc.PBChargeSetInviteCodeMessagePBRequestSerializer.Read((rpc.PBChargeSetInviteCodeMessage.PBRequest)obj, protoReader);
                case 309:
                    return rpc.PBChargeSetInviteCodeMessagePBResponseSerializer.Read((rpc.PBChargeSetInviteCodeMessage.PBResponse)obj, protoReader);
                case 310:
                    return rpc.PBCheckValidMessageSerializer.Read((rpc.PBCheckValidMessage)obj, protoReader);
                case 311:
                    return rpc.PBCheckValidMessagePBRequestSerializer.Read((rpc.PBCheckValidMessage.PBRequest)obj, protoReader);
                case 312:
                    return rpc.PBCheckValidMessagePBResponseSerializer.Read((rpc.PBCheckValidMessage.PBResponse)obj, protoReader);
                // PBCheckVersionMessage, with n = 19, starts at 256 + 57 = 313. Its response at
                // 315 is the last key that fits the plain three-key stride.
                case 313:
                    return rpc.PBCheckVersionMessageSerializer.Read((rpc.PBCheckVersionMessage)obj, protoReader);
                case 314:
                    return rpc.PBCheckVersionMessagePBRequestSerializer.Read((rpc.PBCheckVersionMessage.PBRequest)obj, protoReader);
                case 315:
                    return rpc.PBCheckVersionMessagePBResponseSerializer.Read((rpc.PBCheckVersionMessage.PBResponse)obj, protoReader);
                // PBChickenPrepareView takes the single key 316 and has no PBRequest or PBResponse
                // case, so the stride shifts by one here. From 317 on, a key can no longer be
                // worked out as 256 + 3n and has to be read from the cases themselves.
                case 316:
                    return rpc.PBChickenPrepareViewSerializer.Read((rpc.PBChickenPrepareView)obj, protoReader);
                // PBChickenRunAttackMessage restarts a three-key run at 317, 318 and 319, offset
                // by the one-key group above.
                case 317:
                    return rpc.PBChickenRunAttackMessageSerializer.Read((rpc.PBChickenRunAttackMessage)obj, protoReader);
                case 318:
                    return rpc.PBChickenRunAttackMessagePBRequestSerializer.Read((rpc.PBChickenRunAttackMessage.PBRequest)obj, protoReader);
                case 319:
                    return rpc.PBChickenRunAttackMessagePBResponseSerializer.Read((rpc.PBChickenRunAttackMessage.PBResponse)obj, protoReader);
                case 320:
                    return rpc.PBChickenRunBackMessageSerializer.Read((rpc.PBChickenRunBackMessage)obj, protoReader);
                case 321:
                    return rpc.PBChickenRunBackMessagePBRequestSerializer.Read((rpc.PBChickenRunBackMessage.PBRequest)obj, protoReader);
                case 322:
                    return rpc.PBChickenRunBackMessagePBResponseSerializer.Read((rpc.PBChickenRunBackMessage.PBResponse)obj, protoReader);
                // PBChickenRunEscortMessage gets 323, but its PBRequest and PBResponse sit at 325
                // and 326 rather than 324 and 325, because the case below takes key 324.
                case 323:
                    return rpc.PBChickenRunEscortMessageSerializer.Read((rpc.PBChickenRunEscortMessage)obj, protoReader);
                // Key 324 is the first of two cases that pass obj to a helper of this class
                // without casting it. obj reaches _324 as a plain object, so this switch applies
                // no type check for this key.
                case 324:
                    return _324(obj, protoReader);
                case 325:
                    return rpc.PBChickenRunEscortMessagePBRequestSerializer.Read((rpc.PBChickenRunEscortMessage.PBRequest)obj, protoReader);
                case 326:
                    return rpc.PBChickenRunEscortMessagePBResponseSerializer.Read((rpc.PBChickenRunEscortMessage.PBResponse)obj, protoReader);
                // After the four-key escort group, runs of three resume at 327, so
                // PBChickenRunHelpMessage, PBChickenRunHelpViewMessage and
                // PBChickenRunInviteMessage start at 327, 330 and 333.
                case 327:
                    return rpc.PBChickenRunHelpMessageSerializer.Read((rpc.PBChickenRunHelpMessage)obj, protoReader);
                case 328:
                    return rpc.PBChickenRunHelpMessagePBRequestSerializer.Read((rpc.PBChickenRunHelpMessage.PBRequest)obj, protoReader);
                case 329:
                    return rpc.PBChickenRunHelpMessagePBResponseSerializer.Read((rpc.PBChickenRunHelpMessage.PBResponse)obj, protoReader);
                case 330:
                    return rpc.PBChickenRunHelpViewMessageSerializer.Read((rpc.PBChickenRunHelpViewMessage)obj, protoReader);
                case 331:
                    return rpc.PBChickenRunHelpViewMessagePBRequestSerializer.Read((rpc.PBChickenRunHelpViewMessage.PBRequest)obj, protoReader);
                case 332:
                    return rpc.PBChickenRunHelpViewMessagePBResponseSerializer.Read((rpc.PBChickenRunHelpViewMessage.PBResponse)obj, protoReader);
                case 333:
                    return rpc.PBChickenRunInviteMessageSerializer.Read((rpc.PBChickenRunInviteMessage)obj, protoReader);
                case 334:
                    return rpc.PBChickenRunInviteMessagePBRequestSerializer.Read((rpc.PBChickenRunInviteMessage.PBRequest)obj, protoReader);
                case 335:
                    return rpc.PBChickenRunInviteMessagePBResponseSerializer.Read((rpc.PBChickenRunInviteMessage.PBResponse)obj, protoReader);
                // Continuing the same runs, PBChickenRunLootPlaybackMessage starts at 336 and
                // PBChickenRunLootPrepareMessage at 339.
                case 336:
                    return rpc.PBChickenRunLootPlaybackMessageSerializer.Read((rpc.PBChickenRunLootPlaybackMessage)obj, protoReader);
                case 337:
                    return rpc.PBChickenRunLootPlaybackMessagePBRequestSerializer.Read((rpc.PBChickenRunLootPlaybackMessage.PBRequest)obj, protoReader);
                case 338:
                    return rpc.PBChickenRunLootPlaybackMessagePBResponseSerializer.Read((rpc.PBChickenRunLootPlaybackMessage.PBResponse)obj, protoReader);
                case 339:
                    return rpc.PBChickenRunLootPrepareMessageSerializer.Read((rpc.PBChickenRunLootPrepareMessage)obj, protoReader);
                case 340:
                    return rpc.PBChickenRunLootPrepareMessagePBRequestSerializer.Read((rpc.PBChickenRunLootPrepareMessage.PBRequest)obj, protoReader);
                case 341:
                    return rpc.PBChickenRunLootPrepareMessagePBResponseSerializer.Read((rpc.PBChickenRunLootPrepareMessage.PBResponse)obj, protoReader);
                case 342:
                    return rpc.PBChickenRunLootSearchMessageSerializer.Read((rpc.PBChickenRunLootSearchMessage)obj, protoReader);
                case 343:
                    return rpc.PBChickenRunLootSearchMessagePBRequestSerializer.Read((rpc.PBChickenRunLootSearchMessage.PBRequest)obj, protoReader);
                case 344:
                    return rpc.PBChickenRunLootSearchMessagePBResponseSerializer.Read((rpc.PBChickenRunLootSearchMessage.PBResponse)obj, protoReader);
                // PBTarget is a third nested type of PBChickenRunLootSearchMessage, so this group
                // spans the four keys 342 to 345, with PBTarget after PBResponse in name order.
                case 345:
                    return rpc.PBChickenRunLootSearchMessagePBTargetSerializer.Read((rpc.PBChickenRunLootSearchMessage.PBTarget)obj, protoReader);
                // PBChickenRunningView, like PBChickenPrepareView, has one key and no request or
                // response cases. It sits between the loot search and refresh groups because of
                // name order.
                case 346:
                    return rpc.PBChickenRunningViewSerializer.Read((rpc.PBChickenRunningView)obj, protoReader);
                case 347:
                    return rpc.PBChickenRunRefreshMessageSerializer.Read((rpc.PBChickenRunRefreshMessage)obj, protoReader);
                case 348:
                    return rpc.PBChickenRunRefreshMessagePBRequestSerializer.Read((rpc.PBChickenRunRefreshMessage.PBRequest)obj, protoReader);
                case 349:
                    return rpc.PBChickenRunRefreshMessagePBResponseSerializer.Read((rpc.PBChickenRunRefreshMessage.PBResponse)obj, protoReader);
                case 350:
                    return rpc.PBChickenRunStartMessageSerializer.Read((rpc.PBChickenRunStartMessage)obj, protoReader);
                case 351:
                    return rpc.PBChickenRunStartMessagePBRequestSerializer.Read((rpc.PBChickenRunStartMessage.PBRequest)obj, protoReader);
                case 352:
                    return rpc.PBChickenRunStartMessagePBResponseSerializer.Read((rpc.PBChickenRunStartMessage.PBResponse)obj, protoReader);
                // PBChickenSingleRunning and its nested PBLootEvent take 353 and 354. This is a
                // two-key group with no request or response types.
                case 353:
                    return rpc.PBChickenSingleRunningSerializer.Read((rpc.PBChickenSingleRunning)obj, protoReader);
                case 354:
                    return rpc.PBChickenSingleRunningPBLootEventSerializer.Read((rpc.PBChickenSingleRunning.PBLootEvent)obj, protoReader);
                case 355:
                    return rpc.PBClickRefreshIconMessageSerializer.Read((rpc.PBClickRefreshIconMessage)obj, protoReader);
                case 356:
                    return rpc.PBClickRefreshIconMessagePBRequestSerializer.Read((rpc.PBClickRefreshIconMessage.PBRequest)obj, protoReader);
                case 357:
                    return rpc.PBClickRefreshIconMessagePBResponseSerializer.Read((rpc.PBClickRefreshIconMessage.PBResponse)obj, protoReader);
                // PBCommonRequest and PBCommonResponse are top-level rpc types, not nested ones.
                // Each has a single key, 358 and 359, with no outer message key before them.
                case 358:
                    return rpc.PBCommonRequestSerializer.Read((rpc.PBCommonRequest)obj, protoReader);
                case 359:
                    return rpc.PBCommonResponseSerializer.Read((rpc.PBCommonResponse)obj, protoReader);
                // From 360 the three-key runs resume: PBConvertSoulToHeroMessage at 360,
                // PBCreateBuildingMessage at 363, PBCreatePaymentOrderMessage at 366 and
                // PBCrossArenaFightMessage at 369.
                case 360:
                    return rpc.PBConvertSoulToHeroMessageSerializer.Read((rpc.PBConvertSoulToHeroMessage)obj, protoReader);
                case 361:
                    return rpc.PBConvertSoulToHeroMessagePBRequestSerializer.Read((rpc.PBConvertSoulToHeroMessage.PBRequest)obj, protoReader);
                case 362:
                    return rpc.PBConvertSoulToHeroMessagePBResponseSerializer.Read((rpc.PBConvertSoulToHeroMessage.PBResponse)obj, protoReader);
                case 363:
                    return rpc.PBCreateBuildingMessageSerializer.Read((rpc.PBCreateBuildingMessage)obj, protoReader);
                case 364:
                    return rpc.PBCreateBuildingMessagePBRequestSerializer.Read((rpc.PBCreateBuildingMessage.PBRequest)obj, protoReader);
                case 365:
                    return rpc.PBCreateBuildingMessagePBResponseSerializer.Read((rpc.PBCreateBuildingMessage.PBResponse)obj, protoReader);
                case 366:
                    return rpc.PBCreatePaymentOrderMessageSerializer.Read((rpc.PBCreatePaymentOrderMessage)obj, protoReader);
                case 367:
                    return rpc.PBCreatePaymentOrderMessagePBRequestSerializer.Read((rpc.PBCreatePaymentOrderMessage.PBRequest)obj, protoReader);
                case 368:
                    return rpc.PBCreatePaymentOrderMessagePBResponseSerializer.Read((rpc.PBCreatePaymentOrderMessage.PBResponse)obj, protoReader);
                case 369:
                    return rpc.PBCrossArenaFightMessageSerializer.Read((rpc.PBCrossArenaFightMessage)obj, protoReader);
                case 370:
                    return rpc.PBCrossArenaFightMessagePBRequestSerializer.Read((rpc.PBCrossArenaFightMessage.PBRequest)obj, protoReader);
                case 371:
                    return rpc.PBCrossArenaFightMessagePBResponseSerializer.Read((rpc.PBCrossArenaFightMessage.PBResponse)obj, protoReader);
                case 372:
                    return rpc.PBCrossArenaGetTopRankMessageSerializer.Read((rpc.PBCrossArenaGetTopRankMessage)obj, protoReader);
                case 373:
                    return rpc.PBCrossArenaGetTopRankMessagePBRequestSerializer.Read((rpc.PBCrossArenaGetTopRankMessage.PBRequest)obj, protoReader);
                case 374:
                    return rpc.PBCrossArenaGetTopRankMessagePBResponseSerializer.Read((rpc.PBCrossArenaGetTopRankMessage.PBResponse)obj, protoReader);
                // PBCrossArenaHeroOperationMessage takes 375. As with the escort group, the helper
                // case at 376 pushes its PBRequest and PBResponse to 377 and 378.
                case 375:
                    return rpc.PBCrossArenaHeroOperationMessageSerializer.Read((rpc.PBCrossArenaHeroOperationMessage)obj, protoReader);
                // Key 376 is the second case that passes obj uncast to a helper. What key 376
                // reads is decided entirely by _376, and this switch does no cast for it.
                case 376:
                    return _376(obj, protoReader);
                case 377:
                    return rpc.PBCrossArenaHeroOperationMessagePBRequestSerializer.Read((rpc.PBCrossArenaHeroOperationMessage.PBRequest)obj, protoReader);
                case 378:
                    return rpc.PBCrossArenaHeroOperationMessagePBResponseSerializer.Read((rpc.PBCrossArenaHeroOperationMessage.PBResponse)obj, protoReader);
                case 379:
                    return rpc.PBCrossArenaLayoutArmyMessageSerializer.Read((rpc.PBCrossArenaLayoutArmyMessage)obj, protoReader);
                case 380:
                    return rpc.PBCrossArenaLayoutArmyMessagePBRequestSerializer.Read((rpc.PBCrossArenaLayoutArmyMessage.PBRequest)obj, protoReader);
                case 381:
                    return rpc.PBCrossArenaLayoutArmyMessagePBResponseSerializer.Read((rpc.PBCrossArenaLayoutArmyMessage.PBResponse)obj, protoReader);
                // PBCrossArenaSwitchSceneMessage starts at 382, and its PBRequest at 383 is the
                // highest key here. No case in this switch names a PBResponse for it, so a key of
                // 384 reaches the default case.
                case 382:
                    return rpc.PBCrossArenaSwitchSceneMessageSerializer.Read((rpc.PBCrossArenaSwitchSceneMessage)obj, protoReader);
                case 383:
                    return rpc.PBCrossArenaSwitchSceneMessagePBRequestSerializer.Read((rpc.PBCrossArenaSwitchSceneMessage.PBRequest)obj, protoReader);
                // Any unlisted key, such as 255 or 384, returns null without reading from
                // protoReader or touching obj, so the reader's position is left where it was. No
                // exception is raised here, so callers must treat null as a key this range does
                // not handle.
                default:
                    return null;
            }
        }
    }
}
