/*
 * Picks a per-type protobuf-net writer by an integer key and hands it the object together with the
 * caller's ProtoWriter. The switch writes nothing itself: each case casts obj to one concrete type
 * and passes it on to a static Write on a class whose name joins the type's outer and nested names
 * with a Serializer suffix. For most messages the keys come in runs of three: the outer message
 * type, then its PBRequest, then its PBResponse. Because the method is part of a sealed partial
 * class deriving from TypeModel, any other switch on keys lives in other partial members of the
 * same class.
 */
using ProtoBuf.Meta;
using ProtoBuf;
using config;
using rpc;
namespace com.zenmera.ralrorex {
    public sealed partial class DataModelSerializer :TypeModel
    {
        /// <summary>
        /// Writes obj with the writer chosen by key, which only has an effect from 512 through 639
        /// inclusive, 128 numbers in all. Any other number falls through the switch. Nothing is
        /// written and no error is raised, so the caller cannot tell from this method alone whether
        /// anything reached protoWriter. obj is never checked against key before the cast; the
        /// pairing of number and type is the caller's duty.
        /// </summary>
        public void Serialize4(int key, object obj, ProtoBuf.ProtoWriter protoWriter)
        {
            // Each key selects exactly one type and one writer. Changing a case number, or
            // shifting the numbers after an inserted type, changes which writer a caller's key
            // reaches, so numbers already in use must stay bound to the same type.
            switch (key) {
                // 512 is the only key here for the PBGetDailyTaskRewardMessage family, and it
                // covers just its PBResponse. No case in this switch handles the outer type or its
                // PBRequest.
                case 512 :
                    // The cast is evaluated before Write is called. If obj has the wrong type,
                    // InvalidCastException is thrown and protoWriter receives nothing from this
                    // case. A null obj passes the reference cast unchanged, so what happens on
                    // null depends on the writer that receives it.
                    PBGetDailyTaskRewardMessagePBResponseSerializer.Write((PBGetDailyTaskRewardMessage.PBResponse)(obj), protoWriter);
                    break;
                // The run starting here shows the usual pattern: 513 is the outer
                // PBGetFriendGiftMessage, 514 its PBRequest and 515 its PBResponse, which is outer
                // key n, request n+1, response n+2.
                case 513 :
                    // Passing a PBGetFriendGiftMessage.PBRequest with key 513 fails at this cast
                    // unless that object is a PBGetFriendGiftMessage or derives from one, because
                    // 514, not 513, is the request's key.
                    PBGetFriendGiftMessageSerializer.Write((PBGetFriendGiftMessage)(obj), protoWriter);
                    break;
                case 514 :
                    PBGetFriendGiftMessagePBRequestSerializer.Write((PBGetFriendGiftMessage.PBRequest)(obj), protoWriter);
                    break;
                case 515 :
                    PBGetFriendGiftMessagePBResponseSerializer.Write((PBGetFriendGiftMessage.PBResponse)(obj), protoWriter);
                    break;
                // The type and writer names are used exactly as spelled; renaming one means
                // renaming the matching writer class too.
                case 516 :
                    PBGetFriendPannelMessageSerializer.Write((PBGetFriendPannelMessage)(obj), protoWriter);
                    break;
                case 517 :
                    PBGetFriendPannelMessagePBRequestSerializer.Write((PBGetFriendPannelMessage.PBRequest)(obj), protoWriter);
                    break;
                case 518 :
                    PBGetFriendPannelMessagePBResponseSerializer.Write((PBGetFriendPannelMessage.PBResponse)(obj), protoWriter);
                    break;
                case 519 :
                    PBGetHeroBaseInfoMessageSerializer.Write((PBGetHeroBaseInfoMessage)(obj), protoWriter);
                    break;
                // The PBGetHeroBaseInfoMessage family takes four keys, 519 to 522, because its
                // nested PBHeroBase sits between the outer type and PBRequest. This moves its
                // request to n+2 and its response to n+3.
                case 520 :
                    PBGetHeroBaseInfoMessagePBHeroBaseSerializer.Write((PBGetHeroBaseInfoMessage.PBHeroBase)(obj), protoWriter);
                    break;
                case 521 :
                    PBGetHeroBaseInfoMessagePBRequestSerializer.Write((PBGetHeroBaseInfoMessage.PBRequest)(obj), protoWriter);
                    break;
                case 522 :
                    PBGetHeroBaseInfoMessagePBResponseSerializer.Write((PBGetHeroBaseInfoMessage.PBResponse)(obj), protoWriter);
                    break;
                // 523 to 525 follow the three-key pattern again for PBGetHeroDetialMessage.
                case 523 :
                    PBGetHeroDetialMessageSerializer.Write((PBGetHeroDetialMessage)(obj), protoWriter);
                    break;
                case 524 :
                    PBGetHeroDetialMessagePBRequestSerializer.Write((PBGetHeroDetialMessage.PBRequest)(obj), protoWriter);
                    break;
                case 525 :
                    PBGetHeroDetialMessagePBResponseSerializer.Write((PBGetHeroDetialMessage.PBResponse)(obj), protoWriter);
                    break;
                // 526 to 528 cover PBGetLanguageBaseConfMessage as outer, request and response.
                case 526 :
                    PBGetLanguageBaseConfMessageSerializer.Write((PBGetLanguageBaseConfMessage)(obj), protoWriter);
                    break;
                case 527 :
                    PBGetLanguageBaseConfMessagePBRequestSerializer.Write((PBGetLanguageBaseConfMessage.PBRequest)(obj), protoWriter);
                    break;
                case 528 :
                    PBGetLanguageBaseConfMessagePBResponseSerializer.Write((PBGetLanguageBaseConfMessage.PBResponse)(obj), protoWriter);
                    break;
                // 529 to 531 cover PBGetNewerTaskRewardMessage in the same order.
                case 529 :
                    PBGetNewerTaskRewardMessageSerializer.Write((PBGetNewerTaskRewardMessage)(obj), protoWriter);
                    break;
                case 530 :
                    PBGetNewerTaskRewardMessagePBRequestSerializer.Write((PBGetNewerTaskRewardMessage.PBRequest)(obj), protoWriter);
                    break;
                case 531 :
                    PBGetNewerTaskRewardMessagePBResponseSerializer.Write((PBGetNewerTaskRewardMessage.PBResponse)(obj), protoWriter);
                    break;
                // 532 to 534 cover PBGetPVPTopRankMessage in the same order.
                case 532 :
                    PBGetPVPTopRankMessageSerializer.Write((PBGetPVPTopRankMessage)(obj), protoWriter);
                    break;
                case 533 :
                    PBGetPVPTopRankMessagePBRequestSerializer.Write((PBGetPVPTopRankMessage.PBRequest)(obj), protoWriter);
                    break;
                case 534 :
                    PBGetPVPTopRankMessagePBResponseSerializer.Write((PBGetPVPTopRankMessage.PBResponse)(obj), protoWriter);
                    break;
                // PBGetRandomName, at 535 to 537, follows the same three-key layout even though
                // its name has no Message suffix.
                case 535 :
                    PBGetRandomNameSerializer.Write((PBGetRandomName)(obj), protoWriter);
                    break;
                case 536 :
                    PBGetRandomNamePBRequestSerializer.Write((PBGetRandomName.PBRequest)(obj), protoWriter);
                    break;
                case 537 :
                    PBGetRandomNamePBResponseSerializer.Write((PBGetRandomName.PBResponse)(obj), protoWriter);
                    break;
                // 538 to 540 cover PBGetRandomUserMessage in the same order.
                case 538 :
                    PBGetRandomUserMessageSerializer.Write((PBGetRandomUserMessage)(obj), protoWriter);
                    break;
                case 539 :
                    PBGetRandomUserMessagePBRequestSerializer.Write((PBGetRandomUserMessage.PBRequest)(obj), protoWriter);
                    break;
                case 540 :
                    PBGetRandomUserMessagePBResponseSerializer.Write((PBGetRandomUserMessage.PBResponse)(obj), protoWriter);
                    break;
                // PBGetServerListMessage, at 541 to 543, and PBGetServerListMessage2, at 544 to
                // 546, are separate types with separate writers. Key 541 never reaches the writers
                // for the 2 variant.
                case 541 :
                    PBGetServerListMessageSerializer.Write((PBGetServerListMessage)(obj), protoWriter);
                    break;
                case 542 :
                    PBGetServerListMessagePBRequestSerializer.Write((PBGetServerListMessage.PBRequest)(obj), protoWriter);
                    break;
                case 543 :
                    PBGetServerListMessagePBResponseSerializer.Write((PBGetServerListMessage.PBResponse)(obj), protoWriter);
                    break;
                case 544 :
                    PBGetServerListMessage2Serializer.Write((PBGetServerListMessage2)(obj), protoWriter);
                    break;
                case 545 :
                    PBGetServerListMessage2PBRequestSerializer.Write((PBGetServerListMessage2.PBRequest)(obj), protoWriter);
                    break;
                case 546 :
                    PBGetServerListMessage2PBResponseSerializer.Write((PBGetServerListMessage2.PBResponse)(obj), protoWriter);
                    break;
                // 547 to 549 cover PBGetTaskRewardMessage as outer, request and response.
                case 547 :
                    PBGetTaskRewardMessageSerializer.Write((PBGetTaskRewardMessage)(obj), protoWriter);
                    break;
                case 548 :
                    PBGetTaskRewardMessagePBRequestSerializer.Write((PBGetTaskRewardMessage.PBRequest)(obj), protoWriter);
                    break;
                case 549 :
                    PBGetTaskRewardMessagePBResponseSerializer.Write((PBGetTaskRewardMessage.PBResponse)(obj), protoWriter);
                    break;
                // PBGlyphOperationMessage takes four keys, 550 to 553, because its nested
                // Operation comes before PBRequest.
                case 550 :
                    PBGlyphOperationMessageSerializer.Write((PBGlyphOperationMessage)(obj), protoWriter);
                    break;
                case 551 :
                    // Operation is written as an enum, so obj is first unboxed as int and then
                    // converted. A boxed int passes, a boxed value of another type such as a long
                    // throws InvalidCastException, and a null obj throws NullReferenceException at
                    // the unbox. The int-to-enum conversion performs no range check, so an int
                    // with no named Operation member still reaches the writer.
                    PBGlyphOperationMessageOperationSerializer.Write((PBGlyphOperationMessage.Operation)((int)(obj)), protoWriter);
                    break;
                case 552 :
                    PBGlyphOperationMessagePBRequestSerializer.Write((PBGlyphOperationMessage.PBRequest)(obj), protoWriter);
                    break;
                case 553 :
                    PBGlyphOperationMessagePBResponseSerializer.Write((PBGlyphOperationMessage.PBResponse)(obj), protoWriter);
                    break;
                // 554 to 556 cover PBHarvestBuildingMessage as outer, request and response.
                case 554 :
                    PBHarvestBuildingMessageSerializer.Write((PBHarvestBuildingMessage)(obj), protoWriter);
                    break;
                case 555 :
                    PBHarvestBuildingMessagePBRequestSerializer.Write((PBHarvestBuildingMessage.PBRequest)(obj), protoWriter);
                    break;
                case 556 :
                    PBHarvestBuildingMessagePBResponseSerializer.Write((PBHarvestBuildingMessage.PBResponse)(obj), protoWriter);
                    break;
                // 557 to 559 cover PBHarvestConstructBuildingMessage in the same order.
                case 557 :
                    PBHarvestConstructBuildingMessageSerializer.Write((PBHarvestConstructBuildingMessage)(obj), protoWriter);
                    break;
                case 558 :
                    PBHarvestConstructBuildingMessagePBRequestSerializer.Write((PBHarvestConstructBuildingMessage.PBRequest)(obj), protoWriter);
                    break;
                case 559 :
                    PBHarvestConstructBuildingMessagePBResponseSerializer.Write((PBHarvestConstructBuildingMessage.PBResponse)(obj), protoWriter);
                    break;
                // 560 to 562 cover PBHarvestUpgradeBuildingMessage in the same order.
                case 560 :
                    PBHarvestUpgradeBuildingMessageSerializer.Write((PBHarvestUpgradeBuildingMessage)(obj), protoWriter);
                    break;
                case 561 :
                    PBHarvestUpgradeBuildingMessagePBRequestSerializer.Write((PBHarvestUpgradeBuildingMessage.PBRequest)(obj), protoWriter);
                    break;
                case 562 :
                    PBHarvestUpgradeBuildingMessagePBResponseSerializer.Write((PBHarvestUpgradeBuildingMessage.PBResponse)(obj), protoWriter);
                    break;
                // 563 to 565 cover PBHelpBuildingSpeedMessage in the same order.
                case 563 :
                    PBHelpBuildingSpeedMessageSerializer.Write((PBHelpBuildingSpeedMessage)(obj), protoWriter);
                    break;
                case 564 :
                    PBHelpBuildingSpeedMessagePBRequestSerializer.Write((PBHelpBuildingSpeedMessage.PBRequest)(obj), protoWriter);
                    break;
                case 565 :
                    PBHelpBuildingSpeedMessagePBResponseSerializer.Write((PBHelpBuildingSpeedMessage.PBResponse)(obj), protoWriter);
                    break;
                // 566 stands alone. PBHero has no nested request or response cases here, so the
                // next family starts at 567 instead of 569.
                case 566 :
                    PBHeroSerializer.Write((PBHero)(obj), protoWriter);
                    break;
                // 567 to 569 cover PBHeroBreakOutMessage as outer, request and response.
                case 567 :
                    PBHeroBreakOutMessageSerializer.Write((PBHeroBreakOutMessage)(obj), protoWriter);
                    break;
                case 568 :
                    PBHeroBreakOutMessagePBRequestSerializer.Write((PBHeroBreakOutMessage.PBRequest)(obj), protoWriter);
                    break;
                case 569 :
                    PBHeroBreakOutMessagePBResponseSerializer.Write((PBHeroBreakOutMessage.PBResponse)(obj), protoWriter);
                    break;
                // 570 to 572 cover PBHeroCanFightMessage in the same order.
                case 570 :
                    PBHeroCanFightMessageSerializer.Write((PBHeroCanFightMessage)(obj), protoWriter);
                    break;
                case 571 :
                    PBHeroCanFightMessagePBRequestSerializer.Write((PBHeroCanFightMessage.PBRequest)(obj), protoWriter);
                    break;
                case 572 :
                    PBHeroCanFightMessagePBResponseSerializer.Write((PBHeroCanFightMessage.PBResponse)(obj), protoWriter);
                    break;
                // 573 to 575 cover PBHeroResetMessage in the same order.
                case 573 :
                    PBHeroResetMessageSerializer.Write((PBHeroResetMessage)(obj), protoWriter);
                    break;
                case 574 :
                    PBHeroResetMessagePBRequestSerializer.Write((PBHeroResetMessage.PBRequest)(obj), protoWriter);
                    break;
                case 575 :
                    PBHeroResetMessagePBResponseSerializer.Write((PBHeroResetMessage.PBResponse)(obj), protoWriter);
                    break;
                // 576 to 578 cover PBHeroSkillResetMessage, which is a distinct type from
                // PBHeroResetMessage at 573.
                case 576 :
                    PBHeroSkillResetMessageSerializer.Write((PBHeroSkillResetMessage)(obj), protoWriter);
                    break;
                case 577 :
                    PBHeroSkillResetMessagePBRequestSerializer.Write((PBHeroSkillResetMessage.PBRequest)(obj), protoWriter);
                    break;
                case 578 :
                    PBHeroSkillResetMessagePBResponseSerializer.Write((PBHeroSkillResetMessage.PBResponse)(obj), protoWriter);
                    break;
                // 579 to 581 cover PBHeroSoldierUpgradeMessage in the same order.
                case 579 :
                    PBHeroSoldierUpgradeMessageSerializer.Write((PBHeroSoldierUpgradeMessage)(obj), protoWriter);
                    break;
                case 580 :
                    PBHeroSoldierUpgradeMessagePBRequestSerializer.Write((PBHeroSoldierUpgradeMessage.PBRequest)(obj), protoWriter);
                    break;
                case 581 :
                    PBHeroSoldierUpgradeMessagePBResponseSerializer.Write((PBHeroSoldierUpgradeMessage.PBResponse)(obj), protoWriter);
                    break;
                // 582 to 584 cover PBInstanceFightMessage in the same order.
                case 582 :
                    PBInstanceFightMessageSerializer.Write((PBInstanceFightMessage)(obj), protoWriter);
                    break;
                case 583 :
                    PBInstanceFightMessagePBRequestSerializer.Write((PBInstanceFightMessage.PBRequest)(obj), protoWriter);
                    break;
                case 584 :
                    PBInstanceFightMessagePBResponseSerializer.Write((PBInstanceFightMessage.PBResponse)(obj), protoWriter);
                    break;
                // 585 to 587 cover PBInstancePrepareMessage in the same order.
                case 585 :
                    PBInstancePrepareMessageSerializer.Write((PBInstancePrepareMessage)(obj), protoWriter);
                    break;
                case 586 :
                    PBInstancePrepareMessagePBRequestSerializer.Write((PBInstancePrepareMessage.PBRequest)(obj), protoWriter);
                    break;
                case 587 :
                    PBInstancePrepareMessagePBResponseSerializer.Write((PBInstancePrepareMessage.PBResponse)(obj), protoWriter);
                    break;
                // 588 to 590 cover PBInstanceResetMessage in the same order.
                case 588 :
                    PBInstanceResetMessageSerializer.Write((PBInstanceResetMessage)(obj), protoWriter);
                    break;
                case 589 :
                    PBInstanceResetMessagePBRequestSerializer.Write((PBInstanceResetMessage.PBRequest)(obj), protoWriter);
                    break;
                case 590 :
                    PBInstanceResetMessagePBResponseSerializer.Write((PBInstanceResetMessage.PBResponse)(obj), protoWriter);
                    break;
                // PBInstanceSweepMessage takes four keys, 591 to 594. Here the extra nested type,
                // PBSweepReward, comes after PBResponse rather than before PBRequest.
                case 591 :
                    PBInstanceSweepMessageSerializer.Write((PBInstanceSweepMessage)(obj), protoWriter);
                    break;
                case 592 :
                    PBInstanceSweepMessagePBRequestSerializer.Write((PBInstanceSweepMessage.PBRequest)(obj), protoWriter);
                    break;
                case 593 :
                    PBInstanceSweepMessagePBResponseSerializer.Write((PBInstanceSweepMessage.PBResponse)(obj), protoWriter);
                    break;
                case 594 :
                    // Key 594 selects PBSweepReward, a type nested in PBInstanceSweepMessage, so a
                    // PBInstanceSweepMessage.PBResponse passed with 594 fails at this cast.
                    PBInstanceSweepMessagePBSweepRewardSerializer.Write((PBInstanceSweepMessage.PBSweepReward)(obj), protoWriter);
                    break;
                // 595 to 597 cover PBInviteFriendMessage as outer, request and response.
                case 595 :
                    PBInviteFriendMessageSerializer.Write((PBInviteFriendMessage)(obj), protoWriter);
                    break;
                case 596 :
                    PBInviteFriendMessagePBRequestSerializer.Write((PBInviteFriendMessage.PBRequest)(obj), protoWriter);
                    break;
                case 597 :
                    PBInviteFriendMessagePBResponseSerializer.Write((PBInviteFriendMessage.PBResponse)(obj), protoWriter);
                    break;
                // PBItemBuyMessage at 598, PBItemSellMessage at 601 and PBItemUseMessage at 604
                // each take three consecutive keys.
                case 598 :
                    PBItemBuyMessageSerializer.Write((PBItemBuyMessage)(obj), protoWriter);
                    break;
                case 599 :
                    PBItemBuyMessagePBRequestSerializer.Write((PBItemBuyMessage.PBRequest)(obj), protoWriter);
                    break;
                case 600 :
                    PBItemBuyMessagePBResponseSerializer.Write((PBItemBuyMessage.PBResponse)(obj), protoWriter);
                    break;
                case 601 :
                    PBItemSellMessageSerializer.Write((PBItemSellMessage)(obj), protoWriter);
                    break;
                case 602 :
                    PBItemSellMessagePBRequestSerializer.Write((PBItemSellMessage.PBRequest)(obj), protoWriter);
                    break;
                case 603 :
                    PBItemSellMessagePBResponseSerializer.Write((PBItemSellMessage.PBResponse)(obj), protoWriter);
                    break;
                case 604 :
                    PBItemUseMessageSerializer.Write((PBItemUseMessage)(obj), protoWriter);
                    break;
                case 605 :
                    PBItemUseMessagePBRequestSerializer.Write((PBItemUseMessage.PBRequest)(obj), protoWriter);
                    break;
                case 606 :
                    PBItemUseMessagePBResponseSerializer.Write((PBItemUseMessage.PBResponse)(obj), protoWriter);
                    break;
                case 607 :
                    // 607 to 609 cover PBLayoutArmyMessage as outer, request and response.
                    PBLayoutArmyMessageSerializer.Write((PBLayoutArmyMessage)(obj), protoWriter);
                    break;
                case 608 :
                    PBLayoutArmyMessagePBRequestSerializer.Write((PBLayoutArmyMessage.PBRequest)(obj), protoWriter);
                    break;
                case 609 :
                    PBLayoutArmyMessagePBResponseSerializer.Write((PBLayoutArmyMessage.PBResponse)(obj), protoWriter);
                    break;
                // 610 to 612 cover PBLoginMessage in the same order.
                case 610 :
                    PBLoginMessageSerializer.Write((PBLoginMessage)(obj), protoWriter);
                    break;
                case 611 :
                    PBLoginMessagePBRequestSerializer.Write((PBLoginMessage.PBRequest)(obj), protoWriter);
                    break;
                case 612 :
                    PBLoginMessagePBResponseSerializer.Write((PBLoginMessage.PBResponse)(obj), protoWriter);
                    break;
                // 613 to 615 cover PBLogTracker1Message in the same order.
                case 613 :
                    PBLogTracker1MessageSerializer.Write((PBLogTracker1Message)(obj), protoWriter);
                    break;
                case 614 :
                    PBLogTracker1MessagePBRequestSerializer.Write((PBLogTracker1Message.PBRequest)(obj), protoWriter);
                    break;
                case 615 :
                    PBLogTracker1MessagePBResponseSerializer.Write((PBLogTracker1Message.PBResponse)(obj), protoWriter);
                    break;
                // PBMailOperationMessage takes four keys, 616 to 619, with its nested Operation at
                // 617 before PBRequest, as with the glyph family at 550.
                case 616 :
                    PBMailOperationMessageSerializer.Write((PBMailOperationMessage)(obj), protoWriter);
                    break;
                case 617 :
                    // This case follows the same unbox-then-convert rule as key 551. obj must box
                    // an int, null throws NullReferenceException, and an int outside the named
                    // Operation members is still passed on unchanged.
                    PBMailOperationMessageOperationSerializer.Write((PBMailOperationMessage.Operation)((int)(obj)), protoWriter);
                    break;
                case 618 :
                    PBMailOperationMessagePBRequestSerializer.Write((PBMailOperationMessage.PBRequest)(obj), protoWriter);
                    break;
                case 619 :
                    PBMailOperationMessagePBResponseSerializer.Write((PBMailOperationMessage.PBResponse)(obj), protoWriter);
                    break;
                // 620 to 622 cover PBMonthCardRewardMessage as outer, request and response.
                case 620 :
                    PBMonthCardRewardMessageSerializer.Write((PBMonthCardRewardMessage)(obj), protoWriter);
                    break;
                case 621 :
                    PBMonthCardRewardMessagePBRequestSerializer.Write((PBMonthCardRewardMessage.PBRequest)(obj), protoWriter);
                    break;
                case 622 :
                    PBMonthCardRewardMessagePBResponseSerializer.Write((PBMonthCardRewardMessage.PBResponse)(obj), protoWriter);
                    break;
                // PBMoveBuildingMessage takes four keys, 623 to 626. Its nested PBMoveMessage sits
                // at 624, ahead of PBRequest at 625 and PBResponse at 626.
                case 623 :
                    PBMoveBuildingMessageSerializer.Write((PBMoveBuildingMessage)(obj), protoWriter);
                    break;
                case 624 :
                    // PBMoveMessage is nested in PBMoveBuildingMessage, so its writer name joins
                    // both names. It is a separate type from the outer message at 623.
                    PBMoveBuildingMessagePBMoveMessageSerializer.Write((PBMoveBuildingMessage.PBMoveMessage)(obj), protoWriter);
                    break;
                case 625 :
                    PBMoveBuildingMessagePBRequestSerializer.Write((PBMoveBuildingMessage.PBRequest)(obj), protoWriter);
                    break;
                case 626 :
                    PBMoveBuildingMessagePBResponseSerializer.Write((PBMoveBuildingMessage.PBResponse)(obj), protoWriter);
                    break;
                // 627 to 629 cover PBMysteryAutoRefreshMessage as outer, request and response.
                case 627 :
                    PBMysteryAutoRefreshMessageSerializer.Write((PBMysteryAutoRefreshMessage)(obj), protoWriter);
                    break;
                case 628 :
                    PBMysteryAutoRefreshMessagePBRequestSerializer.Write((PBMysteryAutoRefreshMessage.PBRequest)(obj), protoWriter);
                    break;
                case 629 :
                    PBMysteryAutoRefreshMessagePBResponseSerializer.Write((PBMysteryAutoRefreshMessage.PBResponse)(obj), protoWriter);
                    break;
                // 630 to 632 cover PBMysteryExchangeMessage in the same order.
                case 630 :
                    PBMysteryExchangeMessageSerializer.Write((PBMysteryExchangeMessage)(obj), protoWriter);
                    break;
                case 631 :
                    PBMysteryExchangeMessagePBRequestSerializer.Write((PBMysteryExchangeMessage.PBRequest)(obj), protoWriter);
                    break;
                case 632 :
                    PBMysteryExchangeMessagePBResponseSerializer.Write((PBMysteryExchangeMessage.PBResponse)(obj), protoWriter);
                    break;
                // 633 to 635 cover PBMysteryRefreshMessage, which is distinct from
                // PBMysteryAutoRefreshMessage at 627.
                case 633 :
                    PBMysteryRefreshMessageSerializer.Write((PBMysteryRefreshMessage)(obj), protoWriter);
                    break;
                case 634 :
                    PBMysteryRefreshMessagePBRequestSerializer.Write((PBMysteryRefreshMessage.PBRequest)(obj), protoWriter);
                    break;
                case 635 :
                    PBMysteryRefreshMessagePBResponseSerializer.Write((PBMysteryRefreshMessage.PBResponse)(obj), protoWriter);
                    break;
                // 636 to 638 cover PBMysterySummonMessage as outer, request and response.
                case 636 :
                    PBMysterySummonMessageSerializer.Write((PBMysterySummonMessage)(obj), protoWriter);
                    break;
                case 637 :
                    PBMysterySummonMessagePBRequestSerializer.Write((PBMysterySummonMessage.PBRequest)(obj), protoWriter);
                    break;
                case 638 :
                    PBMysterySummonMessagePBResponseSerializer.Write((PBMysterySummonMessage.PBResponse)(obj), protoWriter);
                    break;
                // 639 is the last key this switch handles, and it covers only the outer
                // PBOnSaleBuyMessage. Its PBRequest and PBResponse have no case here, so passing
                // them with 640 or 641 writes nothing.
                case 639 :
                    // Like every other case, this one breaks straight after a single Write.
                    // Exactly one writer runs per call, and the method returns without touching
                    // protoWriter again.
                    PBOnSaleBuyMessageSerializer.Write((PBOnSaleBuyMessage)(obj), protoWriter);
                    break;
            }
        }
    }
}
