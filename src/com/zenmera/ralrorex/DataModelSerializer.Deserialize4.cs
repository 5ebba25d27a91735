/*
 * Turns a numeric key into a call to one generated serializer, so a caller holding only a key, an
 * object and a ProtoBuf reader can decode that object without knowing its type at compile time.
 * Deserialize4 switches on the key, casts obj to the type bound to that key, and hands it with the
 * same protoReader to the static Read of the serializer class named after that type. For two keys
 * the class's own methods _551 and _617 get obj uncast instead. Keys with no case give back null
 * without touching obj or the reader. This method keeps no state of its own: the reader is the
 * only thing shared, and it is left wherever the chosen Read stops.
 */
using ProtoBuf;
using ProtoBuf.Meta;

namespace com.zenmera.ralrorex
{
    public sealed partial class DataModelSerializer : ProtoBuf.Meta.TypeModel
    {    
    	/// <summary>
    	/// Decodes one object whose type is chosen by key, for keys 512 to 639 only (128 keys).
    	/// Each key maps to exactly one type. Apart from keys 551 and 617, obj is cast to that type
    	/// before its serializer's Read is called. A non-null obj of any other type makes that cast
    	/// throw InvalidCastException. A null obj passes the cast unchanged, so how a null target
    	/// is handled is left to the Read method. The result is whatever that Read returns, typed
    	/// as object.
    	/// </summary>
    	public object Deserialize4( int key, object obj, ProtoBuf.ProtoReader protoReader )
    	{
	        // Only key decides which serializer runs. The runtime type of obj is never checked
	        // before the cast, so a key that does not match obj shows up only as the cast's
	        // exception, before any byte is read from protoReader. Worked example: key 534 casts
	        // obj to rpc.PBGetPVPTopRankMessage.PBResponse and calls
	        // rpc.PBGetPVPTopRankMessagePBResponseSerializer.Read(obj, protoReader); the same
	        // object sent with key 533 throws, because 533 expects the PBRequest type.
	        switch (key)
	        {
	        	// Key 512 is bound to PBGetDailyTaskRewardMessage.PBResponse alone. Neither the
	        	// outer PBGetDailyTaskRewardMessage nor its PBRequest has a case in this switch,
	        	// so such an object sent with key 512 fails at the cast.
	        	case 512:
	            return rpc.PBGetDailyTaskRewardMessagePBResponseSerializer.Read((rpc.PBGetDailyTaskRewardMessage.PBResponse)obj, protoReader);
	        // From here most types come in runs of three consecutive keys: the outer message, then
	        // its nested PBRequest, then its nested PBResponse. Serializer class names join the
	        // outer name, the nested name and "Serializer". For example,
	        // PBGetFriendGiftMessage.PBRequest at 514 uses
	        // PBGetFriendGiftMessagePBRequestSerializer. Any new case written by hand has to
	        // follow the same naming to reach the right class.
	        case 513:
	            return rpc.PBGetFriendGiftMessageSerializer.Read((rpc.PBGetFriendGiftMessage)obj, protoReader);
	        case 514:
	            return rpc.PBGetFriendGiftMessagePBRequestSerializer.Read((rpc.PBGetFriendGiftMessage.PBRequest)obj, protoReader);
	        case 515:
	            return rpc.PBGetFriendGiftMessagePBResponseSerializer.Read((rpc.PBGetFriendGiftMessage.PBResponse)obj, protoReader);
	        case 516:
	            return rpc.PBGetFriendPannelMessageSerializer.Read((rpc.PBGetFriendPannelMessage)obj, protoReader);
	        case 517:
	            return rpc.PBGetFriendPannelMessagePBRequestSerializer.Read((rpc.PBGetFriendPannelMessage.PBRequest)obj, protoReader);
	        case 518:
	            return rpc.PBGetFriendPannelMessagePBResponseSerializer.Read((rpc.PBGetFriendPannelMessage.PBResponse)obj, protoReader);
	        // This run has four keys, 519 to 522. The nested type PBHeroBase takes 520, which
	        // moves PBRequest and PBResponse to 521 and 522 rather than the usual outer+1 and
	        // outer+2.
	        case 519:
	            return rpc.PBGetHeroBaseInfoMessageSerializer.Read((rpc.PBGetHeroBaseInfoMessage)obj, protoReader);
	        case 520:
	            return rpc.PBGetHeroBaseInfoMessagePBHeroBaseSerializer.Read((rpc.PBGetHeroBaseInfoMessage.PBHeroBase)obj, protoReader);
	        case 521:
	            return rpc.PBGetHeroBaseInfoMessagePBRequestSerializer.Read((rpc.PBGetHeroBaseInfoMessage.PBRequest)obj, protoReader);
	        case 522:
	            return rpc.PBGetHeroBaseInfoMessagePBResponseSerializer.Read((rpc.PBGetHeroBaseInfoMessage.PBResponse)obj, protoReader);
	        case 523:
	            return rpc.PBGetHeroDetialMessageSerializer.Read((rpc.PBGetHeroDetialMessage)obj, protoReader);
	        case 524:
	            return rpc.PBGetHeroDetialMessagePBRequestSerializer.Read((rpc.PBGetHeroDetialMessage.PBRequest)obj, protoReader);
	        case 525:
	            return rpc.PBGetHeroDetialMessagePBResponseSerializer.Read((rpc.PBGetHeroDetialMessage.PBResponse)obj, protoReader);
	        case 526:
	            return rpc.PBGetLanguageBaseConfMessageSerializer.Read((rpc.PBGetLanguageBaseConfMessage)obj, protoReader);
	        case 527:
	            return rpc.PBGetLanguageBaseConfMessagePBRequestSerializer.Read((rpc.PBGetLanguageBaseConfMessage.PBRequest)obj, protoReader);
	        case 528:
	            return rpc.PBGetLanguageBaseConfMessagePBResponseSerializer.Read((rpc.PBGetLanguageBaseConfMessage.PBResponse)obj, protoReader);
	        case 529:
	            return rpc.PBGetNewerTaskRewardMessageSerializer.Read((rpc.PBGetNewerTaskRewardMessage)obj, protoReader);
	        case 530:
	            return rpc.PBGetNewerTaskRewardMessagePBRequestSerializer.Read((rpc.PBGetNewerTaskRewardMessage.PBRequest)obj, protoReader);
	        case 531:
	            return rpc.PBGetNewerTaskRewardMessagePBResponseSerializer.Read((rpc.PBGetNewerTaskRewardMessage.PBResponse)obj, protoReader);
	        case 532:
	            return rpc.PBGetPVPTopRankMessageSerializer.Read((rpc.PBGetPVPTopRankMessage)obj, protoReader);
	        case 533:
	            return rpc.PBGetPVPTopRankMessagePBRequestSerializer.Read((rpc.PBGetPVPTopRankMessage.PBRequest)obj, protoReader);
	        case 534:
	            return rpc.PBGetPVPTopRankMessagePBResponseSerializer.Read((rpc.PBGetPVPTopRankMessage.PBResponse)obj, protoReader);
	        // PBGetRandomName has no "Message" suffix. The serializer names still use the type
	        // name exactly as written, so they are PBGetRandomNameSerializer and so on, with no
	        // suffix.
	        case 535:
	            return rpc.PBGetRandomNameSerializer.Read((rpc.PBGetRandomName)obj, protoReader);
	        case 536:
	            return rpc.PBGetRandomNamePBRequestSerializer.Read((rpc.PBGetRandomName.PBRequest)obj, protoReader);
	        case 537:
	            return rpc.PBGetRandomNamePBResponseSerializer.Read((rpc.PBGetRandomName.PBResponse)obj, protoReader);
	        case 538:
	            return rpc.PBGetRandomUserMessageSerializer.Read((rpc.PBGetRandomUserMessage)obj, protoReader);
	        case 539:
	            return rpc.PBGetRandomUserMessagePBRequestSerializer.Read((rpc.PBGetRandomUserMessage.PBRequest)obj, protoReader);
	        case 540:
	            return rpc.PBGetRandomUserMessagePBResponseSerializer.Read((rpc.PBGetRandomUserMessage.PBResponse)obj, protoReader);
	        case 541:
	            return rpc.PBGetServerListMessageSerializer.Read((rpc.PBGetServerListMessage)obj, protoReader);
	        case 542:
	            return rpc.PBGetServerListMessagePBRequestSerializer.Read((rpc.PBGetServerListMessage.PBRequest)obj, protoReader);
	        case 543:
	            return rpc.PBGetServerListMessagePBResponseSerializer.Read((rpc.PBGetServerListMessage.PBResponse)obj, protoReader);
	        // PBGetServerListMessage2 is a separate type from PBGetServerListMessage at 541 to
	        // 543, with its own nested types and serializers. A PBGetServerListMessage.PBResponse
	        // sent with key 546 therefore fails the cast even though both types share a nested
	        // name.
	        case 544:
	            return rpc.PBGetServerListMessage2Serializer.Read((rpc.PBGetServerListMessage2)obj, protoReader);
	        case 545:
	            return rpc.PBGetServerListMessage2PBRequestSerializer.Read((rpc.PBGetServerListMessage2.PBRequest)obj, protoReader);
	        case 546:
	            return rpc.PBGetServerListMessage2PBResponseSerializer.Read((rpc.PBGetServerListMessage2.PBResponse)obj, protoReader);
	        case 547:
	            return rpc.PBGetTaskRewardMessageSerializer.Read((rpc.PBGetTaskRewardMessage)obj, protoReader);
	        case 548:
	            return rpc.PBGetTaskRewardMessagePBRequestSerializer.Read((rpc.PBGetTaskRewardMessage.PBRequest)obj, protoReader);
	        case 549:
	            return rpc.PBGetTaskRewardMessagePBResponseSerializer.Read((rpc.PBGetTaskRewardMessage.PBResponse)obj, protoReader);
	        // This run covers 550 to 553. 550 is the outer PBGlyphOperationMessage, and 552 and
	        // 553 are its PBRequest and PBResponse. The key between them is handled differently.
	        case 550:
	            return rpc.PBGlyphOperationMessageSerializer.Read((rpc.PBGlyphOperationMessage)obj, protoReader);
	        // Key 551 passes obj to _551 as a plain object, with no cast in this method. Any type
	        // check on obj, and whatever a null obj leads to, depends on _551 and not on this
	        // switch.
	        case 551:
	            return _551(obj, protoReader);
	        // The request and response of the glyph run sit at outer+2 and outer+3 because 551
	        // sits between them and the outer type.
	        case 552:
	            return rpc.PBGlyphOperationMessagePBRequestSerializer.Read((rpc.PBGlyphOperationMessage.PBRequest)obj, protoReader);
	        case 553:
	            return rpc.PBGlyphOperationMessagePBResponseSerializer.Read((rpc.PBGlyphOperationMessage.PBResponse)obj, protoReader);
	        case 554:
	            return rpc.PBHarvestBuildingMessageSerializer.Read((rpc.PBHarvestBuildingMessage)obj, protoReader);
	        case 555:
	            return rpc.PBHarvestBuildingMessagePBRequestSerializer.Read((rpc.PBHarvestBuildingMessage.PBRequest)obj, protoReader);
	        case 556:
	            return rpc.PBHarvestBuildingMessagePBResponseSerializer.Read((rpc.PBHarvestBuildingMessage.PBResponse)obj, protoReader);
	        case 557:
	            return rpc.PBHarvestConstructBuildingMessageSerializer.Read((rpc.PBHarvestConstructBuildingMessage)obj, protoReader);
	        case 558:
	            return rpc.PBHarvestConstructBuildingMessagePBRequestSerializer.Read((rpc.PBHarvestConstructBuildingMessage.PBRequest)obj, protoReader);
	        case 559:
	            return rpc.PBHarvestConstructBuildingMessagePBResponseSerializer.Read((rpc.PBHarvestConstructBuildingMessage.PBResponse)obj, protoReader);
	        case 560:
	            return rpc.PBHarvestUpgradeBuildingMessageSerializer.Read((rpc.PBHarvestUpgradeBuildingMessage)obj, protoReader);
	        case 561:
	            return rpc.PBHarvestUpgradeBuildingMessagePBRequestSerializer.Read((rpc.PBHarvestUpgradeBuildingMessage.PBRequest)obj, protoReader);
	        case 562:
	            return rpc.PBHarvestUpgradeBuildingMessagePBResponseSerializer.Read((rpc.PBHarvestUpgradeBuildingMessage.PBResponse)obj, protoReader);
	        case 563:
	            return rpc.PBHelpBuildingSpeedMessageSerializer.Read((rpc.PBHelpBuildingSpeedMessage)obj, protoReader);
	        case 564:
	            return rpc.PBHelpBuildingSpeedMessagePBRequestSerializer.Read((rpc.PBHelpBuildingSpeedMessage.PBRequest)obj, protoReader);
	        case 565:
	            return rpc.PBHelpBuildingSpeedMessagePBResponseSerializer.Read((rpc.PBHelpBuildingSpeedMessage.PBResponse)obj, protoReader);
	        // PBHero at 566 is a top-level type, not nested in a message. It takes a single key
	        // between the PBHelpBuildingSpeedMessage run ending at 565 and the
	        // PBHeroBreakOutMessage run starting at 567.
	        case 566:
	            return rpc.PBHeroSerializer.Read((rpc.PBHero)obj, protoReader);
	        case 567:
	            return rpc.PBHeroBreakOutMessageSerializer.Read((rpc.PBHeroBreakOutMessage)obj, protoReader);
	        case 568:
	            return rpc.PBHeroBreakOutMessagePBRequestSerializer.Read((rpc.PBHeroBreakOutMessage.PBRequest)obj, protoReader);
	        case 569:
	            return rpc.PBHeroBreakOutMessagePBResponseSerializer.Read((rpc.PBHeroBreakOutMessage.PBResponse)obj, protoReader);
	        case 570:
	            return rpc.PBHeroCanFightMessageSerializer.Read((rpc.PBHeroCanFightMessage)obj, protoReader);
	        case 571:
	            return rpc.PBHeroCanFightMessagePBRequestSerializer.Read((rpc.PBHeroCanFightMessage.PBRequest)obj, protoReader);
	        case 572:
	            return rpc.PBHeroCanFightMessagePBResponseSerializer.Read((rpc.PBHeroCanFightMessage.PBResponse)obj, protoReader);
	        case 573:
	            return rpc.PBHeroResetMessageSerializer.Read((rpc.PBHeroResetMessage)obj, protoReader);
	        case 574:
	            return rpc.PBHeroResetMessagePBRequestSerializer.Read((rpc.PBHeroResetMessage.PBRequest)obj, protoReader);
	        case 575:
	            return rpc.PBHeroResetMessagePBResponseSerializer.Read((rpc.PBHeroResetMessage.PBResponse)obj, protoReader);
	        case 576:
	            return rpc.PBHeroSkillResetMessageSerializer.Read((rpc.PBHeroSkillResetMessage)obj, protoReader);
	        case 577:
	            return rpc.PBHeroSkillResetMessagePBRequestSerializer.Read((rpc.PBHeroSkillResetMessage.PBRequest)obj, protoReader);
	        case 578:
	            return rpc.PBHeroSkillResetMessagePBResponseSerializer.Read((rpc.PBHeroSkillResetMessage.PBResponse)obj, protoReader);
	        case 579:
	            return rpc.PBHeroSoldierUpgradeMessageSerializer.Read((rpc.PBHeroSoldierUpgradeMessage)obj, protoReader);
	        case 580:
	            return rpc.PBHeroSoldierUpgradeMessagePBRequestSerializer.Read((rpc.PBHeroSoldierUpgradeMessage.PBRequest)obj, protoReader);
	        case 581:
	            return rpc.PBHeroSoldierUpgradeMessagePBResponseSerializer.Read((rpc.PBHeroSoldierUpgradeMessage.PBResponse)obj, protoReader);
	        case 582:
	            return rpc.PBInstanceFightMessageSerializer.Read((rpc.PBInstanceFightMessage)obj, protoReader);
	        case 583:
	            return rpc.PBInstanceFightMessagePBRequestSerializer.Read((rpc.PBInstanceFightMessage.PBRequest)obj, protoReader);
	        case 584:
	            return rpc.PBInstanceFightMessagePBResponseSerializer.Read((rpc.PBInstanceFightMessage.PBResponse)obj, protoReader);
	        case 585:
	            return rpc.PBInstancePrepareMessageSerializer.Read((rpc.PBInstancePrepareMessage)obj, protoReader);
	        case 586:
	            return rpc.PBInstancePrepareMessagePBRequestSerializer.Read((rpc.PBInstancePrepareMessage.PBRequest)obj, protoReader);
	        case 587:
	            return rpc.PBInstancePrepareMessagePBResponseSerializer.Read((rpc.PBInstancePrepareMessage.PBResponse)obj, protoReader);
	        case 588:
	            return rpc.PBInstanceResetMessageSerializer.Read((rpc.PBInstanceResetMessage)obj, protoReader);
	        case 589:
	            return rpc.PBInstanceResetMessagePBRequestSerializer.Read((rpc.PBInstanceResetMessage.PBRequest)obj, protoReader);
	        case 590:
	            return rpc.PBInstanceResetMessagePBResponseSerializer.Read((rpc.PBInstanceResetMessage.PBResponse)obj, protoReader);
	        case 591:
	            return rpc.PBInstanceSweepMessageSerializer.Read((rpc.PBInstanceSweepMessage)obj, protoReader);
	        case 592:
	            return rpc.PBInstanceSweepMessagePBRequestSerializer.Read((rpc.PBInstanceSweepMessage.PBRequest)obj, protoReader);
	        case 593:
	            return rpc.PBInstanceSweepMessagePBResponseSerializer.Read((rpc.PBInstanceSweepMessage.PBResponse)obj, protoReader);
	        // PBSweepReward, nested in PBInstanceSweepMessage, comes after that message's
	        // PBResponse, so this run spans four keys, 591 to 594. Nested types other than
	        // PBRequest and PBResponse do not always sit in the same place within their run: here
	        // it is last, while PBHeroBase at 520 sits second.
	        case 594:
	            return rpc.PBInstanceSweepMessagePBSweepRewardSerializer.Read((rpc.PBInstanceSweepMessage.PBSweepReward)obj, protoReader);
	        // The usual three-key runs start again at 595 with PBInviteFriendMessage and continue
	        // through PBMailOperationMessage.
	        case 595:
	            return rpc.PBInviteFriendMessageSerializer.Read((rpc.PBInviteFriendMessage)obj, protoReader);
	        case 596:
	            return rpc.PBInviteFriendMessagePBRequestSerializer.Read((rpc.PBInviteFriendMessage.PBRequest)obj, protoReader);
	        case 597:
	            return rpc.PBInviteFriendMessagePBResponseSerializer.Read((rpc.PBInviteFriendMessage.PBResponse)obj, protoReader);
	        case 598:
	            return rpc.PBItemBuyMessageSerializer.Read((rpc.PBItemBuyMessage)obj, protoReader);
	        case 599:
	            return rpc.PBItemBuyMessagePBRequestSerializer.Read((rpc.PBItemBuyMessage.PBRequest)obj, protoReader);
	        case 600:
	            return rpc.PBItemBuyMessagePBResponseSerializer.Read((rpc.PBItemBuyMessage.PBResponse)obj, protoReader);
	        case 601:
	            return rpc.PBItemSellMessageSerializer.Read((rpc.PBItemSellMessage)obj, protoReader);
	        case 602:
	            return rpc.PBItemSellMessagePBRequestSerializer.Read((rpc.PBItemSellMessage.PBRequest)obj, protoReader);
	        case 603:
	            return rpc.PBItemSellMessagePBResponseSerializer.Read((rpc.PBItemSellMessage.PBResponse)obj, protoReader);
	        case 604:
	            return rpc.PBItemUseMessageSerializer.Read((rpc.PBItemUseMessage)obj, protoReader);
	        case 605:
	            return rpc.PBItemUseMessagePBRequestSerializer.Read((rpc.PBItemUseMessage.PBRequest)obj, protoReader);
	        case 606:
	            return rpc.PBItemUseMessagePBResponseSerializer.Read((rpc.PBItemUseMessage.PBResponse)obj, protoReader);
	        case 607:
	            return rpc.PBLayoutArmyMessageSerializer.Read((rpc.PBLayoutArmyMessage)obj, protoReader);
	        case 608:
	            return rpc.PBLayoutArmyMessagePBRequestSerializer.Read((rpc.PBLayoutArmyMessage.PBRequest)obj, protoReader);
	        case 609:
	            return rpc.PBLayoutArmyMessagePBResponseSerializer.Read((rpc.PBLayoutArmyMessage.PBResponse)obj, protoReader);
	        // PBLoginMessage takes 610 to 612, and the next run, PBLogTracker1Message, takes 613
	        // to 615. The two prefixes are close, so check the full type name when matching a key
	        // to one of these runs.
	        case 610:
	            return rpc.PBLoginMessageSerializer.Read((rpc.PBLoginMessage)obj, protoReader);
	        case 611:
	            return rpc.PBLoginMessagePBRequestSerializer.Read((rpc.PBLoginMessage.PBRequest)obj, protoReader);
	        case 612:
	            return rpc.PBLoginMessagePBResponseSerializer.Read((rpc.PBLoginMessage.PBResponse)obj, protoReader);
	        case 613:
	            return rpc.PBLogTracker1MessageSerializer.Read((rpc.PBLogTracker1Message)obj, protoReader);
	        case 614:
	            return rpc.PBLogTracker1MessagePBRequestSerializer.Read((rpc.PBLogTracker1Message.PBRequest)obj, protoReader);
	        case 615:
	            return rpc.PBLogTracker1MessagePBResponseSerializer.Read((rpc.PBLogTracker1Message.PBResponse)obj, protoReader);
	        // This run covers 616 to 619 and has the same shape as 550 to 553. The outer
	        // PBMailOperationMessage is cast as usual, and the next key goes to a class method.
	        case 616:
	            return rpc.PBMailOperationMessageSerializer.Read((rpc.PBMailOperationMessage)obj, protoReader);
	        // Key 617 sends obj uncast to _617. As with 551, the cast exception described for the
	        // other keys does not come from this method here, and null or wrong-typed input is
	        // handled, or not, inside _617.
	        case 617:
	            return _617(obj, protoReader);
	        // PBRequest and PBResponse of PBMailOperationMessage are at 618 and 619, two and three
	        // past the outer key, because 617 sits between them.
	        case 618:
	            return rpc.PBMailOperationMessagePBRequestSerializer.Read((rpc.PBMailOperationMessage.PBRequest)obj, protoReader);
	        case 619:
	            return rpc.PBMailOperationMessagePBResponseSerializer.Read((rpc.PBMailOperationMessage.PBResponse)obj, protoReader);
	        case 620:
	            return rpc.PBMonthCardRewardMessageSerializer.Read((rpc.PBMonthCardRewardMessage)obj, protoReader);
	        case 621:
	            return rpc.PBMonthCardRewardMessagePBRequestSerializer.Read((rpc.PBMonthCardRewardMessage.PBRequest)obj, protoReader);
	        case 622:
	            return rpc.PBMonthCardRewardMessagePBResponseSerializer.Read((rpc.PBMonthCardRewardMessage.PBResponse)obj, protoReader);
	        case 623:
	            return rpc.PBMoveBuildingMessageSerializer.Read((rpc.PBMoveBuildingMessage)obj, protoReader);
	        // PBMoveBuildingMessage has a nested PBMoveMessage at 624, between the outer type at
	        // 623 and PBRequest at 625. The run therefore spans 623 to 626, and its serializer
	        // name follows the join rule: PBMoveBuildingMessagePBMoveMessageSerializer.
	        case 624:
	            return rpc.PBMoveBuildingMessagePBMoveMessageSerializer.Read((rpc.PBMoveBuildingMessage.PBMoveMessage)obj, protoReader);
	        case 625:
	            return rpc.PBMoveBuildingMessagePBRequestSerializer.Read((rpc.PBMoveBuildingMessage.PBRequest)obj, protoReader);
	        case 626:
	            return rpc.PBMoveBuildingMessagePBResponseSerializer.Read((rpc.PBMoveBuildingMessage.PBResponse)obj, protoReader);
	        // The PBMystery types take four runs of three keys, 627 to 638: AutoRefresh, Exchange,
	        // Refresh and Summon, each outer, PBRequest, PBResponse.
	        case 627:
	            return rpc.PBMysteryAutoRefreshMessageSerializer.Read((rpc.PBMysteryAutoRefreshMessage)obj, protoReader);
	        case 628:
	            return rpc.PBMysteryAutoRefreshMessagePBRequestSerializer.Read((rpc.PBMysteryAutoRefreshMessage.PBRequest)obj, protoReader);
	        case 629:
	            return rpc.PBMysteryAutoRefreshMessagePBResponseSerializer.Read((rpc.PBMysteryAutoRefreshMessage.PBResponse)obj, protoReader);
	        case 630:
	            return rpc.PBMysteryExchangeMessageSerializer.Read((rpc.PBMysteryExchangeMessage)obj, protoReader);
	        case 631:
	            return rpc.PBMysteryExchangeMessagePBRequestSerializer.Read((rpc.PBMysteryExchangeMessage.PBRequest)obj, protoReader);
	        case 632:
	            return rpc.PBMysteryExchangeMessagePBResponseSerializer.Read((rpc.PBMysteryExchangeMessage.PBResponse)obj, protoReader);
	        case 633:
	            return rpc.PBMysteryRefreshMessageSerializer.Read((rpc.PBMysteryRefreshMessage)obj, protoReader);
	        case 634:
	            return rpc.PBMysteryRefreshMessagePBRequestSerializer.Read((rpc.PBMysteryRefreshMessage.PBRequest)obj, protoReader);
	        case 635:
	            return rpc.PBMysteryRefreshMessagePBResponseSerializer.Read((rpc.PBMysteryRefreshMessage.PBResponse)obj, protoReader);
	        case 636:
	            return rpc.PBMysterySummonMessageSerializer.Read((rpc.PBMysterySummonMessage)obj, protoReader);
	        case 637:
	            return rpc.PBMysterySummonMessagePBRequestSerializer.Read((rpc.PBMysterySummonMessage.PBRequest)obj, protoReader);
	        case 638:
	            return rpc.PBMysterySummonMessagePBResponseSerializer.Read((rpc.PBMysterySummonMessage.PBResponse)obj, protoReader);
	        // 639 is the highest key handled and maps only to the outer PBOnSaleBuyMessage. No
	        // PBOnSaleBuyMessage.PBRequest or PBResponse case appears in this switch, so those
	        // objects cannot be decoded through Deserialize4 with any key.
	        case 639:
	            return rpc.PBOnSaleBuyMessageSerializer.Read((rpc.PBOnSaleBuyMessage)obj, protoReader);
	        // A key outside the cases, such as 511, 640 or any negative number, returns null here
	        // instead of throwing. The switch does not check obj or use protoReader first, so
	        // nothing is read and no cast takes place. A caller that gets null back cannot tell
	        // from the result alone whether the key was unhandled or whether a Read returned null.
	        default:
	            return null;
	        }
    	}
	}
}
