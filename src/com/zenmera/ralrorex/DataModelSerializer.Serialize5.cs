/*
 * Maps an integer key to one protobuf writer and sends obj, cast to that writer's type, into
 * protoWriter. Serialize5 writes nothing itself. Each case passes the object and the same
 * ProtoWriter to a static Write method, so any change to the writer's output or state comes from
 * that method. The keys follow the ordinal order of the full type names: rpc types take 640 to
 * 750, userconfigs types 751 to 762, and view types 763 to 767. Five cases take an integer-backed
 * value instead of an object and unbox it first.
 */
using ProtoBuf;
using ProtoBuf.Meta;

namespace com.zenmera.ralrorex
{
	public sealed partial class DataModelSerializer : TypeModel
	{
		/// <summary>
		/// Writes obj using the writer picked by key, which here covers 640 to 767. A key outside
		/// that range matches no case, so the method returns without writing anything and without
		/// throwing. In every case obj must be the type cast there, or derive from it. Otherwise
		/// the cast throws InvalidCastException before protoWriter is used. A null obj passes the
		/// reference-type casts unchanged and reaches the writer as null.
		/// </summary>
		public void Serialize5(int key, object obj, ProtoBuf.ProtoWriter protoWriter)
		{
			// key alone decides both the cast and the writer, and no type check runs before the
			// cast. The number and the type in each case therefore have to stay paired. Moving a
			// case to another number changes which writer runs for objects sent under that number.
			// Every case ends in return, so at most one writer runs per call.
			switch (key)
			{
			// The rpc block opens with the request and the response of one message. From 642 on,
			// most messages take three keys in a row: the outer message first, then its PBRequest,
			// then its PBResponse. For example, 642 writes the receipt message and 643 and 644
			// write its request and response.
			case 640:
				rpc.PBOnSaleBuyMessagePBRequestSerializer.Write((rpc.PBOnSaleBuyMessage.PBRequest)obj, protoWriter);
				return;
			case 641:
				rpc.PBOnSaleBuyMessagePBResponseSerializer.Write((rpc.PBOnSaleBuyMessage.PBResponse)obj, protoWriter);
				return;
			case 642:
				rpc.PBPay3PartyReceiptMessageSerializer.Write((rpc.PBPay3PartyReceiptMessage)obj, protoWriter);
				return;
			case 643:
				rpc.PBPay3PartyReceiptMessagePBRequestSerializer.Write((rpc.PBPay3PartyReceiptMessage.PBRequest)obj, protoWriter);
				return;
			case 644:
				rpc.PBPay3PartyReceiptMessagePBResponseSerializer.Write((rpc.PBPay3PartyReceiptMessage.PBResponse)obj, protoWriter);
				return;
			case 645:
				// PBPlayer has no nested type written here, so it takes a single key and the next
				// message starts at 646.
				rpc.PBPlayerSerializer.Write((rpc.PBPlayer)obj, protoWriter);
				return;
			case 646:
				rpc.PBProduceBuildingMessageSerializer.Write((rpc.PBProduceBuildingMessage)obj, protoWriter);
				return;
			case 647:
				// The production message has two nested types besides its request and response, so
				// it spans five keys, 646 to 650. Both nested names sort before PBRequest, which
				// is why they come before the request and response.
				rpc.PBProduceBuildingMessagePBBuildingProductionSerializer.Write((rpc.PBProduceBuildingMessage.PBBuildingProduction)obj, protoWriter);
				return;
			case 648:
				rpc.PBProduceBuildingMessagePBProduceBuildingSerializer.Write((rpc.PBProduceBuildingMessage.PBProduceBuilding)obj, protoWriter);
				return;
			case 649:
				rpc.PBProduceBuildingMessagePBRequestSerializer.Write((rpc.PBProduceBuildingMessage.PBRequest)obj, protoWriter);
				return;
			case 650:
				rpc.PBProduceBuildingMessagePBResponseSerializer.Write((rpc.PBProduceBuildingMessage.PBResponse)obj, protoWriter);
				return;
			case 651:
				rpc.PBPromoteHeroMessageSerializer.Write((rpc.PBPromoteHeroMessage)obj, protoWriter);
				return;
			case 652:
				rpc.PBPromoteHeroMessagePBRequestSerializer.Write((rpc.PBPromoteHeroMessage.PBRequest)obj, protoWriter);
				return;
			case 653:
				rpc.PBPromoteHeroMessagePBResponseSerializer.Write((rpc.PBPromoteHeroMessage.PBResponse)obj, protoWriter);
				return;
			case 654:
				// PBPushFunction spans 654 to 657, and its PBMode comes before the request and
				// response in name order.
				rpc.PBPushFunctionSerializer.Write((rpc.PBPushFunction)obj, protoWriter);
				return;
			case 655:
				// Unlike the reference casts, (int)obj unboxes. obj must hold a boxed int, or by
				// CLR unboxing rules a boxed enum value whose underlying type is int. The number
				// is then converted to PBMode. A null obj throws NullReferenceException here
				// instead of reaching the writer, and a boxed long or short throws
				// InvalidCastException even when its value would fit. For example, obj = (object)3
				// reaches the writer as (PBMode)3.
				rpc.PBPushFunctionPBModeSerializer.Write((rpc.PBPushFunction.PBMode)((int)obj), protoWriter);
				return;
			case 656:
				rpc.PBPushFunctionPBRequestSerializer.Write((rpc.PBPushFunction.PBRequest)obj, protoWriter);
				return;
			case 657:
				rpc.PBPushFunctionPBResponseSerializer.Write((rpc.PBPushFunction.PBResponse)obj, protoWriter);
				return;
			case 658:
				// The raid fight message spans four keys, 658 to 661, because its nested
				// PBResultType sorts after PBResponse.
				rpc.PBRaidInstanceFightMessageSerializer.Write((rpc.PBRaidInstanceFightMessage)obj, protoWriter);
				return;
			case 659:
				rpc.PBRaidInstanceFightMessagePBRequestSerializer.Write((rpc.PBRaidInstanceFightMessage.PBRequest)obj, protoWriter);
				return;
			case 660:
				rpc.PBRaidInstanceFightMessagePBResponseSerializer.Write((rpc.PBRaidInstanceFightMessage.PBResponse)obj, protoWriter);
				return;
			case 661:
				// This is the same unboxing as at 655. The PBResultType nested in the raid fight
				// message has its own serializer, separate from the top-level rpc.PBResultType at
				// 689.
				rpc.PBRaidInstanceFightMessagePBResultTypeSerializer.Write((rpc.PBRaidInstanceFightMessage.PBResultType)((int)obj), protoWriter);
				return;
			case 662:
				rpc.PBRaidInstancePrepareMessageSerializer.Write((rpc.PBRaidInstancePrepareMessage)obj, protoWriter);
				return;
			case 663:
				rpc.PBRaidInstancePrepareMessagePBRequestSerializer.Write((rpc.PBRaidInstancePrepareMessage.PBRequest)obj, protoWriter);
				return;
			case 664:
				rpc.PBRaidInstancePrepareMessagePBResponseSerializer.Write((rpc.PBRaidInstancePrepareMessage.PBResponse)obj, protoWriter);
				return;
			case 665:
				// The random-event group runs from 665 to 673: three messages of three keys each,
				// ordered Enemy Fight, Enemy Prepare, Get Rewards.
				rpc.PBRandomEventEnemyFightMessageSerializer.Write((rpc.PBRandomEventEnemyFightMessage)obj, protoWriter);
				return;
			case 666:
				rpc.PBRandomEventEnemyFightMessagePBRequestSerializer.Write((rpc.PBRandomEventEnemyFightMessage.PBRequest)obj, protoWriter);
				return;
			case 667:
				rpc.PBRandomEventEnemyFightMessagePBResponseSerializer.Write((rpc.PBRandomEventEnemyFightMessage.PBResponse)obj, protoWriter);
				return;
			case 668:
				rpc.PBRandomEventEnemyPrepareMessageSerializer.Write((rpc.PBRandomEventEnemyPrepareMessage)obj, protoWriter);
				return;
			case 669:
				rpc.PBRandomEventEnemyPrepareMessagePBRequestSerializer.Write((rpc.PBRandomEventEnemyPrepareMessage.PBRequest)obj, protoWriter);
				return;
			case 670:
				rpc.PBRandomEventEnemyPrepareMessagePBResponseSerializer.Write((rpc.PBRandomEventEnemyPrepareMessage.PBResponse)obj, protoWriter);
				return;
			case 671:
				rpc.PBRandomEventGetRewardsMessageSerializer.Write((rpc.PBRandomEventGetRewardsMessage)obj, protoWriter);
				return;
			case 672:
				rpc.PBRandomEventGetRewardsMessagePBRequestSerializer.Write((rpc.PBRandomEventGetRewardsMessage.PBRequest)obj, protoWriter);
				return;
			case 673:
				rpc.PBRandomEventGetRewardsMessagePBResponseSerializer.Write((rpc.PBRandomEventGetRewardsMessage.PBResponse)obj, protoWriter);
				return;
			case 674:
				rpc.PBRecoverAccountMessageSerializer.Write((rpc.PBRecoverAccountMessage)obj, protoWriter);
				return;
			case 675:
				rpc.PBRecoverAccountMessagePBRequestSerializer.Write((rpc.PBRecoverAccountMessage.PBRequest)obj, protoWriter);
				return;
			case 676:
				rpc.PBRecoverAccountMessagePBResponseSerializer.Write((rpc.PBRecoverAccountMessage.PBResponse)obj, protoWriter);
				return;
			case 677:
				rpc.PBRecruitHeroMessageSerializer.Write((rpc.PBRecruitHeroMessage)obj, protoWriter);
				return;
			case 678:
				rpc.PBRecruitHeroMessagePBRequestSerializer.Write((rpc.PBRecruitHeroMessage.PBRequest)obj, protoWriter);
				return;
			case 679:
				rpc.PBRecruitHeroMessagePBResponseSerializer.Write((rpc.PBRecruitHeroMessage.PBResponse)obj, protoWriter);
				return;
			case 680:
				// By ordinal comparison the IOS registration message sorts before
				// PBRegisterMessage. That puts it at 680 to 682 and the plain register message at
				// 683 to 685.
				rpc.PBRegisterIOSNoteMessageSerializer.Write((rpc.PBRegisterIOSNoteMessage)obj, protoWriter);
				return;
			case 681:
				rpc.PBRegisterIOSNoteMessagePBRequestSerializer.Write((rpc.PBRegisterIOSNoteMessage.PBRequest)obj, protoWriter);
				return;
			case 682:
				rpc.PBRegisterIOSNoteMessagePBResponseSerializer.Write((rpc.PBRegisterIOSNoteMessage.PBResponse)obj, protoWriter);
				return;
			case 683:
				rpc.PBRegisterMessageSerializer.Write((rpc.PBRegisterMessage)obj, protoWriter);
				return;
			case 684:
				rpc.PBRegisterMessagePBRequestSerializer.Write((rpc.PBRegisterMessage.PBRequest)obj, protoWriter);
				return;
			case 685:
				rpc.PBRegisterMessagePBResponseSerializer.Write((rpc.PBRegisterMessage.PBResponse)obj, protoWriter);
				return;
			case 686:
				rpc.PBRejectInviteMessageSerializer.Write((rpc.PBRejectInviteMessage)obj, protoWriter);
				return;
			case 687:
				rpc.PBRejectInviteMessagePBRequestSerializer.Write((rpc.PBRejectInviteMessage.PBRequest)obj, protoWriter);
				return;
			case 688:
				rpc.PBRejectInviteMessagePBResponseSerializer.Write((rpc.PBRejectInviteMessage.PBResponse)obj, protoWriter);
				return;
			case 689:
				// This is the top-level result type, unboxed like the other integer-backed cases.
				// Because the cast goes through int, the key alone decides which result type the
				// number becomes. A boxed 1 sent under 661 reaches the nested raid writer, and the
				// same boxed 1 sent under 689 reaches this one.
				rpc.PBResultTypeSerializer.Write((rpc.PBResultType)((int)obj), protoWriter);
				return;
			case 690:
				rpc.PBSellBuildingMessageSerializer.Write((rpc.PBSellBuildingMessage)obj, protoWriter);
				return;
			case 691:
				rpc.PBSellBuildingMessagePBRequestSerializer.Write((rpc.PBSellBuildingMessage.PBRequest)obj, protoWriter);
				return;
			case 692:
				rpc.PBSellBuildingMessagePBResponseSerializer.Write((rpc.PBSellBuildingMessage.PBResponse)obj, protoWriter);
				return;
			case 693:
				rpc.PBSendAllianceMailMessageSerializer.Write((rpc.PBSendAllianceMailMessage)obj, protoWriter);
				return;
			case 694:
				rpc.PBSendAllianceMailMessagePBRequestSerializer.Write((rpc.PBSendAllianceMailMessage.PBRequest)obj, protoWriter);
				return;
			case 695:
				rpc.PBSendAllianceMailMessagePBResponseSerializer.Write((rpc.PBSendAllianceMailMessage.PBResponse)obj, protoWriter);
				return;
			case 696:
				rpc.PBSendClientErrorMessageSerializer.Write((rpc.PBSendClientErrorMessage)obj, protoWriter);
				return;
			case 697:
				rpc.PBSendClientErrorMessagePBRequestSerializer.Write((rpc.PBSendClientErrorMessage.PBRequest)obj, protoWriter);
				return;
			case 698:
				rpc.PBSendClientErrorMessagePBResponseSerializer.Write((rpc.PBSendClientErrorMessage.PBResponse)obj, protoWriter);
				return;
			case 699:
				// Mail sending appears twice: alliance mail at 693 to 695 and plain mail at 699 to
				// 701. The client error message sits between them in name order.
				rpc.PBSendMailMessageSerializer.Write((rpc.PBSendMailMessage)obj, protoWriter);
				return;
			case 700:
				rpc.PBSendMailMessagePBRequestSerializer.Write((rpc.PBSendMailMessage.PBRequest)obj, protoWriter);
				return;
			case 701:
				rpc.PBSendMailMessagePBResponseSerializer.Write((rpc.PBSendMailMessage.PBResponse)obj, protoWriter);
				return;
			case 702:
				rpc.PBSetNameMessageSerializer.Write((rpc.PBSetNameMessage)obj, protoWriter);
				return;
			case 703:
				rpc.PBSetNameMessagePBRequestSerializer.Write((rpc.PBSetNameMessage.PBRequest)obj, protoWriter);
				return;
			case 704:
				rpc.PBSetNameMessagePBResponseSerializer.Write((rpc.PBSetNameMessage.PBResponse)obj, protoWriter);
				return;
			case 705:
				// PBSetNameUseMojoMessage sorts after PBSetNameMessage. So the plain rename takes
				// 702 to 704 and this variant takes 705 to 707.
				rpc.PBSetNameUseMojoMessageSerializer.Write((rpc.PBSetNameUseMojoMessage)obj, protoWriter);
				return;
			case 706:
				rpc.PBSetNameUseMojoMessagePBRequestSerializer.Write((rpc.PBSetNameUseMojoMessage.PBRequest)obj, protoWriter);
				return;
			case 707:
				rpc.PBSetNameUseMojoMessagePBResponseSerializer.Write((rpc.PBSetNameUseMojoMessage.PBResponse)obj, protoWriter);
				return;
			case 708:
				rpc.PBSetUserSetMessageSerializer.Write((rpc.PBSetUserSetMessage)obj, protoWriter);
				return;
			case 709:
				rpc.PBSetUserSetMessagePBRequestSerializer.Write((rpc.PBSetUserSetMessage.PBRequest)obj, protoWriter);
				return;
			case 710:
				rpc.PBSetUserSetMessagePBResponseSerializer.Write((rpc.PBSetUserSetMessage.PBResponse)obj, protoWriter);
				return;
			case 711:
				rpc.PBSpeedUpBuildingMessageSerializer.Write((rpc.PBSpeedUpBuildingMessage)obj, protoWriter);
				return;
			case 712:
				rpc.PBSpeedUpBuildingMessagePBRequestSerializer.Write((rpc.PBSpeedUpBuildingMessage.PBRequest)obj, protoWriter);
				return;
			case 713:
				rpc.PBSpeedUpBuildingMessagePBResponseSerializer.Write((rpc.PBSpeedUpBuildingMessage.PBResponse)obj, protoWriter);
				return;
			case 714:
				rpc.PBStarChestOpenMessageSerializer.Write((rpc.PBStarChestOpenMessage)obj, protoWriter);
				return;
			case 715:
				rpc.PBStarChestOpenMessagePBRequestSerializer.Write((rpc.PBStarChestOpenMessage.PBRequest)obj, protoWriter);
				return;
			case 716:
				rpc.PBStarChestOpenMessagePBResponseSerializer.Write((rpc.PBStarChestOpenMessage.PBResponse)obj, protoWriter);
				return;
			case 717:
				// PBSyncMessage is a prefix of PBSyncStaminaMessage, so it sorts first: 717 to 719
				// come before 720 to 722.
				rpc.PBSyncMessageSerializer.Write((rpc.PBSyncMessage)obj, protoWriter);
				return;
			case 718:
				rpc.PBSyncMessagePBRequestSerializer.Write((rpc.PBSyncMessage.PBRequest)obj, protoWriter);
				return;
			case 719:
				rpc.PBSyncMessagePBResponseSerializer.Write((rpc.PBSyncMessage.PBResponse)obj, protoWriter);
				return;
			case 720:
				rpc.PBSyncStaminaMessageSerializer.Write((rpc.PBSyncStaminaMessage)obj, protoWriter);
				return;
			case 721:
				rpc.PBSyncStaminaMessagePBRequestSerializer.Write((rpc.PBSyncStaminaMessage.PBRequest)obj, protoWriter);
				return;
			case 722:
				rpc.PBSyncStaminaMessagePBResponseSerializer.Write((rpc.PBSyncStaminaMessage.PBResponse)obj, protoWriter);
				return;
			case 723:
				rpc.PBSynthesisArtifactMessageSerializer.Write((rpc.PBSynthesisArtifactMessage)obj, protoWriter);
				return;
			case 724:
				rpc.PBSynthesisArtifactMessagePBRequestSerializer.Write((rpc.PBSynthesisArtifactMessage.PBRequest)obj, protoWriter);
				return;
			case 725:
				rpc.PBSynthesisArtifactMessagePBResponseSerializer.Write((rpc.PBSynthesisArtifactMessage.PBResponse)obj, protoWriter);
				return;
			case 726:
				rpc.PBSynthesisEquipMessageSerializer.Write((rpc.PBSynthesisEquipMessage)obj, protoWriter);
				return;
			case 727:
				rpc.PBSynthesisEquipMessagePBRequestSerializer.Write((rpc.PBSynthesisEquipMessage.PBRequest)obj, protoWriter);
				return;
			case 728:
				rpc.PBSynthesisEquipMessagePBResponseSerializer.Write((rpc.PBSynthesisEquipMessage.PBResponse)obj, protoWriter);
				return;
			case 729:
				rpc.PBUnBindEmailMessageSerializer.Write((rpc.PBUnBindEmailMessage)obj, protoWriter);
				return;
			case 730:
				rpc.PBUnBindEmailMessagePBRequestSerializer.Write((rpc.PBUnBindEmailMessage.PBRequest)obj, protoWriter);
				return;
			case 731:
				rpc.PBUnBindEmailMessagePBResponseSerializer.Write((rpc.PBUnBindEmailMessage.PBResponse)obj, protoWriter);
				return;
			case 732:
				rpc.PBUnEquipHeroMessageSerializer.Write((rpc.PBUnEquipHeroMessage)obj, protoWriter);
				return;
			case 733:
				rpc.PBUnEquipHeroMessagePBRequestSerializer.Write((rpc.PBUnEquipHeroMessage.PBRequest)obj, protoWriter);
				return;
			case 734:
				rpc.PBUnEquipHeroMessagePBResponseSerializer.Write((rpc.PBUnEquipHeroMessage.PBResponse)obj, protoWriter);
				return;
			case 735:
				rpc.PBUseGoldenFingerMessageSerializer.Write((rpc.PBUseGoldenFingerMessage)obj, protoWriter);
				return;
			case 736:
				// PBGoldInfo breaks the three-key pattern. It is nested and sorts before
				// PBRequest, so it takes 736 and pushes this message's request and response to 737
				// and 738.
				rpc.PBUseGoldenFingerMessagePBGoldInfoSerializer.Write((rpc.PBUseGoldenFingerMessage.PBGoldInfo)obj, protoWriter);
				return;
			case 737:
				rpc.PBUseGoldenFingerMessagePBRequestSerializer.Write((rpc.PBUseGoldenFingerMessage.PBRequest)obj, protoWriter);
				return;
			case 738:
				rpc.PBUseGoldenFingerMessagePBResponseSerializer.Write((rpc.PBUseGoldenFingerMessage.PBResponse)obj, protoWriter);
				return;
			case 739:
				rpc.PBUseMasteryItemMessageSerializer.Write((rpc.PBUseMasteryItemMessage)obj, protoWriter);
				return;
			case 740:
				rpc.PBUseMasteryItemMessagePBRequestSerializer.Write((rpc.PBUseMasteryItemMessage.PBRequest)obj, protoWriter);
				return;
			case 741:
				rpc.PBUseMasteryItemMessagePBResponseSerializer.Write((rpc.PBUseMasteryItemMessage.PBResponse)obj, protoWriter);
				return;
			case 742:
				rpc.PBVisitArmyDetailMessageSerializer.Write((rpc.PBVisitArmyDetailMessage)obj, protoWriter);
				return;
			case 743:
				rpc.PBVisitArmyDetailMessagePBRequestSerializer.Write((rpc.PBVisitArmyDetailMessage.PBRequest)obj, protoWriter);
				return;
			case 744:
				rpc.PBVisitArmyDetailMessagePBResponseSerializer.Write((rpc.PBVisitArmyDetailMessage.PBResponse)obj, protoWriter);
				return;
			case 745:
				rpc.PBVisitArmyLayoutMessageSerializer.Write((rpc.PBVisitArmyLayoutMessage)obj, protoWriter);
				return;
			case 746:
				rpc.PBVisitArmyLayoutMessagePBRequestSerializer.Write((rpc.PBVisitArmyLayoutMessage.PBRequest)obj, protoWriter);
				return;
			case 747:
				rpc.PBVisitArmyLayoutMessagePBResponseSerializer.Write((rpc.PBVisitArmyLayoutMessage.PBResponse)obj, protoWriter);
				return;
			case 748:
				rpc.PBVisitUserMessageSerializer.Write((rpc.PBVisitUserMessage)obj, protoWriter);
				return;
			case 749:
				rpc.PBVisitUserMessagePBRequestSerializer.Write((rpc.PBVisitUserMessage.PBRequest)obj, protoWriter);
				return;
			case 750:
				rpc.PBVisitUserMessagePBResponseSerializer.Write((rpc.PBVisitUserMessage.PBResponse)obj, protoWriter);
				return;
			case 751:
				// The userconfigs block starts here. Ten of its twelve cases are top-level
				// configuration types with no request or response pair, so most of them take one
				// key each.
				userconfigs.PBActivityConfSerializer.Write((userconfigs.PBActivityConf)obj, protoWriter);
				return;
			case 752:
				// This is unboxed like 655. PBActivityType and PBEntry are nested in
				// PBActivityConf and sort right after it, at 752 and 753, before
				// PBActivityRuleConf at 754.
				userconfigs.PBActivityConfPBActivityTypeSerializer.Write((userconfigs.PBActivityConf.PBActivityType)((int)obj), protoWriter);
				return;
			case 753:
				userconfigs.PBActivityConfPBEntrySerializer.Write((userconfigs.PBActivityConf.PBEntry)obj, protoWriter);
				return;
			case 754:
				userconfigs.PBActivityRuleConfSerializer.Write((userconfigs.PBActivityRuleConf)obj, protoWriter);
				return;
			case 755:
				userconfigs.PBActivityRuleExtraConfSerializer.Write((userconfigs.PBActivityRuleExtraConf)obj, protoWriter);
				return;
			case 756:
				userconfigs.PBGiftpackageConfSerializer.Write((userconfigs.PBGiftpackageConf)obj, protoWriter);
				return;
			case 757:
				userconfigs.PBMailConfSerializer.Write((userconfigs.PBMailConf)obj, protoWriter);
				return;
			case 758:
				// PBMailDataTypeConf is unboxed through int, so a null or non-int obj fails at
				// (int)obj before its serializer runs. The casts at 757 and 759 on either side let
				// a null through to their writers.
				userconfigs.PBMailDataTypeConfSerializer.Write((userconfigs.PBMailDataTypeConf)((int)obj), protoWriter);
				return;
			case 759:
				userconfigs.PBMailLanguageConfSerializer.Write((userconfigs.PBMailLanguageConf)obj, protoWriter);
				return;
			case 760:
				userconfigs.PBMojoConfSerializer.Write((userconfigs.PBMojoConf)obj, protoWriter);
				return;
			case 761:
				userconfigs.PBMojoPriceConfSerializer.Write((userconfigs.PBMojoPriceConf)obj, protoWriter);
				return;
			case 762:
				userconfigs.PBMysterySummonConfSerializer.Write((userconfigs.PBMysterySummonConf)obj, protoWriter);
				return;
			case 763:
				// The view block covers 763 to 767, and none of its cases unbox.
				view.PBAllianceWarStatusSerializer.Write((view.PBAllianceWarStatus)obj, protoWriter);
				return;
			case 764:
				view.PBBattleResultMessageSerializer.Write((view.PBBattleResultMessage)obj, protoWriter);
				return;
			case 765:
				// PBBattleHero is nested in PBBattleResultMessage and sorts between it and
				// PBBattleSummaryMessage, so it takes 765.
				view.PBBattleResultMessagePBBattleHeroSerializer.Write((view.PBBattleResultMessage.PBBattleHero)obj, protoWriter);
				return;
			case 766:
				view.PBBattleSummaryMessageSerializer.Write((view.PBBattleSummaryMessage)obj, protoWriter);
				return;
			case 767:
				// PBStringExtraConf is last in ordinal order among the view types here, after
				// PBBattleSummaryMessage, which is why it holds 767.
				view.PBStringExtraConfSerializer.Write((view.PBStringExtraConf)obj, protoWriter);
				return;
			}
		}
	}
}
