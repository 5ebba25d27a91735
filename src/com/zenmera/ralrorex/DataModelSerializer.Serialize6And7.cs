/*
 * Writes one protobuf-net message or enum value chosen by a numeric type key. Serialize6 and
 * Serialize7 each switch on the key, cast the boxed obj to the matching type from the root view
 * namespace, and pass it with the same ProtoWriter to that type's static Write. Neither method
 * keeps state or returns a value, and a key that neither switch matches writes nothing and raises
 * no error. Serialize6 covers keys 768 to 895 and Serialize7 covers 896 to 901. The keys rise by
 * one in a case-insensitive sort of the type names, with each nested type placed directly after
 * its parent.
 */
namespace com.zenmera.ralrorex

{
  using ProtoBuf;

  using ProtoBuf.Meta;

  using ProtoBuf.Serializers;



  public sealed partial class DataModelSerializer : TypeModel {

            /// <summary>
            /// Handles keys 768 to 895, which is 6×128 up to 7×128−1, the full block of 128 keys
            /// for this method. The caller must pair each key with an object of the type bound to
            /// it. A mismatched object makes the cast throw InvalidCastException before anything
            /// reaches protoWriter, and the exception propagates out.
            /// </summary>
            public void Serialize6(int key, object obj, ProtoWriter protoWriter) {

                // Every case ends in return, so only the matching case runs. Control reaches the
                // end of the switch only for a key outside 768 to 895, and the method then returns
                // having written nothing, so a key passed to the wrong method is dropped without
                // notice.
                switch (key) {

                   // The first two keys belong to types nested in PBStringExtraConf, which sort
                   // before every PBView name because S comes before V.
                   case 768:  

                     // Enum keys cast twice. First (int)obj unboxes, which accepts a boxed int or
                     // a boxed enum whose underlying type is int. Then the int is converted to the
                     // enum, which succeeds even for numbers that match no named member. A boxed
                     // value of any other type, such as a long, throws InvalidCastException here.
                     view.PBStringExtraConfPBExtraL10nSerializer.Write((global::view.PBStringExtraConf.PBExtraL10n)((int)obj), protoWriter); 

                     return;

                   case 769:  

                     // PBExtraMsg is a message type nested in the same parent, so unlike key 768
                     // it takes a single direct cast with no int step.
                     view.PBStringExtraConfPBExtraMsgSerializer.Write((global::view.PBStringExtraConf.PBExtraMsg)obj, protoWriter); 

                     return;

                   case 770:  

                     view.PBViewAbyssInstanceRankSerializer.Write((global::view.PBViewAbyssInstanceRank)obj, protoWriter); 

                     return;

                   case 771:  

                     // Casts use global::view, so they always name the root-level view namespace.
                     // The serializer classes are written as view.X and are looked up from the
                     // enclosing namespace outward. A view namespace added under an enclosing
                     // namespace would therefore capture the serializer names but not the casts.
                     view.PBViewActivityRankSerializer.Write((global::view.PBViewActivityRank)obj, protoWriter); 

                     return;

                   case 772:  

                     // PBViewAlliance at 772 is followed at once by its nested enum at 773, and
                     // only then by PBViewAllianceInstance at 774. The joined name
                     // PBViewAlliancePBAllianceTitle would sort after PBViewAllianceInstance, so
                     // nested types are ordered under their parent, not by the joined name.
                     view.PBViewAllianceSerializer.Write((global::view.PBViewAlliance)obj, protoWriter); 

                     return;

                   case 773:  

                     // Each serializer name joins the parent and nested names and adds Serializer,
                     // so PBViewAlliance plus PBAllianceTitle gives
                     // PBViewAlliancePBAllianceTitleSerializer.
                     view.PBViewAlliancePBAllianceTitleSerializer.Write((global::view.PBViewAlliance.PBAllianceTitle)((int)obj), protoWriter); 

                     return;

                   case 774:  

                     view.PBViewAllianceInstanceSerializer.Write((global::view.PBViewAllianceInstance)obj, protoWriter); 

                     return;

                   case 775:  

                     view.PBViewAllianceInstancePBAllianceInstanceStatusSerializer.Write((global::view.PBViewAllianceInstance.PBAllianceInstanceStatus)((int)obj), protoWriter); 

                     return;

                   case 776:  

                     // PBViewAllianceInstanceDrop at 776 comes before
                     // PBViewAllianceInstanceDropDistr at 777 because a name that is a prefix of
                     // another sorts first. The same holds for PBViewUserTask and
                     // PBViewUserTaskFinishData at 894 and 895.
                     view.PBViewAllianceInstanceDropSerializer.Write((global::view.PBViewAllianceInstanceDrop)obj, protoWriter); 

                     return;

                   case 777:  

                     view.PBViewAllianceInstanceDropDistrSerializer.Write((global::view.PBViewAllianceInstanceDropDistr)obj, protoWriter); 

                     return;

                   case 778:  

                     view.PBViewAllianceInstanceMemberRankSerializer.Write((global::view.PBViewAllianceInstanceMemberRank)obj, protoWriter); 

                     return;

                   case 779:  

                     view.PBViewAllianceInstancePersonRankSerializer.Write((global::view.PBViewAllianceInstancePersonRank)obj, protoWriter); 

                     return;
                   case 780:  
                     view.PBViewAllianceInstanceRankSerializer.Write((global::view.PBViewAllianceInstanceRank)obj, protoWriter); 
                     return;
                   case 781:  
                     view.PBViewAllianceLogSerializer.Write((global::view.PBViewAllianceLog)obj, protoWriter); 
                     return;
                   case 782:  
                     view.PBViewAllianceMemberSerializer.Write((global::view.PBViewAllianceMember)obj, protoWriter); 
                     return;
                   case 783:  
                     view.PBViewAllianceSimpleSerializer.Write((global::view.PBViewAllianceSimple)obj, protoWriter); 
                     return;
                   case 784:  
                     // This nested enum is named AllianceWarStatus, without the PB prefix, and the
                     // serializer name still follows the parent-plus-nested rule:
                     // PBViewAllianceSimpleAllianceWarStatusSerializer.
                     view.PBViewAllianceSimpleAllianceWarStatusSerializer.Write((global::view.PBViewAllianceSimple.AllianceWarStatus)((int)obj), protoWriter); 
                     return;
                   case 785:  
                     view.PBViewArenaPVPSerializer.Write((global::view.PBViewArenaPVP)obj, protoWriter); 
                     return;
                   case 786:  
                     view.PBViewArenaRevengeSerializer.Write((global::view.PBViewArenaRevenge)obj, protoWriter); 
                     return;
                   case 787:  
                     view.PBViewArmySerializer.Write((global::view.PBViewArmy)obj, protoWriter); 
                     return;
                   case 788:  
                     // The nested name PBViewArmySoldierCount repeats its parent's name, so
                     // PBViewArmy appears twice in the joined serializer name. A search for
                     // PBViewArmySoldierCountSerializer alone would not find it.
                     view.PBViewArmyPBViewArmySoldierCountSerializer.Write((global::view.PBViewArmy.PBViewArmySoldierCount)obj, protoWriter); 
                     return;
                   case 789:  
                     view.PBViewArmyPBViewArmySoldierLevelSerializer.Write((global::view.PBViewArmy.PBViewArmySoldierLevel)obj, protoWriter); 
                     return;
                   case 790:  
                     view.PBViewArtifactFragmentSerializer.Write((global::view.PBViewArtifactFragment)obj, protoWriter); 
                     return;
                   case 791:  
                     view.PBViewBuildingSerializer.Write((global::view.PBViewBuilding)obj, protoWriter); 
                     return;
                   case 792:  
                     view.PBViewBuildingPBProduceTypeSerializer.Write((global::view.PBViewBuilding.PBProduceType)((int)obj), protoWriter); 
                     return;
                   case 793:  
                     view.PBViewBuildingPBViewBuildingProductionSerializer.Write((global::view.PBViewBuilding.PBViewBuildingProduction)obj, protoWriter); 
                     return;
                   case 794:  
                     view.PBViewChickenRunEscortSerializer.Write((global::view.PBViewChickenRunEscort)obj, protoWriter); 
                     return;
                   case 795:  
                     view.PBViewChickenRunEscortPBSingleEscortSerializer.Write((global::view.PBViewChickenRunEscort.PBSingleEscort)obj, protoWriter); 
                     return;
                   case 796:  
                     view.PBViewCreateSerializer.Write((global::view.PBViewCreate)obj, protoWriter); 
                     return;
                   case 797:  
                     view.PBViewCrossArenaAttackLayoutSerializer.Write((global::view.PBViewCrossArenaAttackLayout)obj, protoWriter); 
                     return;
                   case 798:  
                     view.PBViewCrossArenaDefenseLayoutSerializer.Write((global::view.PBViewCrossArenaDefenseLayout)obj, protoWriter); 
                     return;
                   case 799:  
                     view.PBViewCrossArenaHeroGlyphSerializer.Write((global::view.PBViewCrossArenaHeroGlyph)obj, protoWriter); 
                     return;
                   case 800:  
                     view.PBViewCrossArenaHeroInfoSerializer.Write((global::view.PBViewCrossArenaHeroInfo)obj, protoWriter); 
                     return;
                   case 801:  
                     view.PBViewCrossArenaInfoSerializer.Write((global::view.PBViewCrossArenaInfo)obj, protoWriter); 
                     return;
                   case 802:  
                     view.PBViewCrossArenaInfoPBCrossArenaStatusSerializer.Write((global::view.PBViewCrossArenaInfo.PBCrossArenaStatus)((int)obj), protoWriter); 
                     return;
                   case 803:  
                     view.PBViewCrossArenaOpponentSerializer.Write((global::view.PBViewCrossArenaOpponent)obj, protoWriter); 
                     return;
                   case 804:  
                     // Nested message types get keys of their own, just like top-level ones. Key
                     // 804 selects the type nested in PBViewCrossArenaOpponent, not the opponent
                     // type itself, which is at 803.
                     view.PBViewCrossArenaOpponentPBViewCrossArenaUserSimpleSerializer.Write((global::view.PBViewCrossArenaOpponent.PBViewCrossArenaUserSimple)obj, protoWriter); 
                     return;
                   case 805:  
                     view.PBViewCrossArenaUpdateSerializer.Write((global::view.PBViewCrossArenaUpdate)obj, protoWriter); 
                     return;
                   case 806:  
                     view.PBViewCrossArenaUpdatePBViewCrossArenaUpdateForIncrementSerializer.Write((global::view.PBViewCrossArenaUpdate.PBViewCrossArenaUpdateForIncrement)obj, protoWriter); 
                     return;
                   case 807:  
                     // The keys run with no gaps. If this order is kept, a new type that sorts
                     // between existing ones shifts every later key up by one, and the type now at
                     // 895 would move to 896 and need a case in Serialize7.
                     view.PBViewCrossArenaUpdatePBViewCrossArenaUpdateForOverrideSerializer.Write((global::view.PBViewCrossArenaUpdate.PBViewCrossArenaUpdateForOverride)obj, protoWriter); 
                     return;
                   case 808:  
                     view.PBViewCrossPVPRankItemSerializer.Write((global::view.PBViewCrossPVPRankItem)obj, protoWriter); 
                     return;
                   case 809:  
                     view.PBViewCrusadeSerializer.Write((global::view.PBViewCrusade)obj, protoWriter); 
                     return;
                   case 810:  
                     view.PBViewCrusadePBFriendHeroSerializer.Write((global::view.PBViewCrusade.PBFriendHero)obj, protoWriter); 
                     return;
                   case 811:  
                     view.PBViewCrusadePBHeroSerializer.Write((global::view.PBViewCrusade.PBHero)obj, protoWriter); 
                     return;
                   case 812:  
                     view.PBViewCrusadePBHistoryRewardSerializer.Write((global::view.PBViewCrusade.PBHistoryReward)obj, protoWriter); 
                     return;
                   case 813:  
                     view.PBViewCrusadePBOpponentSerializer.Write((global::view.PBViewCrusade.PBOpponent)obj, protoWriter); 
                     return;
                   case 814:  
                     view.PBViewDeleteSerializer.Write((global::view.PBViewDelete)obj, protoWriter); 
                     return;
                   case 815:  
                     view.PBViewEquipSerializer.Write((global::view.PBViewEquip)obj, protoWriter); 
                     return;
                   case 816:  
                     view.PBViewEquipFragmentSerializer.Write((global::view.PBViewEquipFragment)obj, protoWriter); 
                     return;
                   case 817:  
                     view.PBViewFriendGiftSerializer.Write((global::view.PBViewFriendGift)obj, protoWriter); 
                     return;
                   case 818:  
                     view.PBViewFriendInviteSerializer.Write((global::view.PBViewFriendInvite)obj, protoWriter); 
                     return;
                   case 819:  
                     view.PBViewFriendRelationSerializer.Write((global::view.PBViewFriendRelation)obj, protoWriter); 
                     return;
                   case 820:  
                     view.PBViewGemSerializer.Write((global::view.PBViewGem)obj, protoWriter); 
                     return;
                   case 821:  
                     view.PBViewGemFragmentSerializer.Write((global::view.PBViewGemFragment)obj, protoWriter); 
                     return;
                   case 822:  
                     view.PBViewGlobalNotificationSerializer.Write((global::view.PBViewGlobalNotification)obj, protoWriter); 
                     return;
                   case 823:  
                     view.PBViewGlyphSerializer.Write((global::view.PBViewGlyph)obj, protoWriter); 
                     return;
                   case 824:  
                     view.PBViewGlyphFragmentSerializer.Write((global::view.PBViewGlyphFragment)obj, protoWriter); 
                     return;
                   case 825:  
                     view.PBViewHelpLayoutSerializer.Write((global::view.PBViewHelpLayout)obj, protoWriter); 
                     return;
                   case 826:  
                     // PBHelpStatus sits at 826, between PBViewHelpLayout and PBViewHelpUserInfo,
                     // because it is nested in PBViewHelpLayout.
                     view.PBViewHelpLayoutPBHelpStatusSerializer.Write((global::view.PBViewHelpLayout.PBHelpStatus)((int)obj), protoWriter); 
                     return;
                   case 827:  
                     view.PBViewHelpUserInfoSerializer.Write((global::view.PBViewHelpUserInfo)obj, protoWriter); 
                     return;
                   case 828:  
                     view.PBViewHeroSerializer.Write((global::view.PBViewHero)obj, protoWriter); 
                     return;
                   case 829:  
                     view.PBViewHeroArtifactSerializer.Write((global::view.PBViewHeroArtifact)obj, protoWriter); 
                     return;
                   case 830:  
                     view.PBViewHeroSimpleSerializer.Write((global::view.PBViewHeroSimple)obj, protoWriter); 
                     return;
                   case 831:  
                     view.PBViewHomeLayoutSerializer.Write((global::view.PBViewHomeLayout)obj, protoWriter); 
                     return;
                   case 832:  
                     view.PBViewHostSerializer.Write((global::view.PBViewHost)obj, protoWriter); 
                     return;
                   case 833:  
                     view.PBViewInstanceSerializer.Write((global::view.PBViewInstance)obj, protoWriter); 
                     return;
                   case 834:  
                     view.PBViewItemSerializer.Write((global::view.PBViewItem)obj, protoWriter); 
                     return;
                   case 835:  
                     view.PBViewLayoutSerializer.Write((global::view.PBViewLayout)obj, protoWriter); 
                     return;
                   case 836:  
                     view.PBViewMailTransferContentSerializer.Write((global::view.PBViewMailTransferContent)obj, protoWriter); 
                     return;
                   case 837:  
                     // Two different nested types are both named Pair: this one under
                     // PBViewMailTransferContent at 837, and another under PBViewNotification at
                     // 841. Only the parent in the cast and the serializer name tells them apart,
                     // so the key, not the short name, decides which writer runs.
                     view.PBViewMailTransferContentPairSerializer.Write((global::view.PBViewMailTransferContent.Pair)obj, protoWriter); 
                     return;
                   case 838:  
                     view.PBViewMailTransferContentStorageContentSerializer.Write((global::view.PBViewMailTransferContent.StorageContent)obj, protoWriter); 
                     return;
                   case 839:  
                     view.PBViewMonthCardSerializer.Write((global::view.PBViewMonthCard)obj, protoWriter); 
                     return;
                   case 840:  
                     view.PBViewNotificationSerializer.Write((global::view.PBViewNotification)obj, protoWriter); 
                     return;
                   case 841:  
                     view.PBViewNotificationPairSerializer.Write((global::view.PBViewNotification.Pair)obj, protoWriter); 
                     return;
                   case 842:  
                     // Pair at 841 comes before PBNotificationKey at 842, which matches a
                     // case-insensitive order. In an ordinal comparison, uppercase B (66) sorts
                     // before lowercase a (97), which would put PBNotificationKey first.
                     view.PBViewNotificationPBNotificationKeySerializer.Write((global::view.PBViewNotification.PBNotificationKey)((int)obj), protoWriter); 
                     return;
                   case 843:  
                     // PBViewNotification's nested types take four consecutive keys, 841 to 844.
                     // The two enums, PBNotificationKey and PBNotificationType, sit between two
                     // message types, and each enum goes through its own serializer.
                     view.PBViewNotificationPBNotificationTypeSerializer.Write((global::view.PBViewNotification.PBNotificationType)((int)obj), protoWriter); 
                     return;
                   case 844:  
                     view.PBViewNotificationPBViewNotificationDataSerializer.Write((global::view.PBViewNotification.PBViewNotificationData)obj, protoWriter); 
                     return;
                   case 845:  
                     view.PBViewPVPOpponentSerializer.Write((global::view.PBViewPVPOpponent)obj, protoWriter); 
                     return;
                   case 846:  
                     view.PBViewPVPOpponentPBGrabProbSerializer.Write((global::view.PBViewPVPOpponent.PBGrabProb)((int)obj), protoWriter); 
                     return;
                   case 847:  
                     view.PBViewPVPRankItemSerializer.Write((global::view.PBViewPVPRankItem)obj, protoWriter); 
                     return;
                   case 848:  
                     view.PBViewPVPSimpleSerializer.Write((global::view.PBViewPVPSimple)obj, protoWriter); 
                     return;
                   case 849:  
                     view.PBViewRaidInstanceSerializer.Write((global::view.PBViewRaidInstance)obj, protoWriter); 
                     return;
                   case 850:  
                     view.PBViewRankItemSerializer.Write((global::view.PBViewRankItem)obj, protoWriter); 
                     return;
                   case 851:  
                     view.PBViewRewardSerializer.Write((global::view.PBViewReward)obj, protoWriter); 
                     return;
                   case 852:  
                     view.PBViewServerSerializer.Write((global::view.PBViewServer)obj, protoWriter); 
                     return;
                   case 853:  
                     view.PBViewSingleRaidInstanceSerializer.Write((global::view.PBViewSingleRaidInstance)obj, protoWriter); 
                     return;
                   case 854:  
                     view.PBViewSoldierLevelSerializer.Write((global::view.PBViewSoldierLevel)obj, protoWriter); 
                     return;
                   case 855:  
                     view.PBViewSoulFragmentSerializer.Write((global::view.PBViewSoulFragment)obj, protoWriter); 
                     return;
                   case 856:  
                     view.PBViewStarChestSerializer.Write((global::view.PBViewStarChest)obj, protoWriter); 
                     return;
                   case 857:  
                     view.PBViewTimeZoneSerializer.Write((global::view.PBViewTimeZone)obj, protoWriter); 
                     return;
                   case 858:  
                     view.PBViewTopRankSerializer.Write((global::view.PBViewTopRank)obj, protoWriter); 
                     return;
                   case 859:  
                     view.PBViewUpdateSerializer.Write((global::view.PBViewUpdate)obj, protoWriter); 
                     return;
                   case 860:  
                     view.PBViewUserSerializer.Write((global::view.PBViewUser)obj, protoWriter); 
                     return;
                   case 861:  
                     view.PBViewUserAbyssInstanceSerializer.Write((global::view.PBViewUserAbyssInstance)obj, protoWriter); 
                     return;
                   case 862:  
                     view.PBViewUserAbyssLevelSerializer.Write((global::view.PBViewUserAbyssLevel)obj, protoWriter); 
                     return;
                   case 863:  
                     view.PBViewUserAccountSerializer.Write((global::view.PBViewUserAccount)obj, protoWriter); 
                     return;
                   case 864:  
                     view.PBViewUserAccountNewSerializer.Write((global::view.PBViewUserAccountNew)obj, protoWriter); 
                     return;
                   case 865:  
                     view.PBViewUserActivitySerializer.Write((global::view.PBViewUserActivity)obj, protoWriter); 
                     return;
                   case 866:  
                     view.PBViewUserActivityPBActivityOtherViewSerializer.Write((global::view.PBViewUserActivity.PBActivityOtherView)obj, protoWriter); 
                     return;
                   case 867:  
                     view.PBViewUserActivityPBUserExtendDataSerializer.Write((global::view.PBViewUserActivity.PBUserExtendData)obj, protoWriter); 
                     return;
                   case 868:  
                     // Nesting here is two levels deep. PBUserActivityEntry lives inside
                     // PBUserExtendData, which lives inside PBViewUserActivity, and all three
                     // names are joined in the serializer name. Its key, 868, follows its parent
                     // at 867. That parent comes after its sibling PBActivityOtherView at 866 and
                     // its own parent at 865.
                     view.PBViewUserActivityPBUserExtendDataPBUserActivityEntrySerializer.Write((global::view.PBViewUserActivity.PBUserExtendData.PBUserActivityEntry)obj, protoWriter); 
                     return;
                   case 869:  
                     view.PBViewUserAltarSerializer.Write((global::view.PBViewUserAltar)obj, protoWriter); 
                     return;
                   case 870:  
                     view.PBViewUserArtifactSkillSerializer.Write((global::view.PBViewUserArtifactSkill)obj, protoWriter); 
                     return;
                   case 871:  
                     view.PBViewUserBagSerializer.Write((global::view.PBViewUserBag)obj, protoWriter); 
                     return;
                   case 872:  
                     view.PBViewUserBagItemSerializer.Write((global::view.PBViewUserBagItem)obj, protoWriter); 
                     return;
                   case 873:  
                     view.PBViewUserBlackMarkerSerializer.Write((global::view.PBViewUserBlackMarker)obj, protoWriter); 
                     return;
                   case 874:  
                     view.PBViewUserBuyRecordSerializer.Write((global::view.PBViewUserBuyRecord)obj, protoWriter); 
                     return;
                   case 875:  
                     view.PBViewUserCrusadeShopSerializer.Write((global::view.PBViewUserCrusadeShop)obj, protoWriter); 
                     return;
                   case 876:  
                     view.PBViewUserDailyTaskSerializer.Write((global::view.PBViewUserDailyTask)obj, protoWriter); 
                     return;
                   case 877:  
                     view.PBViewUserEnemyAttackSerializer.Write((global::view.PBViewUserEnemyAttack)obj, protoWriter); 
                     return;
                   case 878:  
                     view.PBViewUserGemShopSerializer.Write((global::view.PBViewUserGemShop)obj, protoWriter); 
                     return;
                   case 879:  
                     view.PBViewUserGlyphShopSerializer.Write((global::view.PBViewUserGlyphShop)obj, protoWriter); 
                     return;
                   case 880:  
                     view.PBViewUserGuideSerializer.Write((global::view.PBViewUserGuide)obj, protoWriter); 
                     return;
                   case 881:  
                     view.PBViewUserGuidePBGuideStatusSerializer.Write((global::view.PBViewUserGuide.PBGuideStatus)((int)obj), protoWriter); 
                     return;
                   case 882:  
                     // PBViewUserHeroPowerRank at 882 precedes PBViewUserHerosSimple at 883
                     // because, after the shared prefix Hero, p sorts before s.
                     view.PBViewUserHeroPowerRankSerializer.Write((global::view.PBViewUserHeroPowerRank)obj, protoWriter); 
                     return;
                   case 883:  
                     view.PBViewUserHerosSimpleSerializer.Write((global::view.PBViewUserHerosSimple)obj, protoWriter); 
                     return;
                   case 884:  
                     view.PBViewUserLoopRewardSerializer.Write((global::view.PBViewUserLoopReward)obj, protoWriter); 
                     return;
                   case 885:  
                     // RewardArray is a nested message without the PB prefix. Its serializer name
                     // contains Reward twice because the parent name PBViewUserLoopReward already
                     // ends in it.
                     view.PBViewUserLoopRewardRewardArraySerializer.Write((global::view.PBViewUserLoopReward.RewardArray)obj, protoWriter); 
                     return;
                   case 886:  
                     view.PBViewUserMysteryBoxSerializer.Write((global::view.PBViewUserMysteryBox)obj, protoWriter); 
                     return;
                   case 887:  
                     view.PBViewUserMysteryItemSerializer.Write((global::view.PBViewUserMysteryItem)obj, protoWriter); 
                     return;
                   case 888:  
                     view.PBViewUserNewerTaskSerializer.Write((global::view.PBViewUserNewerTask)obj, protoWriter); 
                     return;
                   case 889:  
                     view.PBViewUserOpenServerAttrSerializer.Write((global::view.PBViewUserOpenServerAttr)obj, protoWriter); 
                     return;
                   case 890:  
                     view.PBViewUserRewardSerializer.Write((global::view.PBViewUserReward)obj, protoWriter); 
                     return;
                   case 891:  
                     view.PBViewUserRuneSerializer.Write((global::view.PBViewUserRune)obj, protoWriter); 
                     return;
                   case 892:  
                     view.PBViewUserServerInfoSerializer.Write((global::view.PBViewUserServerInfo)obj, protoWriter); 
                     return;
                   case 893:  
                     view.PBViewUserSimpleSerializer.Write((global::view.PBViewUserSimple)obj, protoWriter); 
                     return;
                   case 894:  
                     view.PBViewUserTaskSerializer.Write((global::view.PBViewUserTask)obj, protoWriter); 
                     return;
                   case 895:  
                     // Key 895 is the last key of this method's block, 7×128−1.
                     view.PBViewUserTaskFinishDataSerializer.Write((global::view.PBViewUserTaskFinishData)obj, protoWriter); 
                     return;
                 }
            }
            
