/*
 * Routes one object to a matching static Write method in the rpc namespace, picked by an integer
 * key, inside a partial DataModelSerializer that derives from protobuf-net's TypeModel. Serialize3
 * is a single switch that reads no fields and keeps no state of its own. The only shared state is
 * the ProtoWriter the caller passes in, and the chosen branch writes to it. Each branch casts obj
 * to one message type or one of its nested types and calls that type's Serializer.Write. Keys
 * follow the type names in case-insensitive alphabetical order, and in most groups the nested
 * types come right after their outer message.
 */
using ProtoBuf.Meta;
using ProtoBuf;
namespace com.zenmera.ralrorex
{
	public sealed partial class DataModelSerializer : TypeModel
	{
		/// <summary>
		/// Writes obj to protoWriter with the serializer that key selects. This method handles
		/// only the numbers 384 through 511, each mapped to exactly one type with no gaps. The
		/// runtime type of obj must match the cast in the chosen case. The cast runs before Write,
		/// so a mismatch throws InvalidCastException and nothing from this call reaches the stream.
		/// </summary>
		public void Serialize3 (int key, object obj, ProtoWriter protoWriter)
		{
			// There is no default branch. A key outside 384..511 matches no case, so nothing is
			// written and no exception is raised, and the caller gets no sign that obj was
			// skipped.
			switch (key) {
			// 384 is the lowest key handled here. 384 = 3 × 128 and 511 = 4 × 128 − 1, so the
			// range spans exactly 128 keys and key >> 7 equals 3 for every one of them. The switch
			// opens on a nested PBResponse, and its outer message type has no case in this switch.
			case 384:
				rpc.PBCrossArenaSwitchSceneMessagePBResponseSerializer.Write ((rpc.PBCrossArenaSwitchSceneMessage.PBResponse)obj, protoWriter);
				// Every section ends in break because C# does not let control fall from one
				// non-empty case into the next. As a result, exactly one Write runs for any key in
				// range.
				break;
			case 385:
				// From here the plain group of three applies. 385 takes the outer message, 386 its
				// PBRequest and 387 its PBResponse, so a nested type's key is the outer key plus
				// its place among the nested type names.
				rpc.PBCrossArenaVisitArmyLayoutMessageSerializer.Write ((rpc.PBCrossArenaVisitArmyLayoutMessage)obj, protoWriter);
				break;
			case 386:
				rpc.PBCrossArenaVisitArmyLayoutMessagePBRequestSerializer.Write ((rpc.PBCrossArenaVisitArmyLayoutMessage.PBRequest)obj, protoWriter);
				break;
			case 387:
				rpc.PBCrossArenaVisitArmyLayoutMessagePBResponseSerializer.Write ((rpc.PBCrossArenaVisitArmyLayoutMessage.PBResponse)obj, protoWriter);
				break;
			case 388:
				rpc.PBCrusadeChangeStatusMessageSerializer.Write ((rpc.PBCrusadeChangeStatusMessage)obj, protoWriter);
				break;
			case 389:
				rpc.PBCrusadeChangeStatusMessagePBRequestSerializer.Write ((rpc.PBCrusadeChangeStatusMessage.PBRequest)obj, protoWriter);
				break;
			case 390:
				rpc.PBCrusadeChangeStatusMessagePBResponseSerializer.Write ((rpc.PBCrusadeChangeStatusMessage.PBResponse)obj, protoWriter);
				break;
			case 391:
				rpc.PBCrusadeChooseOpponentMessageSerializer.Write ((rpc.PBCrusadeChooseOpponentMessage)obj, protoWriter);
				break;
			case 392:
				rpc.PBCrusadeChooseOpponentMessagePBRequestSerializer.Write ((rpc.PBCrusadeChooseOpponentMessage.PBRequest)obj, protoWriter);
				break;
			case 393:
				rpc.PBCrusadeChooseOpponentMessagePBResponseSerializer.Write ((rpc.PBCrusadeChooseOpponentMessage.PBResponse)obj, protoWriter);
				break;
			case 394:
				rpc.PBCrusadeFightMessageSerializer.Write ((rpc.PBCrusadeFightMessage)obj, protoWriter);
				break;
			case 395:
				rpc.PBCrusadeFightMessagePBRequestSerializer.Write ((rpc.PBCrusadeFightMessage.PBRequest)obj, protoWriter);
				break;
			case 396:
				rpc.PBCrusadeFightMessagePBResponseSerializer.Write ((rpc.PBCrusadeFightMessage.PBResponse)obj, protoWriter);
				break;
			case 397:
				// The first of three enum branches. The (int) cast unboxes, so obj must be a boxed
				// int or a boxed enum whose underlying type is int, such as PBResultType itself. A
				// boxed long or byte throws InvalidCastException, and a null obj throws
				// NullReferenceException at the unboxing step.
				rpc.PBCrusadeFightMessagePBResultTypeSerializer.Write ((rpc.PBCrusadeFightMessage.PBResultType)(int)obj, protoWriter);
				break;
			case 398:
				rpc.PBCrusadeFriendMessageSerializer.Write ((rpc.PBCrusadeFriendMessage)obj, protoWriter);
				break;
			case 399:
				// FriendHero sorts before PBRequest, so it takes 399 and pushes PBRequest to 400
				// and PBResponse to 401. This stretches the PBCrusadeFriendMessage group to four
				// keys, 398 through 401.
				rpc.PBCrusadeFriendMessageFriendHeroSerializer.Write ((rpc.PBCrusadeFriendMessage.FriendHero)obj, protoWriter);
				break;
			case 400:
				rpc.PBCrusadeFriendMessagePBRequestSerializer.Write ((rpc.PBCrusadeFriendMessage.PBRequest)obj, protoWriter);
				break;
			case 401:
				rpc.PBCrusadeFriendMessagePBResponseSerializer.Write ((rpc.PBCrusadeFriendMessage.PBResponse)obj, protoWriter);
				break;
			case 402:
				rpc.PBCrusadeRewardMessageSerializer.Write ((rpc.PBCrusadeRewardMessage)obj, protoWriter);
				break;
			case 403:
				rpc.PBCrusadeRewardMessagePBRequestSerializer.Write ((rpc.PBCrusadeRewardMessage.PBRequest)obj, protoWriter);
				break;
			case 404:
				rpc.PBCrusadeRewardMessagePBResponseSerializer.Write ((rpc.PBCrusadeRewardMessage.PBResponse)obj, protoWriter);
				break;
			case 405:
				rpc.PBCrusadeShopExchangeMessageSerializer.Write ((rpc.PBCrusadeShopExchangeMessage)obj, protoWriter);
				break;
			case 406:
				rpc.PBCrusadeShopExchangeMessagePBRequestSerializer.Write ((rpc.PBCrusadeShopExchangeMessage.PBRequest)obj, protoWriter);
				break;
			case 407:
				rpc.PBCrusadeShopExchangeMessagePBResponseSerializer.Write ((rpc.PBCrusadeShopExchangeMessage.PBResponse)obj, protoWriter);
				break;
			case 408:
				rpc.PBCrusadeShopRefreshMessageSerializer.Write ((rpc.PBCrusadeShopRefreshMessage)obj, protoWriter);
				break;
			case 409:
				rpc.PBCrusadeShopRefreshMessagePBRequestSerializer.Write ((rpc.PBCrusadeShopRefreshMessage.PBRequest)obj, protoWriter);
				break;
			case 410:
				rpc.PBCrusadeShopRefreshMessagePBResponseSerializer.Write ((rpc.PBCrusadeShopRefreshMessage.PBResponse)obj, protoWriter);
				break;
			case 411:
				rpc.PBCrusadeSweepMessageSerializer.Write ((rpc.PBCrusadeSweepMessage)obj, protoWriter);
				break;
			case 412:
				rpc.PBCrusadeSweepMessagePBRequestSerializer.Write ((rpc.PBCrusadeSweepMessage.PBRequest)obj, protoWriter);
				break;
			case 413:
				rpc.PBCrusadeSweepMessagePBResponseSerializer.Write ((rpc.PBCrusadeSweepMessage.PBResponse)obj, protoWriter);
				break;
			case 414:
				// StageReward sorts after PBResponse, so it takes 414 at the end of the
				// PBCrusadeSweepMessage group (411 outer, 412 request, 413 response). An extra
				// nested type can land before or after the request and response keys, depending
				// only on its name.
				rpc.PBCrusadeSweepMessageStageRewardSerializer.Write ((rpc.PBCrusadeSweepMessage.StageReward)obj, protoWriter);
				break;
			case 415:
				rpc.PBDeleteFriendMessageSerializer.Write ((rpc.PBDeleteFriendMessage)obj, protoWriter);
				break;
			case 416:
				rpc.PBDeleteFriendMessagePBRequestSerializer.Write ((rpc.PBDeleteFriendMessage.PBRequest)obj, protoWriter);
				break;
			case 417:
				rpc.PBDeleteFriendMessagePBResponseSerializer.Write ((rpc.PBDeleteFriendMessage.PBResponse)obj, protoWriter);
				break;
			case 418:
				rpc.PBEnhanceHeroAllEquipMessageSerializer.Write ((rpc.PBEnhanceHeroAllEquipMessage)obj, protoWriter);
				break;
			case 419:
				rpc.PBEnhanceHeroAllEquipMessagePBRequestSerializer.Write ((rpc.PBEnhanceHeroAllEquipMessage.PBRequest)obj, protoWriter);
				break;
			case 420:
				rpc.PBEnhanceHeroAllEquipMessagePBResponseSerializer.Write ((rpc.PBEnhanceHeroAllEquipMessage.PBResponse)obj, protoWriter);
				break;
			case 421:
				rpc.PBEnhanceHeroSkillMessageSerializer.Write ((rpc.PBEnhanceHeroSkillMessage)obj, protoWriter);
				break;
			case 422:
				rpc.PBEnhanceHeroSkillMessagePBRequestSerializer.Write ((rpc.PBEnhanceHeroSkillMessage.PBRequest)obj, protoWriter);
				break;
			case 423:
				rpc.PBEnhanceHeroSkillMessagePBResponseSerializer.Write ((rpc.PBEnhanceHeroSkillMessage.PBResponse)obj, protoWriter);
				break;
			case 424:
				rpc.PBEnlargeCityFightMessageSerializer.Write ((rpc.PBEnlargeCityFightMessage)obj, protoWriter);
				break;
			case 425:
				rpc.PBEnlargeCityFightMessagePBRequestSerializer.Write ((rpc.PBEnlargeCityFightMessage.PBRequest)obj, protoWriter);
				break;
			case 426:
				rpc.PBEnlargeCityFightMessagePBResponseSerializer.Write ((rpc.PBEnlargeCityFightMessage.PBResponse)obj, protoWriter);
				break;
			case 427:
				// The second enum branch has the same unboxing rule as 397. obj must be a boxed
				// int or a boxed int-based enum such as PBEnlargeCityFightMessage.PBResultType,
				// and null fails with NullReferenceException, not InvalidCastException.
				// PBResultType sorts last in its group, so it takes 427 after PBResponse at 426.
				rpc.PBEnlargeCityFightMessagePBResultTypeSerializer.Write ((rpc.PBEnlargeCityFightMessage.PBResultType)(int)obj, protoWriter);
				break;
			case 428:
				rpc.PBEnlargeCityMessageSerializer.Write ((rpc.PBEnlargeCityMessage)obj, protoWriter);
				break;
			case 429:
				rpc.PBEnlargeCityMessagePBRequestSerializer.Write ((rpc.PBEnlargeCityMessage.PBRequest)obj, protoWriter);
				break;
			case 430:
				rpc.PBEnlargeCityMessagePBResponseSerializer.Write ((rpc.PBEnlargeCityMessage.PBResponse)obj, protoWriter);
				break;
			case 431:
				rpc.PBEnlargeCityPrepareMessageSerializer.Write ((rpc.PBEnlargeCityPrepareMessage)obj, protoWriter);
				break;
			case 432:
				rpc.PBEnlargeCityPrepareMessagePBRequestSerializer.Write ((rpc.PBEnlargeCityPrepareMessage.PBRequest)obj, protoWriter);
				break;
			case 433:
				rpc.PBEnlargeCityPrepareMessagePBResponseSerializer.Write ((rpc.PBEnlargeCityPrepareMessage.PBResponse)obj, protoWriter);
				break;
			case 434:
				rpc.PBEnlargeFriendMessageSerializer.Write ((rpc.PBEnlargeFriendMessage)obj, protoWriter);
				break;
			case 435:
				rpc.PBEnlargeFriendMessagePBRequestSerializer.Write ((rpc.PBEnlargeFriendMessage.PBRequest)obj, protoWriter);
				break;
			case 436:
				rpc.PBEnlargeFriendMessagePBResponseSerializer.Write ((rpc.PBEnlargeFriendMessage.PBResponse)obj, protoWriter);
				break;
			case 437:
				rpc.PBEquipDecomposeMessageSerializer.Write ((rpc.PBEquipDecomposeMessage)obj, protoWriter);
				break;
			case 438:
				rpc.PBEquipDecomposeMessagePBRequestSerializer.Write ((rpc.PBEquipDecomposeMessage.PBRequest)obj, protoWriter);
				break;
			case 439:
				rpc.PBEquipDecomposeMessagePBResponseSerializer.Write ((rpc.PBEquipDecomposeMessage.PBResponse)obj, protoWriter);
				break;
			case 440:
				rpc.PBEquipEnhanceMessageSerializer.Write ((rpc.PBEquipEnhanceMessage)obj, protoWriter);
				break;
			case 441:
				rpc.PBEquipEnhanceMessagePBRequestSerializer.Write ((rpc.PBEquipEnhanceMessage.PBRequest)obj, protoWriter);
				break;
			case 442:
				rpc.PBEquipEnhanceMessagePBResponseSerializer.Write ((rpc.PBEquipEnhanceMessage.PBResponse)obj, protoWriter);
				break;
			case 443:
				rpc.PBEquipHeroMessageSerializer.Write ((rpc.PBEquipHeroMessage)obj, protoWriter);
				break;
			case 444:
				// The third enum branch, with the same unboxing rule as 397 and 427. HeroEquipPos
				// sorts before PBRequest, so it takes 444, directly after the outer
				// PBEquipHeroMessage at 443. That moves PBRequest to 445 and PBResponse to 446.
				rpc.PBEquipHeroMessageHeroEquipPosSerializer.Write ((rpc.PBEquipHeroMessage.HeroEquipPos)(int)obj, protoWriter);
				break;
			case 445:
				rpc.PBEquipHeroMessagePBRequestSerializer.Write ((rpc.PBEquipHeroMessage.PBRequest)obj, protoWriter);
				break;
			case 446:
				rpc.PBEquipHeroMessagePBResponseSerializer.Write ((rpc.PBEquipHeroMessage.PBResponse)obj, protoWriter);
				break;
			case 447:
				rpc.PBEquipRuneMessageSerializer.Write ((rpc.PBEquipRuneMessage)obj, protoWriter);
				break;
			case 448:
				rpc.PBEquipRuneMessagePBRequestSerializer.Write ((rpc.PBEquipRuneMessage.PBRequest)obj, protoWriter);
				break;
			case 449:
				rpc.PBEquipRuneMessagePBResponseSerializer.Write ((rpc.PBEquipRuneMessage.PBResponse)obj, protoWriter);
				break;
			case 450:
				// PBEquipUpgradeMessage follows the plain three-key pattern. The outer type is at
				// 450, PBRequest at 451 and PBResponse at 452, so the next group,
				// PBEvolveHeroMessage, starts at 453.
				rpc.PBEquipUpgradeMessageSerializer.Write ((rpc.PBEquipUpgradeMessage)obj, protoWriter);
				break;
			case 451:
				rpc.PBEquipUpgradeMessagePBRequestSerializer.Write ((rpc.PBEquipUpgradeMessage.PBRequest)obj, protoWriter);
				break;
			case 452:
				rpc.PBEquipUpgradeMessagePBResponseSerializer.Write ((rpc.PBEquipUpgradeMessage.PBResponse)obj, protoWriter);
				break;
			case 453:
				rpc.PBEvolveHeroMessageSerializer.Write ((rpc.PBEvolveHeroMessage)obj, protoWriter);
				break;
			case 454:
				rpc.PBEvolveHeroMessagePBRequestSerializer.Write ((rpc.PBEvolveHeroMessage.PBRequest)obj, protoWriter);
				break;
			case 455:
				rpc.PBEvolveHeroMessagePBResponseSerializer.Write ((rpc.PBEvolveHeroMessage.PBResponse)obj, protoWriter);
				break;
			case 456:
				rpc.PBFindPVPOpponentMessageSerializer.Write ((rpc.PBFindPVPOpponentMessage)obj, protoWriter);
				break;
			case 457:
				rpc.PBFindPVPOpponentMessagePBRequestSerializer.Write ((rpc.PBFindPVPOpponentMessage.PBRequest)obj, protoWriter);
				break;
			case 458:
				rpc.PBFindPVPOpponentMessagePBResponseSerializer.Write ((rpc.PBFindPVPOpponentMessage.PBResponse)obj, protoWriter);
				break;
			case 459:
				rpc.PBFindUserMessageSerializer.Write ((rpc.PBFindUserMessage)obj, protoWriter);
				break;
			case 460:
				rpc.PBFindUserMessagePBRequestSerializer.Write ((rpc.PBFindUserMessage.PBRequest)obj, protoWriter);
				break;
			case 461:
				rpc.PBFindUserMessagePBResponseSerializer.Write ((rpc.PBFindUserMessage.PBResponse)obj, protoWriter);
				break;
			case 462:
				rpc.PBFriendAddBlackMessageSerializer.Write ((rpc.PBFriendAddBlackMessage)obj, protoWriter);
				break;
			case 463:
				rpc.PBFriendAddBlackMessagePBRequestSerializer.Write ((rpc.PBFriendAddBlackMessage.PBRequest)obj, protoWriter);
				break;
			case 464:
				rpc.PBFriendAddBlackMessagePBResponseSerializer.Write ((rpc.PBFriendAddBlackMessage.PBResponse)obj, protoWriter);
				break;
			case 465:
				rpc.PBFriendOptGiftMessageSerializer.Write ((rpc.PBFriendOptGiftMessage)obj, protoWriter);
				break;
			case 466:
				rpc.PBFriendOptGiftMessagePBRequestSerializer.Write ((rpc.PBFriendOptGiftMessage.PBRequest)obj, protoWriter);
				break;
			case 467:
				rpc.PBFriendOptGiftMessagePBResponseSerializer.Write ((rpc.PBFriendOptGiftMessage.PBResponse)obj, protoWriter);
				break;
			case 468:
				rpc.PBFriendRemBlackMessageSerializer.Write ((rpc.PBFriendRemBlackMessage)obj, protoWriter);
				break;
			case 469:
				rpc.PBFriendRemBlackMessagePBRequestSerializer.Write ((rpc.PBFriendRemBlackMessage.PBRequest)obj, protoWriter);
				break;
			case 470:
				rpc.PBFriendRemBlackMessagePBResponseSerializer.Write ((rpc.PBFriendRemBlackMessage.PBResponse)obj, protoWriter);
				break;
			case 471:
				rpc.PBGemDecomposeMessageSerializer.Write ((rpc.PBGemDecomposeMessage)obj, protoWriter);
				break;
			case 472:
				rpc.PBGemDecomposeMessagePBRequestSerializer.Write ((rpc.PBGemDecomposeMessage.PBRequest)obj, protoWriter);
				break;
			case 473:
				rpc.PBGemDecomposeMessagePBResponseSerializer.Write ((rpc.PBGemDecomposeMessage.PBResponse)obj, protoWriter);
				break;
			case 474:
				// PBgemFragmentSynthesisMessage, with a lowercase g, sits at 474, between
				// PBGemDecomposeMessage (471) and PBGemInlayMessage (477). That placement only
				// fits a case-insensitive order, since an ordinal comparison would put every PBGem
				// name before it. A plain string sort therefore does not reproduce these keys.
				rpc.PBgemFragmentSynthesisMessageSerializer.Write ((rpc.PBgemFragmentSynthesisMessage)obj, protoWriter);
				break;
			case 475:
				rpc.PBgemFragmentSynthesisMessagePBRequestSerializer.Write ((rpc.PBgemFragmentSynthesisMessage.PBRequest)obj, protoWriter);
				break;
			case 476:
				rpc.PBgemFragmentSynthesisMessagePBResponseSerializer.Write ((rpc.PBgemFragmentSynthesisMessage.PBResponse)obj, protoWriter);
				break;
			case 477:
				rpc.PBGemInlayMessageSerializer.Write ((rpc.PBGemInlayMessage)obj, protoWriter);
				break;
			case 478:
				rpc.PBGemInlayMessagePBRequestSerializer.Write ((rpc.PBGemInlayMessage.PBRequest)obj, protoWriter);
				break;
			case 479:
				rpc.PBGemInlayMessagePBResponseSerializer.Write ((rpc.PBGemInlayMessage.PBResponse)obj, protoWriter);
				break;
			case 480:
				rpc.PBGemShopExchangeMessageSerializer.Write ((rpc.PBGemShopExchangeMessage)obj, protoWriter);
				break;
			case 481:
				rpc.PBGemShopExchangeMessagePBRequestSerializer.Write ((rpc.PBGemShopExchangeMessage.PBRequest)obj, protoWriter);
				break;
			case 482:
				rpc.PBGemShopExchangeMessagePBResponseSerializer.Write ((rpc.PBGemShopExchangeMessage.PBResponse)obj, protoWriter);
				break;
			case 483:
				rpc.PBGemShopRefreshMessageSerializer.Write ((rpc.PBGemShopRefreshMessage)obj, protoWriter);
				break;
			case 484:
				rpc.PBGemShopRefreshMessagePBRequestSerializer.Write ((rpc.PBGemShopRefreshMessage.PBRequest)obj, protoWriter);
				break;
			case 485:
				rpc.PBGemShopRefreshMessagePBResponseSerializer.Write ((rpc.PBGemShopRefreshMessage.PBResponse)obj, protoWriter);
				break;
			case 486:
				rpc.PBGemSynthesisMessageSerializer.Write ((rpc.PBGemSynthesisMessage)obj, protoWriter);
				break;
			case 487:
				rpc.PBGemSynthesisMessagePBRequestSerializer.Write ((rpc.PBGemSynthesisMessage.PBRequest)obj, protoWriter);
				break;
			case 488:
				rpc.PBGemSynthesisMessagePBResponseSerializer.Write ((rpc.PBGemSynthesisMessage.PBResponse)obj, protoWriter);
				break;
			case 489:
				rpc.PBGemUnInlayMessageSerializer.Write ((rpc.PBGemUnInlayMessage)obj, protoWriter);
				break;
			case 490:
				rpc.PBGemUnInlayMessagePBRequestSerializer.Write ((rpc.PBGemUnInlayMessage.PBRequest)obj, protoWriter);
				break;
			case 491:
				rpc.PBGemUnInlayMessagePBResponseSerializer.Write ((rpc.PBGemUnInlayMessage.PBResponse)obj, protoWriter);
				break;
			case 492:
				// A worked lookup. PBGetActivationCodeRewardMessage takes 492, its PBRequest 493
				// and its PBResponse 494. The next name in order, PBGetActivityRankMessage, then
				// begins at 495.
				rpc.PBGetActivationCodeRewardMessageSerializer.Write ((rpc.PBGetActivationCodeRewardMessage)obj, protoWriter);
				break;
			case 493:
				rpc.PBGetActivationCodeRewardMessagePBRequestSerializer.Write ((rpc.PBGetActivationCodeRewardMessage.PBRequest)obj, protoWriter);
				break;
			case 494:
				rpc.PBGetActivationCodeRewardMessagePBResponseSerializer.Write ((rpc.PBGetActivationCodeRewardMessage.PBResponse)obj, protoWriter);
				break;
			case 495:
				rpc.PBGetActivityRankMessageSerializer.Write ((rpc.PBGetActivityRankMessage)obj, protoWriter);
				break;
			case 496:
				rpc.PBGetActivityRankMessagePBRequestSerializer.Write ((rpc.PBGetActivityRankMessage.PBRequest)obj, protoWriter);
				break;
			case 497:
				rpc.PBGetActivityRankMessagePBResponseSerializer.Write ((rpc.PBGetActivityRankMessage.PBResponse)obj, protoWriter);
				break;
			case 498:
				rpc.PBGetActivityRewardMessageSerializer.Write ((rpc.PBGetActivityRewardMessage)obj, protoWriter);
				break;
			case 499:
				rpc.PBGetActivityRewardMessagePBRequestSerializer.Write ((rpc.PBGetActivityRewardMessage.PBRequest)obj, protoWriter);
				break;
			case 500:
				rpc.PBGetActivityRewardMessagePBResponseSerializer.Write ((rpc.PBGetActivityRewardMessage.PBResponse)obj, protoWriter);
				break;
			case 501:
				// PBGetArmyMessage is another plain group, 501 through 503. With no extra nested
				// types from 486 onward, the groups advance in steps of three: 486, 489, 492, 495,
				// 498, 501, 504, 507, 510.
				rpc.PBGetArmyMessageSerializer.Write ((rpc.PBGetArmyMessage)obj, protoWriter);
				break;
			case 502:
				rpc.PBGetArmyMessagePBRequestSerializer.Write ((rpc.PBGetArmyMessage.PBRequest)obj, protoWriter);
				break;
			case 503:
				rpc.PBGetArmyMessagePBResponseSerializer.Write ((rpc.PBGetArmyMessage.PBResponse)obj, protoWriter);
				break;
			case 504:
				rpc.PBGetBattleConfMessageSerializer.Write ((rpc.PBGetBattleConfMessage)obj, protoWriter);
				break;
			case 505:
				rpc.PBGetBattleConfMessagePBRequestSerializer.Write ((rpc.PBGetBattleConfMessage.PBRequest)obj, protoWriter);
				break;
			case 506:
				rpc.PBGetBattleConfMessagePBResponseSerializer.Write ((rpc.PBGetBattleConfMessage.PBResponse)obj, protoWriter);
				break;
			case 507:
				rpc.PBGetConfMessageSerializer.Write ((rpc.PBGetConfMessage)obj, protoWriter);
				break;
			case 508:
				rpc.PBGetConfMessagePBRequestSerializer.Write ((rpc.PBGetConfMessage.PBRequest)obj, protoWriter);
				break;
			case 509:
				rpc.PBGetConfMessagePBResponseSerializer.Write ((rpc.PBGetConfMessage.PBResponse)obj, protoWriter);
				break;
			case 510:
				rpc.PBGetDailyTaskRewardMessageSerializer.Write ((rpc.PBGetDailyTaskRewardMessage)obj, protoWriter);
				break;
			case 511:
				// 511 is the top of the range, and this PBRequest is the last type the switch
				// writes. The PBGetDailyTaskRewardMessage group covers only 510 (outer) and 511
				// (request) in this method. Any key above 511 reaches the end of the switch
				// without a match.
				rpc.PBGetDailyTaskRewardMessagePBRequestSerializer.Write ((rpc.PBGetDailyTaskRewardMessage.PBRequest)obj, protoWriter);
				break;
			}
		}
	}
}
