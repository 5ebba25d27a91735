/*
 * Reads one protobuf message into a typed object, choosing which reader to use by an integer key
 * from 640 to 767. Deserialize5 casts the incoming object to the type paired with the key and
 * passes it, with the shared ProtoReader, to that type's static Read method, returning Read's
 * result unchanged. Most keys call a generated serializer class directly. Five keys (655, 661,
 * 689, 752 and 758) instead go through the class's own _655, _661, _689, _752 and _758 methods.
 * Keys 640–750 cover rpc types, 751–762 userconfigs types and 763–767 view types, and any other
 * key yields null.
 */
using ProtoBuf.Meta;
using rpc;
using userconfigs;
using view;

namespace com.zenmera.ralrorex
{
    public sealed partial class DataModelSerializer : TypeModel
    {
            /// <summary>
            /// Reads into obj starting at protoReader's current position. Nothing here moves or
            /// inspects the reader, so all reading is done by the Read method that is called. The
            /// caller must pass a key from 640 to 767 and an obj whose runtime type matches the
            /// cast for that key. Otherwise the explicit cast throws InvalidCastException before
            /// any bytes are read. For example, key 645 needs an rpc.PBPlayer, and passing a
            /// PBRegisterMessage with 645 fails at the cast.
            /// </summary>
            public object Deserialize5(int key, object obj, global::ProtoBuf.ProtoReader protoReader)
        {
            // The cases run from 640 to 767 with no gaps and one type per key. Every key in that
            // range therefore returns from inside the switch, and only keys outside it fall
            // through to the final return.
            switch(key)
            {
                // Keys follow the alphabetical order of the full type names, so an outer message
                // comes before its nested types and PBRequest comes before PBResponse. Keys 640
                // and 641 are the two nested types of PBOnSaleBuyMessage.
                case 640:
                    // Read's value is returned as is, with no null check or further processing at
                    // this level.
                    return rpc.PBOnSaleBuyMessagePBRequestSerializer.Read((rpc.PBOnSaleBuyMessage.PBRequest)obj, protoReader);
		// Each case casts obj to the exact type its serializer expects. It is this cast, not the
		// serializer, that rejects an object of the wrong type.
		case 641:
                    return rpc.PBOnSaleBuyMessagePBResponseSerializer.Read((rpc.PBOnSaleBuyMessage.PBResponse)obj, protoReader);
		// PBPay3PartyReceiptMessage shows the usual triple: 642 for the message itself, 643 for
		// its PBRequest and 644 for its PBResponse, each read by its own serializer class.
		case 642:
                    return rpc.PBPay3PartyReceiptMessageSerializer.Read((rpc.PBPay3PartyReceiptMessage)obj, protoReader);
		case 643:
                    return rpc.PBPay3PartyReceiptMessagePBRequestSerializer.Read((rpc.PBPay3PartyReceiptMessage.PBRequest)obj, protoReader);
		case 644:
                    return rpc.PBPay3PartyReceiptMessagePBResponseSerializer.Read((rpc.PBPay3PartyReceiptMessage.PBResponse)obj, protoReader);
		// PBPlayer takes a single key, with no nested request or response type listed beside it.
		case 645:
                    return rpc.PBPlayerSerializer.Read((rpc.PBPlayer)obj, protoReader);
		// PBProduceBuildingMessage spans five keys, 646–650. Besides PBRequest and PBResponse it
		// has two more nested types, PBBuildingProduction and PBProduceBuilding, and each has its
		// own serializer.
		case 646:
                    return rpc.PBProduceBuildingMessageSerializer.Read((rpc.PBProduceBuildingMessage)obj, protoReader);
		case 647:
                    return rpc.PBProduceBuildingMessagePBBuildingProductionSerializer.Read((rpc.PBProduceBuildingMessage.PBBuildingProduction)obj, protoReader);
		case 648:
                    return rpc.PBProduceBuildingMessagePBProduceBuildingSerializer.Read((rpc.PBProduceBuildingMessage.PBProduceBuilding)obj, protoReader);
		case 649:
                    return rpc.PBProduceBuildingMessagePBRequestSerializer.Read((rpc.PBProduceBuildingMessage.PBRequest)obj, protoReader);
		case 650:
                    return rpc.PBProduceBuildingMessagePBResponseSerializer.Read((rpc.PBProduceBuildingMessage.PBResponse)obj, protoReader);
		case 651:
                    return rpc.PBPromoteHeroMessageSerializer.Read((rpc.PBPromoteHeroMessage)obj, protoReader);
		case 652:
                    return rpc.PBPromoteHeroMessagePBRequestSerializer.Read((rpc.PBPromoteHeroMessage.PBRequest)obj, protoReader);
		case 653:
                    return rpc.PBPromoteHeroMessagePBResponseSerializer.Read((rpc.PBPromoteHeroMessage.PBResponse)obj, protoReader);
		// PBPushFunction at 654 is separated from its PBRequest (656) and PBResponse (657) by the
		// forwarded key 655.
		case 654:
                    return rpc.PBPushFunctionSerializer.Read((rpc.PBPushFunction)obj, protoReader);
		// Unlike the cases around it, 655 names no serializer class and does not cast obj. It
		// forwards obj and the reader unchanged to _655 and returns that result, so no cast
		// happens at this level for this key.
		case 655:
                    return _655(obj, protoReader);
		case 656:
                    return rpc.PBPushFunctionPBRequestSerializer.Read((rpc.PBPushFunction.PBRequest)obj, protoReader);
		case 657:
                    return rpc.PBPushFunctionPBResponseSerializer.Read((rpc.PBPushFunction.PBResponse)obj, protoReader);
		case 658:
                    return rpc.PBRaidInstanceFightMessageSerializer.Read((rpc.PBRaidInstanceFightMessage)obj, protoReader);
		case 659:
                    return rpc.PBRaidInstanceFightMessagePBRequestSerializer.Read((rpc.PBRaidInstanceFightMessage.PBRequest)obj, protoReader);
		case 660:
                    return rpc.PBRaidInstanceFightMessagePBResponseSerializer.Read((rpc.PBRaidInstanceFightMessage.PBResponse)obj, protoReader);
		// 661 is forwarded to _661 in the same way. It sits between PBRaidInstanceFightMessage's
		// response at 660 and PBRaidInstancePrepareMessage at 662.
		case 661:
                    return _661(obj, protoReader);
		case 662:
                    return rpc.PBRaidInstancePrepareMessageSerializer.Read((rpc.PBRaidInstancePrepareMessage)obj, protoReader);
		case 663:
                    return rpc.PBRaidInstancePrepareMessagePBRequestSerializer.Read((rpc.PBRaidInstancePrepareMessage.PBRequest)obj, protoReader);
		case 664:
                    return rpc.PBRaidInstancePrepareMessagePBResponseSerializer.Read((rpc.PBRaidInstancePrepareMessage.PBResponse)obj, protoReader);
		// The random-event keys 665–673 form three triples for enemy fight, enemy prepare and get
		// rewards. In each, the message is followed by its PBRequest and PBResponse.
		case 665:
                    return rpc.PBRandomEventEnemyFightMessageSerializer.Read((rpc.PBRandomEventEnemyFightMessage)obj, protoReader);
		case 666:
                    return rpc.PBRandomEventEnemyFightMessagePBRequestSerializer.Read((rpc.PBRandomEventEnemyFightMessage.PBRequest)obj, protoReader);
		case 667:
                    return rpc.PBRandomEventEnemyFightMessagePBResponseSerializer.Read((rpc.PBRandomEventEnemyFightMessage.PBResponse)obj, protoReader);
		case 668:
                    return rpc.PBRandomEventEnemyPrepareMessageSerializer.Read((rpc.PBRandomEventEnemyPrepareMessage)obj, protoReader);
		case 669:
                    return rpc.PBRandomEventEnemyPrepareMessagePBRequestSerializer.Read((rpc.PBRandomEventEnemyPrepareMessage.PBRequest)obj, protoReader);
		case 670:
                    return rpc.PBRandomEventEnemyPrepareMessagePBResponseSerializer.Read((rpc.PBRandomEventEnemyPrepareMessage.PBResponse)obj, protoReader);
		case 671:
                    return rpc.PBRandomEventGetRewardsMessageSerializer.Read((rpc.PBRandomEventGetRewardsMessage)obj, protoReader);
		case 672:
                    return rpc.PBRandomEventGetRewardsMessagePBRequestSerializer.Read((rpc.PBRandomEventGetRewardsMessage.PBRequest)obj, protoReader);
		case 673:
                    return rpc.PBRandomEventGetRewardsMessagePBResponseSerializer.Read((rpc.PBRandomEventGetRewardsMessage.PBResponse)obj, protoReader);
		// Account messages, such as recover account at 674 and register at 683, use the same
		// triple layout as game actions. The dispatch treats them no differently.
		case 674:
                    return rpc.PBRecoverAccountMessageSerializer.Read((rpc.PBRecoverAccountMessage)obj, protoReader);
		case 675:
                    return rpc.PBRecoverAccountMessagePBRequestSerializer.Read((rpc.PBRecoverAccountMessage.PBRequest)obj, protoReader);
		case 676:
                    return rpc.PBRecoverAccountMessagePBResponseSerializer.Read((rpc.PBRecoverAccountMessage.PBResponse)obj, protoReader);
		case 677:
                    return rpc.PBRecruitHeroMessageSerializer.Read((rpc.PBRecruitHeroMessage)obj, protoReader);
		case 678:
                    return rpc.PBRecruitHeroMessagePBRequestSerializer.Read((rpc.PBRecruitHeroMessage.PBRequest)obj, protoReader);
		case 679:
                    return rpc.PBRecruitHeroMessagePBResponseSerializer.Read((rpc.PBRecruitHeroMessage.PBResponse)obj, protoReader);
		case 680:
                    return rpc.PBRegisterIOSNoteMessageSerializer.Read((rpc.PBRegisterIOSNoteMessage)obj, protoReader);
		case 681:
                    return rpc.PBRegisterIOSNoteMessagePBRequestSerializer.Read((rpc.PBRegisterIOSNoteMessage.PBRequest)obj, protoReader);
		case 682:
                    return rpc.PBRegisterIOSNoteMessagePBResponseSerializer.Read((rpc.PBRegisterIOSNoteMessage.PBResponse)obj, protoReader);
		case 683:
                    return rpc.PBRegisterMessageSerializer.Read((rpc.PBRegisterMessage)obj, protoReader);
		case 684:
                    return rpc.PBRegisterMessagePBRequestSerializer.Read((rpc.PBRegisterMessage.PBRequest)obj, protoReader);
		case 685:
                    return rpc.PBRegisterMessagePBResponseSerializer.Read((rpc.PBRegisterMessage.PBResponse)obj, protoReader);
		case 686:
                    return rpc.PBRejectInviteMessageSerializer.Read((rpc.PBRejectInviteMessage)obj, protoReader);
		case 687:
                    return rpc.PBRejectInviteMessagePBRequestSerializer.Read((rpc.PBRejectInviteMessage.PBRequest)obj, protoReader);
		case 688:
                    return rpc.PBRejectInviteMessagePBResponseSerializer.Read((rpc.PBRejectInviteMessage.PBResponse)obj, protoReader);
		// 689 is another key forwarded to _689 with obj left uncast.
		case 689:
                    return _689(obj, protoReader);
		case 690:
                    return rpc.PBSellBuildingMessageSerializer.Read((rpc.PBSellBuildingMessage)obj, protoReader);
		case 691:
                    return rpc.PBSellBuildingMessagePBRequestSerializer.Read((rpc.PBSellBuildingMessage.PBRequest)obj, protoReader);
		case 692:
                    return rpc.PBSellBuildingMessagePBResponseSerializer.Read((rpc.PBSellBuildingMessage.PBResponse)obj, protoReader);
		// From 690 to 734 every message follows the plain three-key pattern, with no forwarded
		// cases.
		case 693:
                    return rpc.PBSendAllianceMailMessageSerializer.Read((rpc.PBSendAllianceMailMessage)obj, protoReader);
		case 694:
                    return rpc.PBSendAllianceMailMessagePBRequestSerializer.Read((rpc.PBSendAllianceMailMessage.PBRequest)obj, protoReader);
		case 695:
                    return rpc.PBSendAllianceMailMessagePBResponseSerializer.Read((rpc.PBSendAllianceMailMessage.PBResponse)obj, protoReader);
		case 696:
                    return rpc.PBSendClientErrorMessageSerializer.Read((rpc.PBSendClientErrorMessage)obj, protoReader);
		case 697:
                    return rpc.PBSendClientErrorMessagePBRequestSerializer.Read((rpc.PBSendClientErrorMessage.PBRequest)obj, protoReader);
		case 698:
                    return rpc.PBSendClientErrorMessagePBResponseSerializer.Read((rpc.PBSendClientErrorMessage.PBResponse)obj, protoReader);
		case 699:
                    return rpc.PBSendMailMessageSerializer.Read((rpc.PBSendMailMessage)obj, protoReader);
		case 700:
                    return rpc.PBSendMailMessagePBRequestSerializer.Read((rpc.PBSendMailMessage.PBRequest)obj, protoReader);
		case 701:
                    return rpc.PBSendMailMessagePBResponseSerializer.Read((rpc.PBSendMailMessage.PBResponse)obj, protoReader);
		case 702:
                    return rpc.PBSetNameMessageSerializer.Read((rpc.PBSetNameMessage)obj, protoReader);
		case 703:
                    return rpc.PBSetNameMessagePBRequestSerializer.Read((rpc.PBSetNameMessage.PBRequest)obj, protoReader);
		case 704:
                    return rpc.PBSetNameMessagePBResponseSerializer.Read((rpc.PBSetNameMessage.PBResponse)obj, protoReader);
		case 705:
                    return rpc.PBSetNameUseMojoMessageSerializer.Read((rpc.PBSetNameUseMojoMessage)obj, protoReader);
		case 706:
                    return rpc.PBSetNameUseMojoMessagePBRequestSerializer.Read((rpc.PBSetNameUseMojoMessage.PBRequest)obj, protoReader);
		case 707:
                    return rpc.PBSetNameUseMojoMessagePBResponseSerializer.Read((rpc.PBSetNameUseMojoMessage.PBResponse)obj, protoReader);
		case 708:
                    return rpc.PBSetUserSetMessageSerializer.Read((rpc.PBSetUserSetMessage)obj, protoReader);
		case 709:
                    return rpc.PBSetUserSetMessagePBRequestSerializer.Read((rpc.PBSetUserSetMessage.PBRequest)obj, protoReader);
		case 710:
                    return rpc.PBSetUserSetMessagePBResponseSerializer.Read((rpc.PBSetUserSetMessage.PBResponse)obj, protoReader);
		case 711:
                    return rpc.PBSpeedUpBuildingMessageSerializer.Read((rpc.PBSpeedUpBuildingMessage)obj, protoReader);
		case 712:
                    return rpc.PBSpeedUpBuildingMessagePBRequestSerializer.Read((rpc.PBSpeedUpBuildingMessage.PBRequest)obj, protoReader);
		case 713:
                    return rpc.PBSpeedUpBuildingMessagePBResponseSerializer.Read((rpc.PBSpeedUpBuildingMessage.PBResponse)obj, protoReader);
		case 714:
                    return rpc.PBStarChestOpenMessageSerializer.Read((rpc.PBStarChestOpenMessage)obj, protoReader);
		case 715:
                    return rpc.PBStarChestOpenMessagePBRequestSerializer.Read((rpc.PBStarChestOpenMessage.PBRequest)obj, protoReader);
		case 716:
                    return rpc.PBStarChestOpenMessagePBResponseSerializer.Read((rpc.PBStarChestOpenMessage.PBResponse)obj, protoReader);
		// PBSyncMessage (717) and PBSyncStaminaMessage (720) are separate types with separate
		// serializers even though their names share a prefix. Alphabetical order puts the shorter
		// name first.
		case 717:
                    return rpc.PBSyncMessageSerializer.Read((rpc.PBSyncMessage)obj, protoReader);
		case 718:
                    return rpc.PBSyncMessagePBRequestSerializer.Read((rpc.PBSyncMessage.PBRequest)obj, protoReader);
		case 719:
                    return rpc.PBSyncMessagePBResponseSerializer.Read((rpc.PBSyncMessage.PBResponse)obj, protoReader);
		case 720:
                    return rpc.PBSyncStaminaMessageSerializer.Read((rpc.PBSyncStaminaMessage)obj, protoReader);
		case 721:
                    return rpc.PBSyncStaminaMessagePBRequestSerializer.Read((rpc.PBSyncStaminaMessage.PBRequest)obj, protoReader);
		case 722:
                    return rpc.PBSyncStaminaMessagePBResponseSerializer.Read((rpc.PBSyncStaminaMessage.PBResponse)obj, protoReader);
		case 723:
                    return rpc.PBSynthesisArtifactMessageSerializer.Read((rpc.PBSynthesisArtifactMessage)obj, protoReader);
		case 724:
                    return rpc.PBSynthesisArtifactMessagePBRequestSerializer.Read((rpc.PBSynthesisArtifactMessage.PBRequest)obj, protoReader);
		case 725:
                    return rpc.PBSynthesisArtifactMessagePBResponseSerializer.Read((rpc.PBSynthesisArtifactMessage.PBResponse)obj, protoReader);
		case 726:
                    return rpc.PBSynthesisEquipMessageSerializer.Read((rpc.PBSynthesisEquipMessage)obj, protoReader);
		case 727:
                    return rpc.PBSynthesisEquipMessagePBRequestSerializer.Read((rpc.PBSynthesisEquipMessage.PBRequest)obj, protoReader);
		case 728:
                    return rpc.PBSynthesisEquipMessagePBResponseSerializer.Read((rpc.PBSynthesisEquipMessage.PBResponse)obj, protoReader);
		case 729:
                    return rpc.PBUnBindEmailMessageSerializer.Read((rpc.PBUnBindEmailMessage)obj, protoReader);
		case 730:
                    return rpc.PBUnBindEmailMessagePBRequestSerializer.Read((rpc.PBUnBindEmailMessage.PBRequest)obj, protoReader);
		case 731:
                    return rpc.PBUnBindEmailMessagePBResponseSerializer.Read((rpc.PBUnBindEmailMessage.PBResponse)obj, protoReader);
		case 732:
                    return rpc.PBUnEquipHeroMessageSerializer.Read((rpc.PBUnEquipHeroMessage)obj, protoReader);
		case 733:
                    return rpc.PBUnEquipHeroMessagePBRequestSerializer.Read((rpc.PBUnEquipHeroMessage.PBRequest)obj, protoReader);
		case 734:
                    return rpc.PBUnEquipHeroMessagePBResponseSerializer.Read((rpc.PBUnEquipHeroMessage.PBResponse)obj, protoReader);
		// PBUseGoldenFingerMessage spans four keys, 735–738. Its extra nested PBGoldInfo type
		// sorts before PBRequest, so it takes 736.
		case 735:
                    return rpc.PBUseGoldenFingerMessageSerializer.Read((rpc.PBUseGoldenFingerMessage)obj, protoReader);
		case 736:
                    return rpc.PBUseGoldenFingerMessagePBGoldInfoSerializer.Read((rpc.PBUseGoldenFingerMessage.PBGoldInfo)obj, protoReader);
		case 737:
                    return rpc.PBUseGoldenFingerMessagePBRequestSerializer.Read((rpc.PBUseGoldenFingerMessage.PBRequest)obj, protoReader);
		case 738:
                    return rpc.PBUseGoldenFingerMessagePBResponseSerializer.Read((rpc.PBUseGoldenFingerMessage.PBResponse)obj, protoReader);
		case 739:
                    return rpc.PBUseMasteryItemMessageSerializer.Read((rpc.PBUseMasteryItemMessage)obj, protoReader);
		case 740:
                    return rpc.PBUseMasteryItemMessagePBRequestSerializer.Read((rpc.PBUseMasteryItemMessage.PBRequest)obj, protoReader);
		case 741:
                    return rpc.PBUseMasteryItemMessagePBResponseSerializer.Read((rpc.PBUseMasteryItemMessage.PBResponse)obj, protoReader);
		case 742:
                    return rpc.PBVisitArmyDetailMessageSerializer.Read((rpc.PBVisitArmyDetailMessage)obj, protoReader);
		case 743:
                    return rpc.PBVisitArmyDetailMessagePBRequestSerializer.Read((rpc.PBVisitArmyDetailMessage.PBRequest)obj, protoReader);
		case 744:
                    return rpc.PBVisitArmyDetailMessagePBResponseSerializer.Read((rpc.PBVisitArmyDetailMessage.PBResponse)obj, protoReader);
		case 745:
                    return rpc.PBVisitArmyLayoutMessageSerializer.Read((rpc.PBVisitArmyLayoutMessage)obj, protoReader);
		case 746:
                    return rpc.PBVisitArmyLayoutMessagePBRequestSerializer.Read((rpc.PBVisitArmyLayoutMessage.PBRequest)obj, protoReader);
		case 747:
                    return rpc.PBVisitArmyLayoutMessagePBResponseSerializer.Read((rpc.PBVisitArmyLayoutMessage.PBResponse)obj, protoReader);
		case 748:
                    return rpc.PBVisitUserMessageSerializer.Read((rpc.PBVisitUserMessage)obj, protoReader);
		case 749:
                    return rpc.PBVisitUserMessagePBRequestSerializer.Read((rpc.PBVisitUserMessage.PBRequest)obj, protoReader);
		case 750:
                    return rpc.PBVisitUserMessagePBResponseSerializer.Read((rpc.PBVisitUserMessage.PBResponse)obj, protoReader);
		// At 751 the rpc types end and the userconfigs configuration types begin. Most of these
		// take one key each, since only PBActivityConf has a nested type listed.
		case 751:
                    return userconfigs.PBActivityConfSerializer.Read((userconfigs.PBActivityConf)obj, protoReader);
		// 752 is forwarded to _752 and sits between PBActivityConf and its nested PBEntry reader
		// at 753.
		case 752:
                    return _752(obj, protoReader);
		case 753:
                    return userconfigs.PBActivityConfPBEntrySerializer.Read((userconfigs.PBActivityConf.PBEntry)obj, protoReader);
		// The two activity rule types at 754 and 755 are top-level userconfigs types rather than
		// nested in PBActivityConf, so each has its own serializer class.
		case 754:
                    return userconfigs.PBActivityRuleConfSerializer.Read((userconfigs.PBActivityRuleConf)obj, protoReader);
		case 755:
                    return userconfigs.PBActivityRuleExtraConfSerializer.Read((userconfigs.PBActivityRuleExtraConf)obj, protoReader);
		case 756:
                    return userconfigs.PBGiftpackageConfSerializer.Read((userconfigs.PBGiftpackageConf)obj, protoReader);
		case 757:
                    return userconfigs.PBMailConfSerializer.Read((userconfigs.PBMailConf)obj, protoReader);
		// 758 likewise goes to _758 with obj uncast, placed between PBMailConf and
		// PBMailLanguageConf.
		case 758:
                    return _758(obj, protoReader);
		case 759:
                    return userconfigs.PBMailLanguageConfSerializer.Read((userconfigs.PBMailLanguageConf)obj, protoReader);
		case 760:
                    return userconfigs.PBMojoConfSerializer.Read((userconfigs.PBMojoConf)obj, protoReader);
		case 761:
                    return userconfigs.PBMojoPriceConfSerializer.Read((userconfigs.PBMojoPriceConf)obj, protoReader);
		case 762:
                    return userconfigs.PBMysterySummonConfSerializer.Read((userconfigs.PBMysterySummonConf)obj, protoReader);
		// Keys 763–767 read view types and form the last block in this method. 767 is the highest
		// key handled here.
		case 763:
                    return view.PBAllianceWarStatusSerializer.Read((view.PBAllianceWarStatus)obj, protoReader);
		case 764:
                    return view.PBBattleResultMessageSerializer.Read((view.PBBattleResultMessage)obj, protoReader);
		// PBBattleHero is nested in PBBattleResultMessage, so it follows its outer type at 765 and
		// comes before PBBattleSummaryMessage.
		case 765:
                    return view.PBBattleResultMessagePBBattleHeroSerializer.Read((view.PBBattleResultMessage.PBBattleHero)obj, protoReader);
		case 766:
                    return view.PBBattleSummaryMessageSerializer.Read((view.PBBattleSummaryMessage)obj, protoReader);
		case 767:
                    return view.PBStringExtraConfSerializer.Read((view.PBStringExtraConf)obj, protoReader);
            }
            // This is reached only for keys below 640 or above 767, such as 639 or 768. Neither
            // obj nor protoReader is touched on this path, so the caller gets null and no bytes
            // have been consumed.
            return null;
        }
    }
}
