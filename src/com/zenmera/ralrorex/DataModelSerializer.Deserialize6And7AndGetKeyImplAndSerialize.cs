/*
 * Reads and writes protobuf-net messages by an integer type key. GetKeyImpl turns a CLR type into
 * its key through the static knownTypes map, and the key then picks a handler. Serialize divides
 * the key by 128 to choose one of eight blocks, Serialize0 to Serialize7. Deserialize6 covers keys
 * 768 to 895 and Deserialize7 covers 896 to 901, the same 128-wide blocks that Serialize sends to
 * Serialize6 and Serialize7. Within a block, each key casts the object to the one message type
 * bound to it and passes it, with the reader, to that type's Read method or to a numbered helper
 * in this class.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace com.zenmera.ralrorex
{	
	public sealed partial class DataModelSerializer : TypeModel
	{   
		/// <summary>
		/// Handles the sixth block of 128 keys, 768 through 895, with one case for every key in
		/// that range. obj is passed through to the reader for its type. In each cast case, a
		/// non-null obj of a type other than the one bound to the key throws InvalidCastException,
		/// so the key and the object must agree. The method returns whatever the selected Read call
		/// or helper returns.
		/// </summary>
		public object Deserialize6(int key, object obj, ProtoReader protoReader)
		{
			// The switch matches on the full key, not an offset within the block. The numbers here
			// must be the same ones GetKeyImpl hands out from knownTypes.
			switch (key)
			{
				// 768 is the first key of this block, since 6 * 128 = 768. This key goes to a
				// numbered helper, which receives obj uncast, so this switch does no type check
				// for it.
				case 768:
				{
					return _768(obj, protoReader);
				}
				// For a nested message the serializer name joins the outer and inner type names.
				// For example, PBStringExtraConf.PBExtraMsg is read by
				// PBStringExtraConfPBExtraMsgSerializer. The cast must name the nested type
				// through its outer type.
				case 769:
				{
					return global::view.PBStringExtraConfPBExtraMsgSerializer.Read((global::view.PBStringExtraConf.PBExtraMsg)obj, protoReader);
				}
				case 770:
				{
					return global::view.PBViewAbyssInstanceRankSerializer.Read((global::view.PBViewAbyssInstanceRank)obj, protoReader);
				}
				case 771:
				{
					return global::view.PBViewActivityRankSerializer.Read((global::view.PBViewActivityRank)obj, protoReader);
				}
				case 772:
				{
					return global::view.PBViewAllianceSerializer.Read((global::view.PBViewAlliance)obj, protoReader);
				}
				case 773:
				{
					// Keys 773, 775, 784, 792, 802, 826, 842, 843, 846 and 881 go to numbered
					// helpers instead of a Serializer.Read call. Changing how one of those types
					// is read means changing its helper, not this case.
					return _773(obj, protoReader);
				}
				case 774:
				{
					return global::view.PBViewAllianceInstanceSerializer.Read((global::view.PBViewAllianceInstance)obj, protoReader);
				}
				case 775:
				{
					return _775(obj, protoReader);
				}
				case 776:
				{
					return global::view.PBViewAllianceInstanceDropSerializer.Read((global::view.PBViewAllianceInstanceDrop)obj, protoReader);
				}
				case 777:
				{
					return global::view.PBViewAllianceInstanceDropDistrSerializer.Read((global::view.PBViewAllianceInstanceDropDistr)obj, protoReader);
				}
				case 778:
				{
					return global::view.PBViewAllianceInstanceMemberRankSerializer.Read((global::view.PBViewAllianceInstanceMemberRank)obj, protoReader);
				}
				case 779:
				{
					return global::view.PBViewAllianceInstancePersonRankSerializer.Read((global::view.PBViewAllianceInstancePersonRank)obj, protoReader);
				}
				case 780:
				{
					return global::view.PBViewAllianceInstanceRankSerializer.Read((global::view.PBViewAllianceInstanceRank)obj, protoReader);
				}
				case 781:
				{
					return global::view.PBViewAllianceLogSerializer.Read((global::view.PBViewAllianceLog)obj, protoReader);
				}
				case 782:
				{
					return global::view.PBViewAllianceMemberSerializer.Read((global::view.PBViewAllianceMember)obj, protoReader);
				}
				case 783:
				{
					return global::view.PBViewAllianceSimpleSerializer.Read((global::view.PBViewAllianceSimple)obj, protoReader);
				}
				case 784:
				{
					return _784(obj, protoReader);
				}
				case 785:
				{
					return global::view.PBViewArenaPVPSerializer.Read((global::view.PBViewArenaPVP)obj, protoReader);
				}
				case 786:
				{
					return global::view.PBViewArenaRevengeSerializer.Read((global::view.PBViewArenaRevenge)obj, protoReader);
				}
				case 787:
				{
					return global::view.PBViewArmySerializer.Read((global::view.PBViewArmy)obj, protoReader);
				}
				case 788:
				{
					// PBViewArmy is key 787, and its two nested messages take 788 and 789 right
					// after it. Each case still casts to its own nested type, so passing a
					// PBViewArmy under 788 would throw.
					return global::view.PBViewArmyPBViewArmySoldierCountSerializer.Read((global::view.PBViewArmy.PBViewArmySoldierCount)obj, protoReader);
				}
				case 789:
				{
					return global::view.PBViewArmyPBViewArmySoldierLevelSerializer.Read((global::view.PBViewArmy.PBViewArmySoldierLevel)obj, protoReader);
				}
				case 790:
				{
					return global::view.PBViewArtifactFragmentSerializer.Read((global::view.PBViewArtifactFragment)obj, protoReader);
				}
				case 791:
				{
					return global::view.PBViewBuildingSerializer.Read((global::view.PBViewBuilding)obj, protoReader);
				}
				case 792:
				{
					return _792(obj, protoReader);
				}
				case 793:
				{
					return global::view.PBViewBuildingPBViewBuildingProductionSerializer.Read((global::view.PBViewBuilding.PBViewBuildingProduction)obj, protoReader);
				}
				case 794:
				{
					return global::view.PBViewChickenRunEscortSerializer.Read((global::view.PBViewChickenRunEscort)obj, protoReader);
				}
				case 795:
				{
					return global::view.PBViewChickenRunEscortPBSingleEscortSerializer.Read((global::view.PBViewChickenRunEscort.PBSingleEscort)obj, protoReader);
				}
				case 796:
				{
					return global::view.PBViewCreateSerializer.Read((global::view.PBViewCreate)obj, protoReader);
				}
				case 797:
				{
					return global::view.PBViewCrossArenaAttackLayoutSerializer.Read((global::view.PBViewCrossArenaAttackLayout)obj, protoReader);
				}
				case 798:
				{
					return global::view.PBViewCrossArenaDefenseLayoutSerializer.Read((global::view.PBViewCrossArenaDefenseLayout)obj, protoReader);
				}
				case 799:
				{
					return global::view.PBViewCrossArenaHeroGlyphSerializer.Read((global::view.PBViewCrossArenaHeroGlyph)obj, protoReader);
				}
				case 800:
				{
					// Worked example: 800 / 128 = 6 in integer division, so key 800 lands in this
					// block on reads. Serialize sends the same key to Serialize6 on writes.
					return global::view.PBViewCrossArenaHeroInfoSerializer.Read((global::view.PBViewCrossArenaHeroInfo)obj, protoReader);
				}
				case 801:
				{
					return global::view.PBViewCrossArenaInfoSerializer.Read((global::view.PBViewCrossArenaInfo)obj, protoReader);
				}
				case 802:
				{
					return _802(obj, protoReader);
				}
				case 803:
				{
					return global::view.PBViewCrossArenaOpponentSerializer.Read((global::view.PBViewCrossArenaOpponent)obj, protoReader);
				}
				case 804:
				{
					return global::view.PBViewCrossArenaOpponentPBViewCrossArenaUserSimpleSerializer.Read((global::view.PBViewCrossArenaOpponent.PBViewCrossArenaUserSimple)obj, protoReader);
				}
				case 805:
				{
					return global::view.PBViewCrossArenaUpdateSerializer.Read((global::view.PBViewCrossArenaUpdate)obj, protoReader);
				}
				case 806:
				{
					// PBViewCrossArenaUpdate has two separate nested messages, under keys 806 and
					// 807. Each has its own serializer, so the key decides which of the two
					// layouts is read.
					return global::view.PBViewCrossArenaUpdatePBViewCrossArenaUpdateForIncrementSerializer.Read((global::view.PBViewCrossArenaUpdate.PBViewCrossArenaUpdateForIncrement)obj, protoReader);
				}
				case 807:
				{
					return global::view.PBViewCrossArenaUpdatePBViewCrossArenaUpdateForOverrideSerializer.Read((global::view.PBViewCrossArenaUpdate.PBViewCrossArenaUpdateForOverride)obj, protoReader);
				}
				case 808:
				{
					return global::view.PBViewCrossPVPRankItemSerializer.Read((global::view.PBViewCrossPVPRankItem)obj, protoReader);
				}
				case 809:
				{
					return global::view.PBViewCrusadeSerializer.Read((global::view.PBViewCrusade)obj, protoReader);
				}
				case 810:
				{
					// Keys 810 to 813 are the four nested types of PBViewCrusade, whose own key is
					// 809.
					return global::view.PBViewCrusadePBFriendHeroSerializer.Read((global::view.PBViewCrusade.PBFriendHero)obj, protoReader);
				}
				case 811:
				{
					return global::view.PBViewCrusadePBHeroSerializer.Read((global::view.PBViewCrusade.PBHero)obj, protoReader);
				}
				case 812:
				{
					return global::view.PBViewCrusadePBHistoryRewardSerializer.Read((global::view.PBViewCrusade.PBHistoryReward)obj, protoReader);
				}
				case 813:
				{
					return global::view.PBViewCrusadePBOpponentSerializer.Read((global::view.PBViewCrusade.PBOpponent)obj, protoReader);
				}
				case 814:
				{
					return global::view.PBViewDeleteSerializer.Read((global::view.PBViewDelete)obj, protoReader);
				}
				case 815:
				{
					return global::view.PBViewEquipSerializer.Read((global::view.PBViewEquip)obj, protoReader);
				}
				case 816:
				{
					return global::view.PBViewEquipFragmentSerializer.Read((global::view.PBViewEquipFragment)obj, protoReader);
				}
				case 817:
				{
					return global::view.PBViewFriendGiftSerializer.Read((global::view.PBViewFriendGift)obj, protoReader);
				}
				case 818:
				{
					return global::view.PBViewFriendInviteSerializer.Read((global::view.PBViewFriendInvite)obj, protoReader);
				}
				case 819:
				{
					return global::view.PBViewFriendRelationSerializer.Read((global::view.PBViewFriendRelation)obj, protoReader);
				}
				case 820:
				{
					return global::view.PBViewGemSerializer.Read((global::view.PBViewGem)obj, protoReader);
				}
				case 821:
				{
					return global::view.PBViewGemFragmentSerializer.Read((global::view.PBViewGemFragment)obj, protoReader);
				}
				case 822:
				{
					return global::view.PBViewGlobalNotificationSerializer.Read((global::view.PBViewGlobalNotification)obj, protoReader);
				}
				case 823:
				{
					return global::view.PBViewGlyphSerializer.Read((global::view.PBViewGlyph)obj, protoReader);
				}
				case 824:
				{
					return global::view.PBViewGlyphFragmentSerializer.Read((global::view.PBViewGlyphFragment)obj, protoReader);
				}
				case 825:
				{
					return global::view.PBViewHelpLayoutSerializer.Read((global::view.PBViewHelpLayout)obj, protoReader);
				}
				case 826:
				{
					return _826(obj, protoReader);
				}
				case 827:
				{
					return global::view.PBViewHelpUserInfoSerializer.Read((global::view.PBViewHelpUserInfo)obj, protoReader);
				}
				case 828:
				{
					return global::view.PBViewHeroSerializer.Read((global::view.PBViewHero)obj, protoReader);
				}
				case 829:
				{
					return global::view.PBViewHeroArtifactSerializer.Read((global::view.PBViewHeroArtifact)obj, protoReader);
				}
				case 830:
				{
					return global::view.PBViewHeroSimpleSerializer.Read((global::view.PBViewHeroSimple)obj, protoReader);
				}
				case 831:
				{
					return global::view.PBViewHomeLayoutSerializer.Read((global::view.PBViewHomeLayout)obj, protoReader);
				}
				case 832:
				{
					return global::view.PBViewHostSerializer.Read((global::view.PBViewHost)obj, protoReader);
				}
				case 833:
				{
					return global::view.PBViewInstanceSerializer.Read((global::view.PBViewInstance)obj, protoReader);
				}
				case 834:
				{
					return global::view.PBViewItemSerializer.Read((global::view.PBViewItem)obj, protoReader);
				}
				case 835:
				{
					return global::view.PBViewLayoutSerializer.Read((global::view.PBViewLayout)obj, protoReader);
				}
				case 836:
				{
					return global::view.PBViewMailTransferContentSerializer.Read((global::view.PBViewMailTransferContent)obj, protoReader);
				}
				case 837:
				{
					// Two different nested types are named Pair: PBViewMailTransferContent.Pair
					// under 837 and PBViewNotification.Pair under 841. The outer-qualified cast
					// keeps the two keys from being interchangeable.
					return global::view.PBViewMailTransferContentPairSerializer.Read((global::view.PBViewMailTransferContent.Pair)obj, protoReader);
				}
				case 838:
				{
					return global::view.PBViewMailTransferContentStorageContentSerializer.Read((global::view.PBViewMailTransferContent.StorageContent)obj, protoReader);
				}
				case 839:
				{
					return global::view.PBViewMonthCardSerializer.Read((global::view.PBViewMonthCard)obj, protoReader);
				}
				case 840:
				{
					return global::view.PBViewNotificationSerializer.Read((global::view.PBViewNotification)obj, protoReader);
				}
				case 841:
				{
					return global::view.PBViewNotificationPairSerializer.Read((global::view.PBViewNotification.Pair)obj, protoReader);
				}
				case 842:
				{
					// 842 and 843 are consecutive helper keys placed between the generated reads
					// for 841 and 844.
					return _842(obj, protoReader);
				}
				case 843:
				{
					return _843(obj, protoReader);
				}
				case 844:
				{
					return global::view.PBViewNotificationPBViewNotificationDataSerializer.Read((global::view.PBViewNotification.PBViewNotificationData)obj, protoReader);
				}
				case 845:
				{
					return global::view.PBViewPVPOpponentSerializer.Read((global::view.PBViewPVPOpponent)obj, protoReader);
				}
				case 846:
				{
					return _846(obj, protoReader);
				}
				case 847:
				{
					return global::view.PBViewPVPRankItemSerializer.Read((global::view.PBViewPVPRankItem)obj, protoReader);
				}
				case 848:
				{
					return global::view.PBViewPVPSimpleSerializer.Read((global::view.PBViewPVPSimple)obj, protoReader);
				}
				case 849:
				{
					return global::view.PBViewRaidInstanceSerializer.Read((global::view.PBViewRaidInstance)obj, protoReader);
				}
				case 850:
				{
					return global::view.PBViewRankItemSerializer.Read((global::view.PBViewRankItem)obj, protoReader);
				}
				case 851:
				{
					return global::view.PBViewRewardSerializer.Read((global::view.PBViewReward)obj, protoReader);
				}
				case 852:
				{
					return global::view.PBViewServerSerializer.Read((global::view.PBViewServer)obj, protoReader);
				}
				case 853:
				{
					return global::view.PBViewSingleRaidInstanceSerializer.Read((global::view.PBViewSingleRaidInstance)obj, protoReader);
				}
				case 854:
				{
					return global::view.PBViewSoldierLevelSerializer.Read((global::view.PBViewSoldierLevel)obj, protoReader);
				}
				case 855:
				{
					return global::view.PBViewSoulFragmentSerializer.Read((global::view.PBViewSoulFragment)obj, protoReader);
				}
				case 856:
				{
					return global::view.PBViewStarChestSerializer.Read((global::view.PBViewStarChest)obj, protoReader);
				}
				case 857:
				{
					return global::view.PBViewTimeZoneSerializer.Read((global::view.PBViewTimeZone)obj, protoReader);
				}
				case 858:
				{
					return global::view.PBViewTopRankSerializer.Read((global::view.PBViewTopRank)obj, protoReader);
				}
				case 859:
				{
					return global::view.PBViewUpdateSerializer.Read((global::view.PBViewUpdate)obj, protoReader);
				}
				case 860:
				{
					return global::view.PBViewUserSerializer.Read((global::view.PBViewUser)obj, protoReader);
				}
				case 861:
				{
					return global::view.PBViewUserAbyssInstanceSerializer.Read((global::view.PBViewUserAbyssInstance)obj, protoReader);
				}
				case 862:
				{
					return global::view.PBViewUserAbyssLevelSerializer.Read((global::view.PBViewUserAbyssLevel)obj, protoReader);
				}
				case 863:
				{
					return global::view.PBViewUserAccountSerializer.Read((global::view.PBViewUserAccount)obj, protoReader);
				}
				case 864:
				{
					return global::view.PBViewUserAccountNewSerializer.Read((global::view.PBViewUserAccountNew)obj, protoReader);
				}
				case 865:
				{
					return global::view.PBViewUserActivitySerializer.Read((global::view.PBViewUserActivity)obj, protoReader);
				}
				case 866:
				{
					return global::view.PBViewUserActivityPBActivityOtherViewSerializer.Read((global::view.PBViewUserActivity.PBActivityOtherView)obj, protoReader);
				}
				case 867:
				{
					return global::view.PBViewUserActivityPBUserExtendDataSerializer.Read((global::view.PBViewUserActivity.PBUserExtendData)obj, protoReader);
				}
				case 868:
				{
					// This type is nested three levels deep, and its serializer name concatenates
					// all three type names in order.
					return global::view.PBViewUserActivityPBUserExtendDataPBUserActivityEntrySerializer.Read((global::view.PBViewUserActivity.PBUserExtendData.PBUserActivityEntry)obj, protoReader);
				}
				case 869:
				{
					return global::view.PBViewUserAltarSerializer.Read((global::view.PBViewUserAltar)obj, protoReader);
				}
				case 870:
				{
					return global::view.PBViewUserArtifactSkillSerializer.Read((global::view.PBViewUserArtifactSkill)obj, protoReader);
				}
				case 871:
				{
					return global::view.PBViewUserBagSerializer.Read((global::view.PBViewUserBag)obj, protoReader);
				}
				case 872:
				{
					return global::view.PBViewUserBagItemSerializer.Read((global::view.PBViewUserBagItem)obj, protoReader);
				}
				case 873:
				{
					return global::view.PBViewUserBlackMarkerSerializer.Read((global::view.PBViewUserBlackMarker)obj, protoReader);
				}
				case 874:
				{
					return global::view.PBViewUserBuyRecordSerializer.Read((global::view.PBViewUserBuyRecord)obj, protoReader);
				}
				case 875:
				{
					return global::view.PBViewUserCrusadeShopSerializer.Read((global::view.PBViewUserCrusadeShop)obj, protoReader);
				}
				case 876:
				{
					return global::view.PBViewUserDailyTaskSerializer.Read((global::view.PBViewUserDailyTask)obj, protoReader);
				}
				case 877:
				{
					return global::view.PBViewUserEnemyAttackSerializer.Read((global::view.PBViewUserEnemyAttack)obj, protoReader);
				}
				case 878:
				{
					return global::view.PBViewUserGemShopSerializer.Read((global::view.PBViewUserGemShop)obj, protoReader);
				}
				case 879:
				{
					return global::view.PBViewUserGlyphShopSerializer.Read((global::view.PBViewUserGlyphShop)obj, protoReader);
				}
				case 880:
				{
					return global::view.PBViewUserGuideSerializer.Read((global::view.PBViewUserGuide)obj, protoReader);
				}
				case 881:
				{
					// Key 881 is the last key in this block routed to a numbered helper rather
					// than a Read call.
					return _881(obj, protoReader);
				}
				case 882:
				{
					return global::view.PBViewUserHeroPowerRankSerializer.Read((global::view.PBViewUserHeroPowerRank)obj, protoReader);
				}
				case 883:
				{
					return global::view.PBViewUserHerosSimpleSerializer.Read((global::view.PBViewUserHerosSimple)obj, protoReader);
				}
				case 884:
				{
					return global::view.PBViewUserLoopRewardSerializer.Read((global::view.PBViewUserLoopReward)obj, protoReader);
				}
				case 885:
				{
					return global::view.PBViewUserLoopRewardRewardArraySerializer.Read((global::view.PBViewUserLoopReward.RewardArray)obj, protoReader);
				}
				case 886:
				{
					return global::view.PBViewUserMysteryBoxSerializer.Read((global::view.PBViewUserMysteryBox)obj, protoReader);
				}
				case 887:
				{
					return global::view.PBViewUserMysteryItemSerializer.Read((global::view.PBViewUserMysteryItem)obj, protoReader);
				}
				case 888:
				{
					return global::view.PBViewUserNewerTaskSerializer.Read((global::view.PBViewUserNewerTask)obj, protoReader);
				}
				case 889:
				{
					return global::view.PBViewUserOpenServerAttrSerializer.Read((global::view.PBViewUserOpenServerAttr)obj, protoReader);
				}
				case 890:
				{
					return global::view.PBViewUserRewardSerializer.Read((global::view.PBViewUserReward)obj, protoReader);
				}
				case 891:
				{
					return global::view.PBViewUserRuneSerializer.Read((global::view.PBViewUserRune)obj, protoReader);
				}
				case 892:
				{
					return global::view.PBViewUserServerInfoSerializer.Read((global::view.PBViewUserServerInfo)obj, protoReader);
				}
				case 893:
				{
					return global::view.PBViewUserSimpleSerializer.Read((global::view.PBViewUserSimple)obj, protoReader);
				}
				case 894:
				{
					return global::view.PBViewUserTaskSerializer.Read((global::view.PBViewUserTask)obj, protoReader);
				}
				case 895:
				{
					// 895 = 7 * 128 - 1, the last key of the sixth block. The next key, 896, is
					// handled by Deserialize7.
					return global::view.PBViewUserTaskFinishDataSerializer.Read((global::view.PBViewUserTaskFinishData)obj, protoReader);
				}
			}
			// Reached for any key outside 768 to 895. It returns null without touching
			// protoReader, so no input is consumed for an unmatched key.
			return null;
		}
		
		/// <summary>
		/// Covers only the first six keys of the seventh block, 896 through 901, where 896 = 7 *
		/// 128. Keys 902 to 1023 fall through to null here, although Serialize would still route
		/// them to Serialize7.
		/// </summary>
		public object Deserialize7(int key, object obj, ProtoReader protoReader)
		{
			switch (key)
			{
				case 896:
				{
					return global::view.PBViewUserTavernSerializer.Read((global::view.PBViewUserTavern)obj, protoReader);
				}
				case 897:
				{
					return global::view.PBViewUserTechSerializer.Read((global::view.PBViewUserTech)obj, protoReader);
				}
				case 898:
				{
					// PBViewUserTech.PBViewTechLevel takes the key right after its outer type,
					// 897, and uses the joined serializer name.
					return global::view.PBViewUserTechPBViewTechLevelSerializer.Read((global::view.PBViewUserTech.PBViewTechLevel)obj, protoReader);
				}
				case 899:
				{
					return global::view.PBViewUserVipSerializer.Read((global::view.PBViewUserVip)obj, protoReader);
				}
				case 900:
				{
					return global::view.PBViewZoneSerializer.Read((global::view.PBViewZone)obj, protoReader);
				}
				case 901:
				{
					// 901 is the highest key this method reads, matching the top of the range that
					// Serialize sends to Serialize7 for the types listed here.
					return global::view.PBWarPlayerInfoSerializer.Read((global::view.PBWarPlayerInfo)obj, protoReader);
				}
			}
			// Any other key returns null and leaves the reader where it was.
			return null;
		}
		
		/// <summary>
		/// Overrides the TypeModel hook that maps a CLR type to this model's integer key. The
		/// lookup is an exact Type match in the static knownTypes map, so a subclass that is not
		/// itself registered gets -1 even when its base type has a key. The -1 result reports that
		/// this model has no key for the type, so no Serialize or Deserialize case will be chosen
		/// for it.
		/// </summary>
		protected override int GetKeyImpl(Type type)
		{
			// TryGetValue always assigns the out value: the stored key on a hit, or 0 on a miss.
			// The miss branch returns before that 0 could be used.
			int key;
			if (!DataModelSerializer.knownTypes.TryGetValue(type, out key))
			{
				// A missing type yields -1 instead of an exception, so callers must check for -1
				// before using the value as a dispatch key.
				return -1;
			}
			// The key is returned unchanged. Serialize and the Deserialize blocks then split it by
			// 128 themselves.
			return key;
		}
		
		/// <summary>
		/// Dispatches a write by key block. key / 128 uses integer division, so key 800 gives 6 and
		/// goes to Serialize6, and key 901 gives 7 and goes to Serialize7. Each block method
		/// receives the full key and protoWriter unchanged, so it switches on the same numbers
		/// GetKeyImpl returns.
		/// </summary>
		protected override void Serialize(int key, object obj, ProtoWriter protoWriter)
		{
			// Dividing by 128 keeps each block method's switch to at most 128 cases: block n holds
			// keys n * 128 through n * 128 + 127.
			switch (key / 128)
			{
				case 0:
				{
					// Block 0 takes keys 0 to 127.
					Serialize0(key, obj, protoWriter);
					break;
				}
				case 1:
				{
					Serialize1(key, obj, protoWriter);
					break;
				}
				case 2:
				{
					Serialize2(key, obj, protoWriter);
					break;
				}
				case 3:
				{
					Serialize3(key, obj, protoWriter);
					break;
				}
				case 4:
				{
					Serialize4(key, obj, protoWriter);
					break;
				}
				case 5:
				{
					Serialize5(key, obj, protoWriter);
					break;
				}
				case 6:
				{
					Serialize6(key, obj, protoWriter);
					break;
				}
				case 7:
				{
					// Block 7 takes keys 896 to 1023. The highest key read back in this file is
					// 901.
					Serialize7(key, obj, protoWriter);
					break;
				}
				// Keys of 1024 and above end here. Nothing is written for the object and no
				// exception is raised, so such a key produces no output at all.
				default:
				{
					break;
				}
			}
		}
	}
}
