/*
 * Converts boxed enum values for protobuf reading and routes numbered type requests, inside a
 * protobuf-net TypeModel subclass. Each underscore-numbered helper takes an optional existing
 * value and a ProtoReader, picks the enum value to hand on, and returns whatever the matching
 * per-enum serializer's Read produces, boxed as object. A non-null obj is unboxed to int and cast
 * to that helper's enum type, while a null obj is replaced by one fixed member of that enum. The
 * Deserialize override takes a type key and forwards key, obj and reader unchanged to one of eight
 * DeserializeN methods chosen by key range, returning null for keys outside them.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace com.zenmera.ralrorex {
    public sealed partial class DataModelSerializer: TypeModel {
        /// <summary>
        /// When the caller supplies a value, it is kept: obj is unboxed and recast to
        /// PBChatBaseMessage.Action before Read sees it, so Read starts from the caller's value
        /// rather than from the fallback member.
        /// </summary>
        internal static object _1(object obj, ProtoReader protoReader) {
            // Null is the only case that selects the fallback. Any non-null obj takes the unbox
            // path, including one that boxes zero.
            if (obj != null) {
                // The (int) unbox succeeds only when obj boxes an int or an enum whose underlying
                // type is int. A boxed long, string or other type throws InvalidCastException here
                // instead of reaching the fallback branch. The global:: prefix resolves the enum
                // type from the root namespace, independent of the enclosing com.zenmera
                // namespace.
                return com.zenmera.ralrorexserver.proto.chat.PBChatBaseMessageActionSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatBaseMessage.Action)(int)obj, protoReader);
            } else {
                // With nothing supplied, ENTER is the starting value passed to Read. The method
                // returns Read's result, not ENTER itself.
                return com.zenmera.ralrorexserver.proto.chat.PBChatBaseMessageActionSerializer.Read(com.zenmera.ralrorexserver.proto.chat.PBChatBaseMessage.Action.ENTER, protoReader);
            }
        }
        /// <summary>
        /// This has the same shape as _1, for PBAllianceInstanceFight.PBResultType. _397, _427 and
        /// _661 also fall back to a member named ATTACKER_WIN, but each member belongs to its own
        /// nested PBResultType. The four are therefore separate enum types, each read by its own
        /// serializer.
        /// </summary>
        internal static object _129(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBAllianceInstanceFightPBResultTypeSerializer.Read((global::rpc.PBAllianceInstanceFight.PBResultType)(int)obj, protoReader);
            } else {
                return rpc.PBAllianceInstanceFightPBResultTypeSerializer.Read(rpc.PBAllianceInstanceFight.PBResultType.ATTACKER_WIN, protoReader);
            }
        }
        /// <summary>
        /// A null obj starts from DEFENDER_BUILDING of the war report event type.
        /// </summary>
        internal static object _195(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBAllianceWarReportDetailPBWarEventTypeSerializer.Read((global::rpc.PBAllianceWarReportDetail.PBWarEventType)(int)obj, protoReader);
            } else {
                return rpc.PBAllianceWarReportDetailPBWarEventTypeSerializer.Read(rpc.PBAllianceWarReportDetail.PBWarEventType.DEFENDER_BUILDING, protoReader);
            }
        }
        /// <summary>
        /// This reads rpc.PBBaseMessage.Action, a different type from the chat
        /// PBChatBaseMessage.Action read by _1, and a null obj starts from DATA. Because each
        /// helper only unboxes an int, a boxed value of one Action type passed to the other helper
        /// is accepted and reinterpreted by its number.
        /// </summary>
        internal static object _221(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBBaseMessageActionSerializer.Read((global::rpc.PBBaseMessage.Action)(int)obj, protoReader);
            } else {
                return rpc.PBBaseMessageActionSerializer.Read(rpc.PBBaseMessage.Action.DATA, protoReader);
            }
        }
        /// <summary>
        /// _36, _37 and _40 each handle a different enum nested in PBChatViewMessage, with DESC,
        /// NORMAL and WORLD as their fallbacks.
        /// </summary>
        internal static object _324(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBChickenRunEscortMessageChickenRunStatusSerializer.Read((global::rpc.PBChickenRunEscortMessage.ChickenRunStatus)(int)obj, protoReader);
            } else {
                return rpc.PBChickenRunEscortMessageChickenRunStatusSerializer.Read(rpc.PBChickenRunEscortMessage.ChickenRunStatus.OPEN, protoReader);
            }
        }
        internal static object _36(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return com.zenmera.ralrorexserver.proto.chat.PBChatViewMessageMessagePairKeySerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage.MessagePairKey)(int)obj, protoReader);
            } else {
                return com.zenmera.ralrorexserver.proto.chat.PBChatViewMessageMessagePairKeySerializer.Read(com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage.MessagePairKey.DESC, protoReader);
            }
        }
        /// <summary>
        /// The fallback NORMAL here is a member of PBChatViewMessage.MessageType, not of the pair
        /// key enum handled by _36.
        /// </summary>
        internal static object _37(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return com.zenmera.ralrorexserver.proto.chat.PBChatViewMessageMessageTypeSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage.MessageType)(int)obj, protoReader);
            } else {
                return com.zenmera.ralrorexserver.proto.chat.PBChatViewMessageMessageTypeSerializer.Read(com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage.MessageType.NORMAL, protoReader);
            }
        }
        /// <summary>
        /// A null obj starts from ARENA_HERO_SET of the cross-arena hero operation enum.
        /// </summary>
        internal static object _376(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBCrossArenaHeroOperationMessagePBArenaHeroOperationSerializer.Read((global::rpc.PBCrossArenaHeroOperationMessage.PBArenaHeroOperation)(int)obj, protoReader);
            } else {
                return rpc.PBCrossArenaHeroOperationMessagePBArenaHeroOperationSerializer.Read(rpc.PBCrossArenaHeroOperationMessage.PBArenaHeroOperation.ARENA_HERO_SET, protoReader);
            }
        }
        internal static object _397(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBCrusadeFightMessagePBResultTypeSerializer.Read((global::rpc.PBCrusadeFightMessage.PBResultType)(int)obj, protoReader);
            } else {
                return rpc.PBCrusadeFightMessagePBResultTypeSerializer.Read(rpc.PBCrusadeFightMessage.PBResultType.ATTACKER_WIN, protoReader);
            }
        }
        /// <summary>
        /// The fallback WORLD is a room type. A non-null obj with any int-backed boxed enum is cast
        /// to RoomType by number alone.
        /// </summary>
        internal static object _40(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return com.zenmera.ralrorexserver.proto.chat.PBChatViewMessageRoomTypeSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage.RoomType)(int)obj, protoReader);
            } else {
                return com.zenmera.ralrorexserver.proto.chat.PBChatViewMessageRoomTypeSerializer.Read(com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage.RoomType.WORLD, protoReader);
            }
        }
        internal static object _427(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBEnlargeCityFightMessagePBResultTypeSerializer.Read((global::rpc.PBEnlargeCityFightMessage.PBResultType)(int)obj, protoReader);
            } else {
                return rpc.PBEnlargeCityFightMessagePBResultTypeSerializer.Read(rpc.PBEnlargeCityFightMessage.PBResultType.ATTACKER_WIN, protoReader);
            }
        }
        /// <summary>
        /// A null obj starts from EQUIP_HEAD of the hero equip position enum.
        /// </summary>
        internal static object _444(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBEquipHeroMessageHeroEquipPosSerializer.Read((global::rpc.PBEquipHeroMessage.HeroEquipPos)(int)obj, protoReader);
            } else {
                return rpc.PBEquipHeroMessageHeroEquipPosSerializer.Read(rpc.PBEquipHeroMessage.HeroEquipPos.EQUIP_HEAD, protoReader);
            }
        }
        /// <summary>
        /// _48, _49 and _50 cover three enums nested in PBAbyssInstanceFightMessage, with DEAD,
        /// GOLD and READY as their fallbacks.
        /// </summary>
        internal static object _48(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBAbyssInstanceFightMessageAbyssInstanceChampionTypeSerializer.Read((global::rpc.PBAbyssInstanceFightMessage.AbyssInstanceChampionType)(int)obj, protoReader);
            } else {
                return rpc.PBAbyssInstanceFightMessageAbyssInstanceChampionTypeSerializer.Read(rpc.PBAbyssInstanceFightMessage.AbyssInstanceChampionType.DEAD, protoReader);
            }
        }
        internal static object _49(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBAbyssInstanceFightMessagePBAbyssInstanceRewardStateSerializer.Read((global::rpc.PBAbyssInstanceFightMessage.PBAbyssInstanceRewardState)(int)obj, protoReader);
            } else {
                return rpc.PBAbyssInstanceFightMessagePBAbyssInstanceRewardStateSerializer.Read(rpc.PBAbyssInstanceFightMessage.PBAbyssInstanceRewardState.GOLD, protoReader);
            }
        }
        internal static object _50(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBAbyssInstanceFightMessagePBAbyssInstanceStateSerializer.Read((global::rpc.PBAbyssInstanceFightMessage.PBAbyssInstanceState)(int)obj, protoReader);
            } else {
                return rpc.PBAbyssInstanceFightMessagePBAbyssInstanceStateSerializer.Read(rpc.PBAbyssInstanceFightMessage.PBAbyssInstanceState.READY, protoReader);
            }
        }
        /// <summary>
        /// _551 and _617 each read an enum named Operation, but the two are nested in different
        /// message types. Their fallbacks are EQUIP and ACCEPT.
        /// </summary>
        internal static object _551(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBGlyphOperationMessageOperationSerializer.Read((global::rpc.PBGlyphOperationMessage.Operation)(int)obj, protoReader);
            } else {
                return rpc.PBGlyphOperationMessageOperationSerializer.Read(rpc.PBGlyphOperationMessage.Operation.EQUIP, protoReader);
            }
        }
        internal static object _617(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBMailOperationMessageOperationSerializer.Read((global::rpc.PBMailOperationMessage.Operation)(int)obj, protoReader);
            } else {
                return rpc.PBMailOperationMessageOperationSerializer.Read(rpc.PBMailOperationMessage.Operation.ACCEPT, protoReader);
            }
        }
        /// <summary>
        /// A null obj starts from OWN of PBPushFunction.PBMode.
        /// </summary>
        internal static object _655(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBPushFunctionPBModeSerializer.Read((global::rpc.PBPushFunction.PBMode)(int)obj, protoReader);
            } else {
                return rpc.PBPushFunctionPBModeSerializer.Read(rpc.PBPushFunction.PBMode.OWN, protoReader);
            }
        }
        internal static object _661(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBRaidInstanceFightMessagePBResultTypeSerializer.Read((global::rpc.PBRaidInstanceFightMessage.PBResultType)(int)obj, protoReader);
            } else {
                return rpc.PBRaidInstanceFightMessagePBResultTypeSerializer.Read(rpc.PBRaidInstanceFightMessage.PBResultType.ATTACKER_WIN, protoReader);
            }
        }
        /// <summary>
        /// This helper reads the top-level rpc.PBResultType, not one of the nested PBResultType
        /// enums read by _129 and the others. Its fallback is RESULT_SUCCESS.
        /// </summary>
        internal static object _689(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return rpc.PBResultTypeSerializer.Read((global::rpc.PBResultType)(int)obj, protoReader);
            } else {
                return rpc.PBResultTypeSerializer.Read(rpc.PBResultType.RESULT_SUCCESS, protoReader);
            }
        }
        /// <summary>
        /// A null obj starts from OPEN_SERVER of the activity type nested in PBActivityConf.
        /// </summary>
        internal static object _752(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return userconfigs.PBActivityConfPBActivityTypeSerializer.Read((global::userconfigs.PBActivityConf.PBActivityType)(int)obj, protoReader);
            } else {
                return userconfigs.PBActivityConfPBActivityTypeSerializer.Read(userconfigs.PBActivityConf.PBActivityType.OPEN_SERVER, protoReader);
            }
        }
        /// <summary>
        /// This reads a top-level userconfigs enum rather than a nested one, and ATTACK_GOLD is its
        /// fallback.
        /// </summary>
        internal static object _758(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return userconfigs.PBMailDataTypeConfSerializer.Read((global::userconfigs.PBMailDataTypeConf)(int)obj, protoReader);
            } else {
                return userconfigs.PBMailDataTypeConfSerializer.Read(userconfigs.PBMailDataTypeConf.ATTACK_GOLD, protoReader);
            }
        }
        /// <summary>
        /// The helpers from here on read enums in the view namespace. This one falls back to SECOND
        /// of PBStringExtraConf.PBExtraL10n.
        /// </summary>
        internal static object _768(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return view.PBStringExtraConfPBExtraL10nSerializer.Read((global::view.PBStringExtraConf.PBExtraL10n)(int)obj, protoReader);
            } else {
                return view.PBStringExtraConfPBExtraL10nSerializer.Read(view.PBStringExtraConf.PBExtraL10n.SECOND, protoReader);
            }
        }
        /// <summary>
        /// A null obj starts from OWNER of the alliance title enum.
        /// </summary>
        internal static object _773(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return view.PBViewAlliancePBAllianceTitleSerializer.Read((global::view.PBViewAlliance.PBAllianceTitle)(int)obj, protoReader);
            } else {
                return view.PBViewAlliancePBAllianceTitleSerializer.Read(view.PBViewAlliance.PBAllianceTitle.OWNER, protoReader);
            }
        }
        /// <summary>
        /// A null obj starts from FRESH of the alliance instance status enum.
        /// </summary>
        internal static object _775(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return view.PBViewAllianceInstancePBAllianceInstanceStatusSerializer.Read((global::view.PBViewAllianceInstance.PBAllianceInstanceStatus)(int)obj, protoReader);
            } else {
                return view.PBViewAllianceInstancePBAllianceInstanceStatusSerializer.Read(view.PBViewAllianceInstance.PBAllianceInstanceStatus.FRESH, protoReader);
            }
        }
        /// <summary>
        /// A null obj starts from AW_READY of the alliance war status enum.
        /// </summary>
        internal static object _784(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return view.PBViewAllianceSimpleAllianceWarStatusSerializer.Read((global::view.PBViewAllianceSimple.AllianceWarStatus)(int)obj, protoReader);
            } else {
                return view.PBViewAllianceSimpleAllianceWarStatusSerializer.Read(view.PBViewAllianceSimple.AllianceWarStatus.AW_READY, protoReader);
            }
        }
        /// <summary>
        /// A null obj starts from OUTPUT_GOLD of the building produce type enum.
        /// </summary>
        internal static object _792(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return view.PBViewBuildingPBProduceTypeSerializer.Read((global::view.PBViewBuilding.PBProduceType)(int)obj, protoReader);
            } else {
                return view.PBViewBuildingPBProduceTypeSerializer.Read(view.PBViewBuilding.PBProduceType.OUTPUT_GOLD, protoReader);
            }
        }
        /// <summary>
        /// A null obj starts from CROSS_ARENA_DISABLED of the cross arena status enum.
        /// </summary>
        internal static object _802(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return view.PBViewCrossArenaInfoPBCrossArenaStatusSerializer.Read((global::view.PBViewCrossArenaInfo.PBCrossArenaStatus)(int)obj, protoReader);
            } else {
                return view.PBViewCrossArenaInfoPBCrossArenaStatusSerializer.Read(view.PBViewCrossArenaInfo.PBCrossArenaStatus.CROSS_ARENA_DISABLED, protoReader);
            }
        }
        /// <summary>
        /// A null obj starts from FD_CREATED of the help status enum.
        /// </summary>
        internal static object _826(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return view.PBViewHelpLayoutPBHelpStatusSerializer.Read((global::view.PBViewHelpLayout.PBHelpStatus)(int)obj, protoReader);
            } else {
                return view.PBViewHelpLayoutPBHelpStatusSerializer.Read(view.PBViewHelpLayout.PBHelpStatus.FD_CREATED, protoReader);
            }
        }
        /// <summary>
        /// _842 and _843 read the key enum and the type enum of PBViewNotification, with
        /// ALLIANCE_ID_KEY and NT_FOCUS as their fallbacks.
        /// </summary>
        internal static object _842(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return view.PBViewNotificationPBNotificationKeySerializer.Read((global::view.PBViewNotification.PBNotificationKey)(int)obj, protoReader);
            } else {
                return view.PBViewNotificationPBNotificationKeySerializer.Read(view.PBViewNotification.PBNotificationKey.ALLIANCE_ID_KEY, protoReader);
            }
        }
        internal static object _843(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return view.PBViewNotificationPBNotificationTypeSerializer.Read((global::view.PBViewNotification.PBNotificationType)(int)obj, protoReader);
            } else {
                return view.PBViewNotificationPBNotificationTypeSerializer.Read(view.PBViewNotification.PBNotificationType.NT_FOCUS, protoReader);
            }
        }
        /// <summary>
        /// The fallback is the member Low of PBViewPVPOpponent.PBGrabProb.
        /// </summary>
        internal static object _846(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return view.PBViewPVPOpponentPBGrabProbSerializer.Read((global::view.PBViewPVPOpponent.PBGrabProb)(int)obj, protoReader);
            } else {
                return view.PBViewPVPOpponentPBGrabProbSerializer.Read(view.PBViewPVPOpponent.PBGrabProb.Low, protoReader);
            }
        }
        /// <summary>
        /// A null obj starts from GUIDE_STATUS_DISABLE of the user guide status enum.
        /// </summary>
        internal static object _881(object obj, ProtoReader protoReader) {
            if (obj != null) {
                return view.PBViewUserGuidePBGuideStatusSerializer.Read((global::view.PBViewUserGuide.PBGuideStatus)(int)obj, protoReader);
            } else {
                return view.PBViewUserGuidePBGuideStatusSerializer.Read(view.PBViewUserGuide.PBGuideStatus.GUIDE_STATUS_DISABLE, protoReader);
            }
        }
        /// <summary>
        /// Overrides TypeModel's protected Deserialize hook for a numbered type. obj and
        /// protoReader pass through untouched, so the chosen DeserializeN decides what to do with
        /// an existing object. An unmatched key yields null rather than an exception. A caller
        /// therefore cannot tell an out-of-range key from a DeserializeN call that itself returned
        /// null.
        /// </summary>
        protected override object Deserialize(int key, object obj, ProtoReader protoReader) {
            // Picks the bucket as key / 128, so each DeserializeN covers 128 consecutive type
            // numbers. For example, 324 / 128 = 2 goes to Deserialize2, and 881 / 128 = 6 goes to
            // Deserialize6. Integer division truncates toward zero, so -1 through -127 also give 0
            // and land in Deserialize0. Any key of 1024 or more, or -128 or less, falls to the
            // default branch. Adding a type number at 1024 or above needs a new case here as well
            // as a new DeserializeN.
            switch (key / 128) {
                // Worked numbers: 36, 37, 40, 48, 49 and 50 each divided by 128 give 0, so those
                // keys would route here.
                case 0:
                    return Deserialize0(key, obj, protoReader);
                // This bucket takes keys 128 to 255. For example, 129 / 128 = 1 and 195 / 128 = 1.
                case 1:
                    return Deserialize1(key, obj, protoReader);
                // This bucket takes keys 256 to 383. For example, 221 / 128 = 1 does not land
                // here, while 324 / 128 = 2 and 376 / 128 = 2 do.
                case 2:
                    return Deserialize2(key, obj, protoReader);
                // This bucket takes keys 384 to 511. For example, 397, 427 and 444 each divided by
                // 128 give 3.
                case 3:
                    return Deserialize3(key, obj, protoReader);
                // This bucket takes keys 512 to 639. For example, 551 / 128 = 4 and 617 / 128 = 4.
                case 4:
                    return Deserialize4(key, obj, protoReader);
                // This bucket takes keys 640 to 767. For example, 655, 661, 689, 752 and 758 each
                // give 5.
                case 5:
                    return Deserialize5(key, obj, protoReader);
                // This bucket takes keys 768 to 895. For example, 768, 842 and 881 each divided by
                // 128 give 6.
                case 6:
                    return Deserialize6(key, obj, protoReader);
                // This is the last bucket, for keys 896 to 1023. 1023 / 128 = 7 lands here, but
                // 1024 / 128 = 8 falls through to default.
                case 7:
                    return Deserialize7(key, obj, protoReader);
                // Unmatched keys return null rather than throwing, so a malformed key surfaces
                // only as a null result to the caller.
                default:
                    return null;
            }
        }
    }
}