            /// <summary>
            /// Handles the block that starts at 7×128 = 896, of which only six keys, 896 to 901,
            /// are bound. Any other key, including every key from Serialize6's block, falls through
            /// the switch and nothing is written. Like Serialize6, it relies on the caller to pair
            /// each key with an object of the bound type, or the cast throws.
            /// </summary>
            public void Serialize7(int key, object obj, ProtoWriter protoWriter) {

                switch (key) {
                    case 896:  
                       // PBViewUserTavern continues directly from PBViewUserTaskFinishData at 895
                       // with no gap, since Task sorts before Tavern (s before v).
                       view.PBViewUserTavernSerializer.Write((global::view.PBViewUserTavern)obj, protoWriter); 
                       return;
                    case 897:  
                       view.PBViewUserTechSerializer.Write((global::view.PBViewUserTech)obj, protoWriter); 
                       return;
                    case 898:  
                       // PBViewTechLevel at 898 is nested in PBViewUserTech at 897, so it comes
                       // before PBViewUserVip at 899.
                       view.PBViewUserTechPBViewTechLevelSerializer.Write((global::view.PBViewUserTech.PBViewTechLevel)obj, protoWriter); 
                       return;
                    case 899:  
                       view.PBViewUserVipSerializer.Write((global::view.PBViewUserVip)obj, protoWriter); 
                       return;
                    case 900:  
                       view.PBViewZoneSerializer.Write((global::view.PBViewZone)obj, protoWriter); 
                       return;
                    case 901:  
                       // PBWarPlayerInfo holds the highest key, 901, and sorts after every PBView
                       // name because W follows V. A type appended after it would take 902 and
                       // need a case here, still within the block from 896 to 1023.
                       view.PBWarPlayerInfoSerializer.Write((global::view.PBWarPlayerInfo)obj, protoWriter); 
                       return;
                }
            }

  }

}
