/*
 * Maps integer keys 384 through 511 to the code that reads the matching message type from a
 * protobuf-net ProtoReader. Deserialize3 casts the given object to the type its key stands for,
 * passes that object and the reader to the type's static serializer Read, and returns whatever
 * Read gives back. Most keys come in runs of three: a message type, then its nested PBRequest,
 * then its nested PBResponse. A few nested types, FriendHero and StageReward, add a fourth key to
 * a run, and three keys go to helpers of this class. A key outside the range reads nothing and
 * returns null.
 */
using ProtoBuf.Meta;
using rpc;

namespace com.zenmera.ralrorex
{
    public sealed partial class DataModelSerializer : TypeModel
    {
        /// <summary>
        /// The key picks both the cast and the serializer, so a caller must pass an obj whose
        /// runtime type matches the key. A non-null obj of another type makes the cast throw
        /// InvalidCastException before any reading starts. For example, key 386 with a
        /// PBCrossArenaVisitArmyLayoutMessage.PBRequest casts it to that type, calls
        /// PBCrossArenaVisitArmyLayoutMessagePBRequestSerializer.Read with it and protoReader, and
        /// returns that call's value. Only one Read runs per call, so where the reader stands
        /// afterwards depends on that one serializer alone.
        /// </summary>
        public object Deserialize3(int key, object obj, ProtoBuf.ProtoReader protoReader)
        {
            // Each branch assigns result exactly once and then breaks, so the single return below
            // sees the value of whichever branch ran. The default branch is what makes result
            // definitely assigned for C#; without it this would not compile.
            object result;
            // Every label is a distinct integer literal and there is no fall-through, so giving a
            // new type a key means adding a case with its own cast and its own Read call. Reusing
            // a key that is already taken would be a compile error.
            switch (key)
            {
                // Key 384 is a PBResponse whose message type and PBRequest have no case in this
                // switch. So the runs here do not begin at 384; the first full run is 385 to 387.
                case 384:
                    // The cast is evaluated before Read is called, so a mismatched obj fails at
                    // this point and protoReader is left where it was.
                    result = PBCrossArenaSwitchSceneMessagePBResponseSerializer.Read((PBCrossArenaSwitchSceneMessage.PBResponse)obj, protoReader);
                    break;
                // From here the serializer name joins the outer and nested type names; for example
                // 386 uses PBCrossArenaVisitArmyLayoutMessagePBRequestSerializer for
                // PBCrossArenaVisitArmyLayoutMessage.PBRequest. Runs of three go on from here
                // through PBCrusadeFightMessage at 394 to 396.
                case 385:
                    result = PBCrossArenaVisitArmyLayoutMessageSerializer.Read((PBCrossArenaVisitArmyLayoutMessage)obj, protoReader);
                    break;
                case 386:
                    result = PBCrossArenaVisitArmyLayoutMessagePBRequestSerializer.Read((PBCrossArenaVisitArmyLayoutMessage.PBRequest)obj, protoReader);
                    break;
                case 387:
                    result = PBCrossArenaVisitArmyLayoutMessagePBResponseSerializer.Read((PBCrossArenaVisitArmyLayoutMessage.PBResponse)obj, protoReader);
                    break;
                case 388:
                    result = PBCrusadeChangeStatusMessageSerializer.Read((PBCrusadeChangeStatusMessage)obj, protoReader);
                    break;
                case 389:
                    result = PBCrusadeChangeStatusMessagePBRequestSerializer.Read((PBCrusadeChangeStatusMessage.PBRequest)obj, protoReader);
                    break;
                case 390:
                    result = PBCrusadeChangeStatusMessagePBResponseSerializer.Read((PBCrusadeChangeStatusMessage.PBResponse)obj, protoReader);
                    break;
                case 391:
                    result = PBCrusadeChooseOpponentMessageSerializer.Read((PBCrusadeChooseOpponentMessage)obj, protoReader);
                    break;
                case 392:
                    result = PBCrusadeChooseOpponentMessagePBRequestSerializer.Read((PBCrusadeChooseOpponentMessage.PBRequest)obj, protoReader);
                    break;
                case 393:
                    result = PBCrusadeChooseOpponentMessagePBResponseSerializer.Read((PBCrusadeChooseOpponentMessage.PBResponse)obj, protoReader);
                    break;
                case 394:
                    result = PBCrusadeFightMessageSerializer.Read((PBCrusadeFightMessage)obj, protoReader);
                    break;
                case 395:
                    result = PBCrusadeFightMessagePBRequestSerializer.Read((PBCrusadeFightMessage.PBRequest)obj, protoReader);
                    break;
                case 396:
                    result = PBCrusadeFightMessagePBResponseSerializer.Read((PBCrusadeFightMessage.PBResponse)obj, protoReader);
                    break;
                case 397:
                    // This key is read through a static helper of this class rather than a
                    // named serializer, and obj goes in uncast, so no type check happens at this
                    // point.
                    result = _397(obj, protoReader);
                    break;
                case 398:
                    result = PBCrusadeFriendMessageSerializer.Read((PBCrusadeFriendMessage)obj, protoReader);
                    break;
                // FriendHero is a nested type of PBCrusadeFriendMessage and takes its own key
                // between the message and its PBRequest. That makes this run four keys long: 398
                // is the message, 399 FriendHero, 400 PBRequest and 401 PBResponse.
                case 399:
                    result = PBCrusadeFriendMessageFriendHeroSerializer.Read((PBCrusadeFriendMessage.FriendHero)obj, protoReader);
                    break;
                case 400:
                    result = PBCrusadeFriendMessagePBRequestSerializer.Read((PBCrusadeFriendMessage.PBRequest)obj, protoReader);
                    break;
                case 401:
                    result = PBCrusadeFriendMessagePBResponseSerializer.Read((PBCrusadeFriendMessage.PBResponse)obj, protoReader);
                    break;
                case 402:
                    // After the four-key run at 398 to 401, runs of three resume with
                    // PBCrusadeRewardMessage at 402 and continue to 410.
                    result = PBCrusadeRewardMessageSerializer.Read((PBCrusadeRewardMessage)obj, protoReader);
                    break;
                case 403:
                    result = PBCrusadeRewardMessagePBRequestSerializer.Read((PBCrusadeRewardMessage.PBRequest)obj, protoReader);
                    break;
                case 404:
                    result = PBCrusadeRewardMessagePBResponseSerializer.Read((PBCrusadeRewardMessage.PBResponse)obj, protoReader);
                    break;
                case 405:
                    result = PBCrusadeShopExchangeMessageSerializer.Read((PBCrusadeShopExchangeMessage)obj, protoReader);
                    break;
                case 406:
                    result = PBCrusadeShopExchangeMessagePBRequestSerializer.Read((PBCrusadeShopExchangeMessage.PBRequest)obj, protoReader);
                    break;
                case 407:
                    result = PBCrusadeShopExchangeMessagePBResponseSerializer.Read((PBCrusadeShopExchangeMessage.PBResponse)obj, protoReader);
                    break;
                case 408:
                    result = PBCrusadeShopRefreshMessageSerializer.Read((PBCrusadeShopRefreshMessage)obj, protoReader);
                    break;
                case 409:
                    result = PBCrusadeShopRefreshMessagePBRequestSerializer.Read((PBCrusadeShopRefreshMessage.PBRequest)obj, protoReader);
                    break;
                case 410:
                    result = PBCrusadeShopRefreshMessagePBResponseSerializer.Read((PBCrusadeShopRefreshMessage.PBResponse)obj, protoReader);
                    break;
                case 411:
                    result = PBCrusadeSweepMessageSerializer.Read((PBCrusadeSweepMessage)obj, protoReader);
                    break;
                case 412:
                    result = PBCrusadeSweepMessagePBRequestSerializer.Read((PBCrusadeSweepMessage.PBRequest)obj, protoReader);
                    break;
                case 413:
                    result = PBCrusadeSweepMessagePBResponseSerializer.Read((PBCrusadeSweepMessage.PBResponse)obj, protoReader);
                    break;
                // StageReward comes after the PBResponse of PBCrusadeSweepMessage, so 411 to 414
                // is another run of four. A nested type's key cannot be worked out from a fixed
                // offset from its message key; it has to be read from its own case.
                case 414:
                    result = PBCrusadeSweepMessageStageRewardSerializer.Read((PBCrusadeSweepMessage.StageReward)obj, protoReader);
                    break;
                // Runs of three pick up again with PBDeleteFriendMessage at 415 and hold through
                // PBEnlargeCityFightMessage at 424 to 426, just before the helper key 427.
                case 415:
                    result = PBDeleteFriendMessageSerializer.Read((PBDeleteFriendMessage)obj, protoReader);
                    break;
                case 416:
                    result = PBDeleteFriendMessagePBRequestSerializer.Read((PBDeleteFriendMessage.PBRequest)obj, protoReader);
                    break;
                case 417:
                    result = PBDeleteFriendMessagePBResponseSerializer.Read((PBDeleteFriendMessage.PBResponse)obj, protoReader);
                    break;
                case 418:
                    result = PBEnhanceHeroAllEquipMessageSerializer.Read((PBEnhanceHeroAllEquipMessage)obj, protoReader);
                    break;
                case 419:
                    result = PBEnhanceHeroAllEquipMessagePBRequestSerializer.Read((PBEnhanceHeroAllEquipMessage.PBRequest)obj, protoReader);
                    break;
                case 420:
                    result = PBEnhanceHeroAllEquipMessagePBResponseSerializer.Read((PBEnhanceHeroAllEquipMessage.PBResponse)obj, protoReader);
                    break;
                case 421:
                    result = PBEnhanceHeroSkillMessageSerializer.Read((PBEnhanceHeroSkillMessage)obj, protoReader);
                    break;
                case 422:
                    result = PBEnhanceHeroSkillMessagePBRequestSerializer.Read((PBEnhanceHeroSkillMessage.PBRequest)obj, protoReader);
                    break;
                case 423:
                    result = PBEnhanceHeroSkillMessagePBResponseSerializer.Read((PBEnhanceHeroSkillMessage.PBResponse)obj, protoReader);
                    break;
                case 424:
                    result = PBEnlargeCityFightMessageSerializer.Read((PBEnlargeCityFightMessage)obj, protoReader);
                    break;
                case 425:
                    result = PBEnlargeCityFightMessagePBRequestSerializer.Read((PBEnlargeCityFightMessage.PBRequest)obj, protoReader);
                    break;
                case 426:
                    result = PBEnlargeCityFightMessagePBResponseSerializer.Read((PBEnlargeCityFightMessage.PBResponse)obj, protoReader);
                    break;
                case 427:
                    // Like 397, this key goes to a helper of this class with obj uncast, so the type
                    // check, if any, is not made here.
                    result = _427(obj, protoReader);
                    break;
                case 428:
                    // After helper key 427, runs of three go on from 428: PBEnlargeCityMessage at
                    // 428 to 430, the Prepare message at 431 to 433, then friend, decompose and
                    // enhance runs up to 442.
                    result = PBEnlargeCityMessageSerializer.Read((PBEnlargeCityMessage)obj, protoReader);
                    break;
                case 429:
                    result = PBEnlargeCityMessagePBRequestSerializer.Read((PBEnlargeCityMessage.PBRequest)obj, protoReader);
                    break;
                case 430:
                    result = PBEnlargeCityMessagePBResponseSerializer.Read((PBEnlargeCityMessage.PBResponse)obj, protoReader);
                    break;
                case 431:
                    result = PBEnlargeCityPrepareMessageSerializer.Read((PBEnlargeCityPrepareMessage)obj, protoReader);
                    break;
                case 432:
                    result = PBEnlargeCityPrepareMessagePBRequestSerializer.Read((PBEnlargeCityPrepareMessage.PBRequest)obj, protoReader);
                    break;
                case 433:
                    result = PBEnlargeCityPrepareMessagePBResponseSerializer.Read((PBEnlargeCityPrepareMessage.PBResponse)obj, protoReader);
                    break;
                case 434:
                    result = PBEnlargeFriendMessageSerializer.Read((PBEnlargeFriendMessage)obj, protoReader);
                    break;
                case 435:
                    result = PBEnlargeFriendMessagePBRequestSerializer.Read((PBEnlargeFriendMessage.PBRequest)obj, protoReader);
                    break;
                case 436:
                    result = PBEnlargeFriendMessagePBResponseSerializer.Read((PBEnlargeFriendMessage.PBResponse)obj, protoReader);
                    break;
                case 437:
                    result = PBEquipDecomposeMessageSerializer.Read((PBEquipDecomposeMessage)obj, protoReader);
                    break;
                case 438:
                    result = PBEquipDecomposeMessagePBRequestSerializer.Read((PBEquipDecomposeMessage.PBRequest)obj, protoReader);
                    break;
                case 439:
                    result = PBEquipDecomposeMessagePBResponseSerializer.Read((PBEquipDecomposeMessage.PBResponse)obj, protoReader);
                    break;
                case 440:
                    result = PBEquipEnhanceMessageSerializer.Read((PBEquipEnhanceMessage)obj, protoReader);
                    break;
                case 441:
                    result = PBEquipEnhanceMessagePBRequestSerializer.Read((PBEquipEnhanceMessage.PBRequest)obj, protoReader);
                    break;
                case 442:
                    result = PBEquipEnhanceMessagePBResponseSerializer.Read((PBEquipEnhanceMessage.PBResponse)obj, protoReader);
                    break;
                case 443:
                    result = PBEquipHeroMessageSerializer.Read((PBEquipHeroMessage)obj, protoReader);
                    break;
                case 444:
                    // This key sits between PBEquipHeroMessage and its PBRequest and, like 397 and
                    // 427, goes to a helper of this class with obj uncast.
                    result = _444(obj, protoReader);
                    break;
                // Because key 444 goes to a helper, PBEquipHeroMessage spans 443, 445 and 446, and
                // its PBRequest is read at 445 rather than at 444.
                case 445:
                    result = PBEquipHeroMessagePBRequestSerializer.Read((PBEquipHeroMessage.PBRequest)obj, protoReader);
                    break;
                case 446:
                    result = PBEquipHeroMessagePBResponseSerializer.Read((PBEquipHeroMessage.PBResponse)obj, protoReader);
                    break;
                // From 447 on, every run of three starts at a key of the form 447 + 3n with no
                // further gaps. For example, n = 21 gives 510, which is
                // PBGetDailyTaskRewardMessage, and 511 is its PBRequest.
                case 447:
                    result = PBEquipRuneMessageSerializer.Read((PBEquipRuneMessage)obj, protoReader);
                    break;
                case 448:
                    result = PBEquipRuneMessagePBRequestSerializer.Read((PBEquipRuneMessage.PBRequest)obj, protoReader);
                    break;
                case 449:
                    result = PBEquipRuneMessagePBResponseSerializer.Read((PBEquipRuneMessage.PBResponse)obj, protoReader);
                    break;
                case 450:
                    result = PBEquipUpgradeMessageSerializer.Read((PBEquipUpgradeMessage)obj, protoReader);
                    break;
                case 451:
                    result = PBEquipUpgradeMessagePBRequestSerializer.Read((PBEquipUpgradeMessage.PBRequest)obj, protoReader);
                    break;
                case 452:
                    result = PBEquipUpgradeMessagePBResponseSerializer.Read((PBEquipUpgradeMessage.PBResponse)obj, protoReader);
                    break;
                case 453:
                    result = PBEvolveHeroMessageSerializer.Read((PBEvolveHeroMessage)obj, protoReader);
                    break;
                case 454:
                    result = PBEvolveHeroMessagePBRequestSerializer.Read((PBEvolveHeroMessage.PBRequest)obj, protoReader);
                    break;
                case 455:
                    result = PBEvolveHeroMessagePBResponseSerializer.Read((PBEvolveHeroMessage.PBResponse)obj, protoReader);
                    break;
                case 456:
                    result = PBFindPVPOpponentMessageSerializer.Read((PBFindPVPOpponentMessage)obj, protoReader);
                    break;
                case 457:
                    result = PBFindPVPOpponentMessagePBRequestSerializer.Read((PBFindPVPOpponentMessage.PBRequest)obj, protoReader);
                    break;
                case 458:
                    result = PBFindPVPOpponentMessagePBResponseSerializer.Read((PBFindPVPOpponentMessage.PBResponse)obj, protoReader);
                    break;
                case 459:
                    result = PBFindUserMessageSerializer.Read((PBFindUserMessage)obj, protoReader);
                    break;
                case 460:
                    result = PBFindUserMessagePBRequestSerializer.Read((PBFindUserMessage.PBRequest)obj, protoReader);
                    break;
                case 461:
                    result = PBFindUserMessagePBResponseSerializer.Read((PBFindUserMessage.PBResponse)obj, protoReader);
                    break;
                case 462:
                    result = PBFriendAddBlackMessageSerializer.Read((PBFriendAddBlackMessage)obj, protoReader);
                    break;
                case 463:
                    result = PBFriendAddBlackMessagePBRequestSerializer.Read((PBFriendAddBlackMessage.PBRequest)obj, protoReader);
                    break;
                case 464:
                    result = PBFriendAddBlackMessagePBResponseSerializer.Read((PBFriendAddBlackMessage.PBResponse)obj, protoReader);
                    break;
                case 465:
                    result = PBFriendOptGiftMessageSerializer.Read((PBFriendOptGiftMessage)obj, protoReader);
                    break;
                case 466:
                    result = PBFriendOptGiftMessagePBRequestSerializer.Read((PBFriendOptGiftMessage.PBRequest)obj, protoReader);
                    break;
                case 467:
                    result = PBFriendOptGiftMessagePBResponseSerializer.Read((PBFriendOptGiftMessage.PBResponse)obj, protoReader);
                    break;
                case 468:
                    result = PBFriendRemBlackMessageSerializer.Read((PBFriendRemBlackMessage)obj, protoReader);
                    break;
                case 469:
                    result = PBFriendRemBlackMessagePBRequestSerializer.Read((PBFriendRemBlackMessage.PBRequest)obj, protoReader);
                    break;
                case 470:
                    result = PBFriendRemBlackMessagePBResponseSerializer.Read((PBFriendRemBlackMessage.PBResponse)obj, protoReader);
                    break;
                case 471:
                    result = PBGemDecomposeMessageSerializer.Read((PBGemDecomposeMessage)obj, protoReader);
                    break;
                case 472:
                    result = PBGemDecomposeMessagePBRequestSerializer.Read((PBGemDecomposeMessage.PBRequest)obj, protoReader);
                    break;
                case 473:
                    result = PBGemDecomposeMessagePBResponseSerializer.Read((PBGemDecomposeMessage.PBResponse)obj, protoReader);
                    break;
                case 474:
                    // The type and its serializer are spelled with a lower-case g after PB. C#
                    // names are case-sensitive, so the capitalised spelling used by the
                    // neighbouring Gem cases would name a different type here.
                    result = PBgemFragmentSynthesisMessageSerializer.Read((PBgemFragmentSynthesisMessage)obj, protoReader);
                    break;
                case 475:
                    result = PBgemFragmentSynthesisMessagePBRequestSerializer.Read((PBgemFragmentSynthesisMessage.PBRequest)obj, protoReader);
                    break;
                case 476:
                    result = PBgemFragmentSynthesisMessagePBResponseSerializer.Read((PBgemFragmentSynthesisMessage.PBResponse)obj, protoReader);
                    break;
                case 477:
                    result = PBGemInlayMessageSerializer.Read((PBGemInlayMessage)obj, protoReader);
                    break;
                case 478:
                    result = PBGemInlayMessagePBRequestSerializer.Read((PBGemInlayMessage.PBRequest)obj, protoReader);
                    break;
                case 479:
                    result = PBGemInlayMessagePBResponseSerializer.Read((PBGemInlayMessage.PBResponse)obj, protoReader);
                    break;
                case 480:
                    result = PBGemShopExchangeMessageSerializer.Read((PBGemShopExchangeMessage)obj, protoReader);
                    break;
                case 481:
                    result = PBGemShopExchangeMessagePBRequestSerializer.Read((PBGemShopExchangeMessage.PBRequest)obj, protoReader);
                    break;
                case 482:
                    result = PBGemShopExchangeMessagePBResponseSerializer.Read((PBGemShopExchangeMessage.PBResponse)obj, protoReader);
                    break;
                case 483:
                    result = PBGemShopRefreshMessageSerializer.Read((PBGemShopRefreshMessage)obj, protoReader);
                    break;
                case 484:
                    result = PBGemShopRefreshMessagePBRequestSerializer.Read((PBGemShopRefreshMessage.PBRequest)obj, protoReader);
                    break;
                case 485:
                    result = PBGemShopRefreshMessagePBResponseSerializer.Read((PBGemShopRefreshMessage.PBResponse)obj, protoReader);
                    break;
                case 486:
                    result = PBGemSynthesisMessageSerializer.Read((PBGemSynthesisMessage)obj, protoReader);
                    break;
                case 487:
                    result = PBGemSynthesisMessagePBRequestSerializer.Read((PBGemSynthesisMessage.PBRequest)obj, protoReader);
                    break;
                case 488:
                    result = PBGemSynthesisMessagePBResponseSerializer.Read((PBGemSynthesisMessage.PBResponse)obj, protoReader);
                    break;
                case 489:
                    result = PBGemUnInlayMessageSerializer.Read((PBGemUnInlayMessage)obj, protoReader);
                    break;
                case 490:
                    result = PBGemUnInlayMessagePBRequestSerializer.Read((PBGemUnInlayMessage.PBRequest)obj, protoReader);
                    break;
                case 491:
                    result = PBGemUnInlayMessagePBResponseSerializer.Read((PBGemUnInlayMessage.PBResponse)obj, protoReader);
                    break;
                case 492:
                    result = PBGetActivationCodeRewardMessageSerializer.Read((PBGetActivationCodeRewardMessage)obj, protoReader);
                    break;
                case 493:
                    result = PBGetActivationCodeRewardMessagePBRequestSerializer.Read((PBGetActivationCodeRewardMessage.PBRequest)obj, protoReader);
                    break;
                case 494:
                    result = PBGetActivationCodeRewardMessagePBResponseSerializer.Read((PBGetActivationCodeRewardMessage.PBResponse)obj, protoReader);
                    break;
                case 495:
                    result = PBGetActivityRankMessageSerializer.Read((PBGetActivityRankMessage)obj, protoReader);
                    break;
                case 496:
                    result = PBGetActivityRankMessagePBRequestSerializer.Read((PBGetActivityRankMessage.PBRequest)obj, protoReader);
                    break;
                case 497:
                    result = PBGetActivityRankMessagePBResponseSerializer.Read((PBGetActivityRankMessage.PBResponse)obj, protoReader);
                    break;
                case 498:
                    result = PBGetActivityRewardMessageSerializer.Read((PBGetActivityRewardMessage)obj, protoReader);
                    break;
                case 499:
                    result = PBGetActivityRewardMessagePBRequestSerializer.Read((PBGetActivityRewardMessage.PBRequest)obj, protoReader);
                    break;
                case 500:
                    result = PBGetActivityRewardMessagePBResponseSerializer.Read((PBGetActivityRewardMessage.PBResponse)obj, protoReader);
                    break;
                case 501:
                    result = PBGetArmyMessageSerializer.Read((PBGetArmyMessage)obj, protoReader);
                    break;
                case 502:
                    result = PBGetArmyMessagePBRequestSerializer.Read((PBGetArmyMessage.PBRequest)obj, protoReader);
                    break;
                case 503:
                    result = PBGetArmyMessagePBResponseSerializer.Read((PBGetArmyMessage.PBResponse)obj, protoReader);
                    break;
                case 504:
                    result = PBGetBattleConfMessageSerializer.Read((PBGetBattleConfMessage)obj, protoReader);
                    break;
                case 505:
                    result = PBGetBattleConfMessagePBRequestSerializer.Read((PBGetBattleConfMessage.PBRequest)obj, protoReader);
                    break;
                case 506:
                    result = PBGetBattleConfMessagePBResponseSerializer.Read((PBGetBattleConfMessage.PBResponse)obj, protoReader);
                    break;
                case 507:
                    result = PBGetConfMessageSerializer.Read((PBGetConfMessage)obj, protoReader);
                    break;
                case 508:
                    result = PBGetConfMessagePBRequestSerializer.Read((PBGetConfMessage.PBRequest)obj, protoReader);
                    break;
                case 509:
                    result = PBGetConfMessagePBResponseSerializer.Read((PBGetConfMessage.PBResponse)obj, protoReader);
                    break;
                case 510:
                    result = PBGetDailyTaskRewardMessageSerializer.Read((PBGetDailyTaskRewardMessage)obj, protoReader);
                    break;
                // 511 is the highest label, and it reads only the PBRequest of
                // PBGetDailyTaskRewardMessage. That type's PBResponse has no case in this switch,
                // and key 512 falls to the default branch.
                case 511:
                    result = PBGetDailyTaskRewardMessagePBRequestSerializer.Read((PBGetDailyTaskRewardMessage.PBRequest)obj, protoReader);
                    break;
                // Unknown keys, including negative ones and any below 384 or above 511, never
                // touch obj or protoReader. They produce null instead of an exception.
                default:
                    result = null;
                    break;
            }
            // The value comes back typed as object, being either what a serializer's Read returned
            // or what helper _397, _427 or _444 returned. A caller needing the concrete type has
            // to cast it back to the type its key stands for.
            return result;
        }
    }
}
