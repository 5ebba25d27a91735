/*
 * Maps an integer index to the static Write method of one message or enum serializer and passes
 * the object and the ProtoBuf writer to it. Serialize0 reads no instance fields and keeps no state
 * between calls, so calls need no particular order and the writer is the only thing that changes.
 * The index and the object come together from the caller, and the method does no type checking of
 * its own. The cast in each case is the only check, and it runs before the Write call. Message
 * types are cast as references, while enum types are first unboxed to int and then converted.
 */
namespace com.zenmera.ralrorex {

using sc=System.ComponentModel;

public sealed partial class DataModelSerializer
{
    /// <summary>
    /// Writes obj to protoWriter using the serializer chosen by key. key is a type index, not a
    /// protobuf field number, and each index is bound to exactly one message or enum type by its
    /// case label. obj must be an instance of the type bound to key. The switch itself writes no
    /// field header, tag or length prefix; all bytes come from the chosen static Write call. This
    /// method handles indices 0 to 127 only. Any other value, including a negative one, matches no
    /// case, so the method returns without writing anything and without raising an error. A wrong
    /// index therefore shows up only as an empty or short message where it is read back.
    /// </summary>
    public void Serialize0(int key, object obj, ProtoBuf.ProtoWriter protoWriter)
    {
        // Each case label is a contract with whoever computes key. Moving, reusing or renumbering
        // a label sends objects to the wrong Write call, where the cast throws. The labels run in
        // order of namespace and then type name: chat types first, then config, LBE.Data and rpc.
        // Nested types follow their parent, so the pairing can be checked by reading the list top
        // to bottom.
        switch(key)
        {
        // Index 0, like every other message case, uses a plain reference cast. A null obj passes
        // that cast unchanged, so null reaches the Write method, and what happens then depends on
        // that method, not on this switch. An object of an unrelated class fails the cast with
        // InvalidCastException before Write is called, so no bytes are written for it.
        case 0: {
            com.zenmera.ralrorexserver.proto.chat.PBChatBaseMessageSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatBaseMessage)obj),protoWriter);
            break; }
        // Index 1 is the first of seven enum cases: 1, 36, 37, 40, 48, 49 and 50. These unbox obj
        // to int and then convert to the enum, so obj may be a boxed int or a boxed enum value
        // whose underlying type is int. Any other boxed type, a boxed long for example, throws
        // InvalidCastException, and a null obj throws NullReferenceException at the unboxing. A
        // boxed 3 yields enum value 3 even if the enum names no member 3, because C# does not
        // range-check enum conversions.
        case 1: {
            com.zenmera.ralrorexserver.proto.chat.PBChatBaseMessageActionSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatBaseMessage.Action)(int)obj),protoWriter);
            break; }
        // Index 2 starts the usual pattern for a message with nested request and response types:
        // the outer type comes first, then its PBRequest and PBResponse at the next two indices.
        // The serializer class name joins the outer and nested type names, so
        // PBChatBroadCastMessage.PBRequest is written by
        // PBChatBroadCastMessagePBRequestSerializer.
        case 2: {
            com.zenmera.ralrorexserver.proto.chat.PBChatBroadCastMessageSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatBroadCastMessage)obj),protoWriter);
            break; }
        // The cast names the nested type through its outer type. PBChatEnterChatMessage.PBRequest
        // is a distinct type even though the inner name matches, so passing it with index 3 fails
        // the cast with InvalidCastException unless it derives from this one.
        case 3: {
            com.zenmera.ralrorexserver.proto.chat.PBChatBroadCastMessagePBRequestSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatBroadCastMessage.PBRequest)obj),protoWriter);
            break; }
        case 4: {
            com.zenmera.ralrorexserver.proto.chat.PBChatBroadCastMessagePBResponseSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatBroadCastMessage.PBResponse)obj),protoWriter);
            break; }
        // Indices 5 and 6 are standalone request and response types with no outer message. Each
        // takes a single index and sits where its name sorts among the PBChat types, after
        // PBChatBroadCastMessage and before PBChatEnterChatMessage.
        case 5: {
            com.zenmera.ralrorexserver.proto.chat.PBChatCommonRequestSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatCommonRequest)obj),protoWriter);
            break; }
        case 6: {
            com.zenmera.ralrorexserver.proto.chat.PBChatCommonResponseSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatCommonResponse)obj),protoWriter);
            break; }
        // Every case block ends in break because C# does not allow control to fall from one case
        // into the next. Deleting a break is a compile error, not a silent second write.
        case 7: {
            com.zenmera.ralrorexserver.proto.chat.PBChatEnterChatMessageSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatEnterChatMessage)obj),protoWriter);
            break; }
        case 8: {
            com.zenmera.ralrorexserver.proto.chat.PBChatEnterChatMessagePBRequestSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatEnterChatMessage.PBRequest)obj),protoWriter);
            break; }
        case 9: {
            com.zenmera.ralrorexserver.proto.chat.PBChatEnterChatMessagePBResponseSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatEnterChatMessage.PBResponse)obj),protoWriter);
            break; }
        case 10: {
            com.zenmera.ralrorexserver.proto.chat.PBChatExitChatMessageSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatExitChatMessage)obj),protoWriter);
            break; }
        case 11: {
            com.zenmera.ralrorexserver.proto.chat.PBChatExitChatMessagePBRequestSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatExitChatMessage.PBRequest)obj),protoWriter);
            break; }
        case 12: {
            com.zenmera.ralrorexserver.proto.chat.PBChatExitChatMessagePBResponseSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatExitChatMessage.PBResponse)obj),protoWriter);
            break; }
        case 13: {
            com.zenmera.ralrorexserver.proto.chat.PBChatIncrementMsgNumMessageSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatIncrementMsgNumMessage)obj),protoWriter);
            break; }
        case 14: {
            com.zenmera.ralrorexserver.proto.chat.PBChatIncrementMsgNumMessagePBRequestSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatIncrementMsgNumMessage.PBRequest)obj),protoWriter);
            break; }
        case 15: {
            com.zenmera.ralrorexserver.proto.chat.PBChatIncrementMsgNumMessagePBResponseSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatIncrementMsgNumMessage.PBResponse)obj),protoWriter);
            break; }
        case 16: {
            com.zenmera.ralrorexserver.proto.chat.PBChatListServerSessionsMessageSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatListServerSessionsMessage)obj),protoWriter);
            break; }
        case 17: {
            com.zenmera.ralrorexserver.proto.chat.PBChatListServerSessionsMessagePBRequestSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatListServerSessionsMessage.PBRequest)obj),protoWriter);
            break; }
        case 18: {
            com.zenmera.ralrorexserver.proto.chat.PBChatListServerSessionsMessagePBResponseSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatListServerSessionsMessage.PBResponse)obj),protoWriter);
            break; }
        // The login message has three nested types instead of two. PBLoginConf takes index 20
        // because its name sorts before PBRequest, so PBRequest and PBResponse land on 21 and 22.
        // Inserting a type anywhere in this ordering shifts every later label by one, and each
        // caller's index would have to move with it.
        case 19: {
            com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessageSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessage)obj),protoWriter);
            break; }
        case 20: {
            com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessagePBLoginConfSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessage.PBLoginConf)obj),protoWriter);
            break; }
        case 21: {
            com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessagePBRequestSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessage.PBRequest)obj),protoWriter);
            break; }
        case 22: {
            com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessagePBResponseSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessage.PBResponse)obj),protoWriter);
            break; }
        case 23: {
            com.zenmera.ralrorexserver.proto.chat.PBChatMessageDownloadMessageSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatMessageDownloadMessage)obj),protoWriter);
            break; }
        case 24: {
            com.zenmera.ralrorexserver.proto.chat.PBChatMessageDownloadMessagePBRequestSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatMessageDownloadMessage.PBRequest)obj),protoWriter);
            break; }
        case 25: {
            com.zenmera.ralrorexserver.proto.chat.PBChatMessageDownloadMessagePBResponseSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatMessageDownloadMessage.PBResponse)obj),protoWriter);
            break; }
        // PBChatSendMessage at 26 comes before PBChatServerSendMessage at 29 because, after the
        // shared "PBChatSe", the letter n precedes r. The two names look alike, so check the full
        // cast type when editing either case.
        case 26: {
            com.zenmera.ralrorexserver.proto.chat.PBChatSendMessageSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatSendMessage)obj),protoWriter);
            break; }
        case 27: {
            com.zenmera.ralrorexserver.proto.chat.PBChatSendMessagePBRequestSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatSendMessage.PBRequest)obj),protoWriter);
            break; }
        case 28: {
            com.zenmera.ralrorexserver.proto.chat.PBChatSendMessagePBResponseSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatSendMessage.PBResponse)obj),protoWriter);
            break; }
        // PBChatServerSendMessage has a PBRequest case at 30 but no PBResponse case, so the next
        // outer type, PBChatSyncMessage, starts at 31. Finding an index by counting three per
        // message goes wrong from this point on.
        case 29: {
            com.zenmera.ralrorexserver.proto.chat.PBChatServerSendMessageSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatServerSendMessage)obj),protoWriter);
            break; }
        case 30: {
            com.zenmera.ralrorexserver.proto.chat.PBChatServerSendMessagePBRequestSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatServerSendMessage.PBRequest)obj),protoWriter);
            break; }
        case 31: {
            com.zenmera.ralrorexserver.proto.chat.PBChatSyncMessageSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatSyncMessage)obj),protoWriter);
            break; }
        case 32: {
            com.zenmera.ralrorexserver.proto.chat.PBChatSyncMessagePBRequestSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatSyncMessage.PBRequest)obj),protoWriter);
            break; }
        case 33: {
            com.zenmera.ralrorexserver.proto.chat.PBChatSyncMessagePBResponseSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatSyncMessage.PBResponse)obj),protoWriter);
            break; }
        case 34: {
            com.zenmera.ralrorexserver.proto.chat.PBChatViewMessageSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage)obj),protoWriter);
            break; }
        // MessagePair is a message and takes a reference cast, while MessagePairKey at 36 is an
        // enum and is unboxed. Mixing up the two indices therefore fails at the cast instead of
        // writing data of the wrong shape.
        case 35: {
            com.zenmera.ralrorexserver.proto.chat.PBChatViewMessageMessagePairSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage.MessagePair)obj),protoWriter);
            break; }
        // Index 36 with obj holding a boxed MessagePairKey: (int)obj unboxes the stored number,
        // the conversion back to the enum keeps it unchanged, and MessagePairKeySerializer
        // receives that same value. Index 36 with a MessagePair instance throws
        // InvalidCastException at the unboxing, and nothing is written.
        case 36: {
            com.zenmera.ralrorexserver.proto.chat.PBChatViewMessageMessagePairKeySerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage.MessagePairKey)(int)obj),protoWriter);
            break; }
        case 37: {
            com.zenmera.ralrorexserver.proto.chat.PBChatViewMessageMessageTypeSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage.MessageType)(int)obj),protoWriter);
            break; }
        // The nested types of PBChatViewMessage mix messages and enums in a single name-ordered
        // run, MessagePair through RoomType, with M before P before R. Choose the cast form for
        // each entry separately, not once for the whole parent.
        case 38: {
            com.zenmera.ralrorexserver.proto.chat.PBChatViewMessagePBMessageSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage.PBMessage)obj),protoWriter);
            break; }
        case 39: {
            com.zenmera.ralrorexserver.proto.chat.PBChatViewMessagePBMessageContentSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage.PBMessageContent)obj),protoWriter);
            break; }
        // RoomType at 40 is the last chat type. Adding or removing any chat entry moves the config
        // index at 41 and every index after it.
        case 40: {
            com.zenmera.ralrorexserver.proto.chat.PBChatViewMessageRoomTypeSerializer.Write(((com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage.RoomType)(int)obj),protoWriter);
            break; }
        case 41: {
            // The names config, LBE.Data and rpc are not fully qualified. C# looks them up first
            // inside com.zenmera.ralrorex, then com.zenmera, then com, and only then at global
            // scope. A namespace with one of these names added under any of those would silently
            // take over every reference below that uses it.
            config.PBNewerTaskPatternConfSerializer.Write(((config.PBNewerTaskPatternConf)obj),protoWriter);
            break; }
        // LBE.Data is a two-part name. Its first part, LBE, is resolved by the same outward search
        // as config and rpc, and Data is then looked up inside whatever LBE resolves to.
        case 42: {
            LBE.Data.PlaybackDataSerializer.Write(((LBE.Data.PlaybackData)obj),protoWriter);
            break; }
        // ActivityParams has no nested request or response case in this switch, so it takes a
        // single index and PBAbyssInstanceEnterMessage starts at 44. It sorts first among the rpc
        // types because A precedes P.
        case 43: {
            rpc.ActivityParamsSerializer.Write(((rpc.ActivityParams)obj),protoWriter);
            break; }
        // All 85 rpc cases, 43 through 127, reach their types through the bare rpc name, so they
        // all depend on how that one namespace name resolves.
        case 44: {
            rpc.PBAbyssInstanceEnterMessageSerializer.Write(((rpc.PBAbyssInstanceEnterMessage)obj),protoWriter);
            break; }
        case 45: {
            rpc.PBAbyssInstanceEnterMessagePBRequestSerializer.Write(((rpc.PBAbyssInstanceEnterMessage.PBRequest)obj),protoWriter);
            break; }
        case 46: {
            rpc.PBAbyssInstanceEnterMessagePBResponseSerializer.Write(((rpc.PBAbyssInstanceEnterMessage.PBResponse)obj),protoWriter);
            break; }
        // PBAbyssInstanceFightMessage owns six nested types at 48 to 53, all in name order.
        // AbyssInstanceChampionType comes first because A precedes P. The two PBAbyssInstance
        // enums follow, with RewardState before State since R precedes S, and then PBRequest,
        // PBResponse and PBSweepReward.
        case 47: {
            rpc.PBAbyssInstanceFightMessageSerializer.Write(((rpc.PBAbyssInstanceFightMessage)obj),protoWriter);
            break; }
        // Indices 48 to 50 unbox like the chat enums. A boxed PBAbyssInstanceState passed with
        // index 48 still unboxes to int when its underlying type is int, so it is not rejected.
        // The ChampionType serializer then writes its number.
        case 48: {
            rpc.PBAbyssInstanceFightMessageAbyssInstanceChampionTypeSerializer.Write(((rpc.PBAbyssInstanceFightMessage.AbyssInstanceChampionType)(int)obj),protoWriter);
            break; }
        case 49: {
            rpc.PBAbyssInstanceFightMessagePBAbyssInstanceRewardStateSerializer.Write(((rpc.PBAbyssInstanceFightMessage.PBAbyssInstanceRewardState)(int)obj),protoWriter);
            break; }
        case 50: {
            rpc.PBAbyssInstanceFightMessagePBAbyssInstanceStateSerializer.Write(((rpc.PBAbyssInstanceFightMessage.PBAbyssInstanceState)(int)obj),protoWriter);
            break; }
        case 51: {
            rpc.PBAbyssInstanceFightMessagePBRequestSerializer.Write(((rpc.PBAbyssInstanceFightMessage.PBRequest)obj),protoWriter);
            break; }
        case 52: {
            rpc.PBAbyssInstanceFightMessagePBResponseSerializer.Write(((rpc.PBAbyssInstanceFightMessage.PBResponse)obj),protoWriter);
            break; }
        // PBSweepReward is a message, not an enum, so it takes the reference cast even though it
        // sits right after the three enum entries of the same parent.
        case 53: {
            rpc.PBAbyssInstanceFightMessagePBSweepRewardSerializer.Write(((rpc.PBAbyssInstanceFightMessage.PBSweepReward)obj),protoWriter);
            break; }
        // From 54 onward, each outer type in this method is followed by its PBRequest and
        // PBResponse, so the outer types fall on 54, 57, 60 and so on in steps of three up to 126.
        // This spacing only helps a reader find entries; the switch does not compute it, and one
        // irregular entry, as at 29, would break it.
        case 54: {
            rpc.PBAbyssInstanceGetRewardMessageSerializer.Write(((rpc.PBAbyssInstanceGetRewardMessage)obj),protoWriter);
            break; }
        case 55: {
            rpc.PBAbyssInstanceGetRewardMessagePBRequestSerializer.Write(((rpc.PBAbyssInstanceGetRewardMessage.PBRequest)obj),protoWriter);
            break; }
        case 56: {
            rpc.PBAbyssInstanceGetRewardMessagePBResponseSerializer.Write(((rpc.PBAbyssInstanceGetRewardMessage.PBResponse)obj),protoWriter);
            break; }
        case 57: {
            rpc.PBAbyssInstancePrepareMessageSerializer.Write(((rpc.PBAbyssInstancePrepareMessage)obj),protoWriter);
            break; }
        case 58: {
            rpc.PBAbyssInstancePrepareMessagePBRequestSerializer.Write(((rpc.PBAbyssInstancePrepareMessage.PBRequest)obj),protoWriter);
            break; }
        case 59: {
            rpc.PBAbyssInstancePrepareMessagePBResponseSerializer.Write(((rpc.PBAbyssInstancePrepareMessage.PBResponse)obj),protoWriter);
            break; }
        case 60: {
            rpc.PBAbyssInstanceRankPlaybackMessageSerializer.Write(((rpc.PBAbyssInstanceRankPlaybackMessage)obj),protoWriter);
            break; }
        case 61: {
            rpc.PBAbyssInstanceRankPlaybackMessagePBRequestSerializer.Write(((rpc.PBAbyssInstanceRankPlaybackMessage.PBRequest)obj),protoWriter);
            break; }
        case 62: {
            rpc.PBAbyssInstanceRankPlaybackMessagePBResponseSerializer.Write(((rpc.PBAbyssInstanceRankPlaybackMessage.PBResponse)obj),protoWriter);
            break; }
        case 63: {
            rpc.PBAccountVerifyCodeMessageSerializer.Write(((rpc.PBAccountVerifyCodeMessage)obj),protoWriter);
            break; }
        case 64: {
            rpc.PBAccountVerifyCodeMessagePBRequestSerializer.Write(((rpc.PBAccountVerifyCodeMessage.PBRequest)obj),protoWriter);
            break; }
        case 65: {
            rpc.PBAccountVerifyCodeMessagePBResponseSerializer.Write(((rpc.PBAccountVerifyCodeMessage.PBResponse)obj),protoWriter);
            break; }
        case 66: {
            rpc.PBActivityRecuiteMessageSerializer.Write(((rpc.PBActivityRecuiteMessage)obj),protoWriter);
            break; }
        case 67: {
            rpc.PBActivityRecuiteMessagePBRequestSerializer.Write(((rpc.PBActivityRecuiteMessage.PBRequest)obj),protoWriter);
            break; }
        case 68: {
            rpc.PBActivityRecuiteMessagePBResponseSerializer.Write(((rpc.PBActivityRecuiteMessage.PBResponse)obj),protoWriter);
            break; }
        case 69: {
            rpc.PBAgreeInviteMessageSerializer.Write(((rpc.PBAgreeInviteMessage)obj),protoWriter);
            break; }
        case 70: {
            rpc.PBAgreeInviteMessagePBRequestSerializer.Write(((rpc.PBAgreeInviteMessage.PBRequest)obj),protoWriter);
            break; }
        case 71: {
            rpc.PBAgreeInviteMessagePBResponseSerializer.Write(((rpc.PBAgreeInviteMessage.PBResponse)obj),protoWriter);
            break; }
        case 72: {
            rpc.PBAllianceAllowRequestMessageSerializer.Write(((rpc.PBAllianceAllowRequestMessage)obj),protoWriter);
            break; }
        case 73: {
            rpc.PBAllianceAllowRequestMessagePBRequestSerializer.Write(((rpc.PBAllianceAllowRequestMessage.PBRequest)obj),protoWriter);
            break; }
        case 74: {
            rpc.PBAllianceAllowRequestMessagePBResponseSerializer.Write(((rpc.PBAllianceAllowRequestMessage.PBResponse)obj),protoWriter);
            break; }
        case 75: {
            rpc.PBAllianceCancelRequestJoinMessageSerializer.Write(((rpc.PBAllianceCancelRequestJoinMessage)obj),protoWriter);
            break; }
        case 76: {
            rpc.PBAllianceCancelRequestJoinMessagePBRequestSerializer.Write(((rpc.PBAllianceCancelRequestJoinMessage.PBRequest)obj),protoWriter);
            break; }
        case 77: {
            rpc.PBAllianceCancelRequestJoinMessagePBResponseSerializer.Write(((rpc.PBAllianceCancelRequestJoinMessage.PBResponse)obj),protoWriter);
            break; }
        case 78: {
            rpc.PBAllianceChangeAllianceChiefMessageSerializer.Write(((rpc.PBAllianceChangeAllianceChiefMessage)obj),protoWriter);
            break; }
        case 79: {
            rpc.PBAllianceChangeAllianceChiefMessagePBRequestSerializer.Write(((rpc.PBAllianceChangeAllianceChiefMessage.PBRequest)obj),protoWriter);
            break; }
        case 80: {
            rpc.PBAllianceChangeAllianceChiefMessagePBResponseSerializer.Write(((rpc.PBAllianceChangeAllianceChiefMessage.PBResponse)obj),protoWriter);
            break; }
        case 81: {
            rpc.PBAllianceChangeIconMessageSerializer.Write(((rpc.PBAllianceChangeIconMessage)obj),protoWriter);
            break; }
        case 82: {
            rpc.PBAllianceChangeIconMessagePBRequestSerializer.Write(((rpc.PBAllianceChangeIconMessage.PBRequest)obj),protoWriter);
            break; }
        case 83: {
            rpc.PBAllianceChangeIconMessagePBResponseSerializer.Write(((rpc.PBAllianceChangeIconMessage.PBResponse)obj),protoWriter);
            break; }
        case 84: {
            rpc.PBAllianceContributeResourceMessageSerializer.Write(((rpc.PBAllianceContributeResourceMessage)obj),protoWriter);
            break; }
        case 85: {
            rpc.PBAllianceContributeResourceMessagePBRequestSerializer.Write(((rpc.PBAllianceContributeResourceMessage.PBRequest)obj),protoWriter);
            break; }
        case 86: {
            rpc.PBAllianceContributeResourceMessagePBResponseSerializer.Write(((rpc.PBAllianceContributeResourceMessage.PBResponse)obj),protoWriter);
            break; }
        case 87: {
            rpc.PBAllianceCreateMessageSerializer.Write(((rpc.PBAllianceCreateMessage)obj),protoWriter);
            break; }
        case 88: {
            rpc.PBAllianceCreateMessagePBRequestSerializer.Write(((rpc.PBAllianceCreateMessage.PBRequest)obj),protoWriter);
            break; }
        case 89: {
            rpc.PBAllianceCreateMessagePBResponseSerializer.Write(((rpc.PBAllianceCreateMessage.PBResponse)obj),protoWriter);
            break; }
        case 90: {
            rpc.PBAllianceDemotionMessageSerializer.Write(((rpc.PBAllianceDemotionMessage)obj),protoWriter);
            break; }
        case 91: {
            rpc.PBAllianceDemotionMessagePBRequestSerializer.Write(((rpc.PBAllianceDemotionMessage.PBRequest)obj),protoWriter);
            break; }
        case 92: {
            rpc.PBAllianceDemotionMessagePBResponseSerializer.Write(((rpc.PBAllianceDemotionMessage.PBResponse)obj),protoWriter);
            break; }
        case 93: {
            rpc.PBAllianceDenyRequestMessageSerializer.Write(((rpc.PBAllianceDenyRequestMessage)obj),protoWriter);
            break; }
        case 94: {
            rpc.PBAllianceDenyRequestMessagePBRequestSerializer.Write(((rpc.PBAllianceDenyRequestMessage.PBRequest)obj),protoWriter);
            break; }
        case 95: {
            rpc.PBAllianceDenyRequestMessagePBResponseSerializer.Write(((rpc.PBAllianceDenyRequestMessage.PBResponse)obj),protoWriter);
            break; }
        case 96: {
            rpc.PBAllianceDismissMessageSerializer.Write(((rpc.PBAllianceDismissMessage)obj),protoWriter);
            break; }
        case 97: {
            rpc.PBAllianceDismissMessagePBRequestSerializer.Write(((rpc.PBAllianceDismissMessage.PBRequest)obj),protoWriter);
            break; }
        case 98: {
            rpc.PBAllianceDismissMessagePBResponseSerializer.Write(((rpc.PBAllianceDismissMessage.PBResponse)obj),protoWriter);
            break; }
        case 99: {
            rpc.PBAllianceFetchDetailMessageSerializer.Write(((rpc.PBAllianceFetchDetailMessage)obj),protoWriter);
            break; }
        case 100: {
            rpc.PBAllianceFetchDetailMessagePBRequestSerializer.Write(((rpc.PBAllianceFetchDetailMessage.PBRequest)obj),protoWriter);
            break; }
        case 101: {
            rpc.PBAllianceFetchDetailMessagePBResponseSerializer.Write(((rpc.PBAllianceFetchDetailMessage.PBResponse)obj),protoWriter);
            break; }
        case 102: {
            rpc.PBAllianceGetApplicantsMessageSerializer.Write(((rpc.PBAllianceGetApplicantsMessage)obj),protoWriter);
            break; }
        case 103: {
            rpc.PBAllianceGetApplicantsMessagePBRequestSerializer.Write(((rpc.PBAllianceGetApplicantsMessage.PBRequest)obj),protoWriter);
            break; }
        case 104: {
            rpc.PBAllianceGetApplicantsMessagePBResponseSerializer.Write(((rpc.PBAllianceGetApplicantsMessage.PBResponse)obj),protoWriter);
            break; }
        case 105: {
            rpc.PBAllianceGetInstanceListMessageSerializer.Write(((rpc.PBAllianceGetInstanceListMessage)obj),protoWriter);
            break; }
        case 106: {
            rpc.PBAllianceGetInstanceListMessagePBRequestSerializer.Write(((rpc.PBAllianceGetInstanceListMessage.PBRequest)obj),protoWriter);
            break; }
        case 107: {
            rpc.PBAllianceGetInstanceListMessagePBResponseSerializer.Write(((rpc.PBAllianceGetInstanceListMessage.PBResponse)obj),protoWriter);
            break; }
        case 108: {
            rpc.PBAllianceGetMailsMessageSerializer.Write(((rpc.PBAllianceGetMailsMessage)obj),protoWriter);
            break; }
        case 109: {
            rpc.PBAllianceGetMailsMessagePBRequestSerializer.Write(((rpc.PBAllianceGetMailsMessage.PBRequest)obj),protoWriter);
            break; }
        case 110: {
            rpc.PBAllianceGetMailsMessagePBResponseSerializer.Write(((rpc.PBAllianceGetMailsMessage.PBResponse)obj),protoWriter);
            break; }
        // PBAllianceGetMessage follows PBAllianceGetMailsMessage because, after the shared
        // "PBAllianceGetM", the letter a in Mails precedes e in Message.
        case 111: {
            rpc.PBAllianceGetMessageSerializer.Write(((rpc.PBAllianceGetMessage)obj),protoWriter);
            break; }
        case 112: {
            rpc.PBAllianceGetMessagePBRequestSerializer.Write(((rpc.PBAllianceGetMessage.PBRequest)obj),protoWriter);
            break; }
        case 113: {
            rpc.PBAllianceGetMessagePBResponseSerializer.Write(((rpc.PBAllianceGetMessage.PBResponse)obj),protoWriter);
            break; }
        case 114: {
            rpc.PBAllianceGetRankMessageSerializer.Write(((rpc.PBAllianceGetRankMessage)obj),protoWriter);
            break; }
        case 115: {
            rpc.PBAllianceGetRankMessagePBRequestSerializer.Write(((rpc.PBAllianceGetRankMessage.PBRequest)obj),protoWriter);
            break; }
        case 116: {
            rpc.PBAllianceGetRankMessagePBResponseSerializer.Write(((rpc.PBAllianceGetRankMessage.PBResponse)obj),protoWriter);
            break; }
        // PBAllianceInstanceDropAppDetail precedes PBAllianceInstanceDropApply because, after the
        // shared "PBAllianceInstanceDropApp", D precedes l both alphabetically and by character
        // code.
        case 117: {
            rpc.PBAllianceInstanceDropAppDetailSerializer.Write(((rpc.PBAllianceInstanceDropAppDetail)obj),protoWriter);
            break; }
        case 118: {
            rpc.PBAllianceInstanceDropAppDetailPBRequestSerializer.Write(((rpc.PBAllianceInstanceDropAppDetail.PBRequest)obj),protoWriter);
            break; }
        case 119: {
            rpc.PBAllianceInstanceDropAppDetailPBResponseSerializer.Write(((rpc.PBAllianceInstanceDropAppDetail.PBResponse)obj),protoWriter);
            break; }
        case 120: {
            rpc.PBAllianceInstanceDropApplySerializer.Write(((rpc.PBAllianceInstanceDropApply)obj),protoWriter);
            break; }
        case 121: {
            rpc.PBAllianceInstanceDropApplyPBRequestSerializer.Write(((rpc.PBAllianceInstanceDropApply.PBRequest)obj),protoWriter);
            break; }
        case 122: {
            rpc.PBAllianceInstanceDropApplyPBResponseSerializer.Write(((rpc.PBAllianceInstanceDropApply.PBResponse)obj),protoWriter);
            break; }
        case 123: {
            rpc.PBAllianceInstanceDropDistSerializer.Write(((rpc.PBAllianceInstanceDropDist)obj),protoWriter);
            break; }
        case 124: {
            rpc.PBAllianceInstanceDropDistPBRequestSerializer.Write(((rpc.PBAllianceInstanceDropDist.PBRequest)obj),protoWriter);
            break; }
        case 125: {
            rpc.PBAllianceInstanceDropDistPBResponseSerializer.Write(((rpc.PBAllianceInstanceDropDist.PBResponse)obj),protoWriter);
            break; }
        // The labels 0 to 127 form a dense range with no gaps, so every value in that range
        // selects exactly one Write call. Index 126 with a PBAllianceInstanceFight object passes
        // the reference cast, and its serializer writes the body.
        case 126: {
            rpc.PBAllianceInstanceFightSerializer.Write(((rpc.PBAllianceInstanceFight)obj),protoWriter);
            break; }
        case 127: {
            // 127 is the highest index handled in this method. A larger key falls past the switch
            // and nothing is written.
            rpc.PBAllianceInstanceFightPBRequestSerializer.Write(((rpc.PBAllianceInstanceFight.PBRequest)obj),protoWriter);
            // This break ends the last case. Nothing follows the switch, so every path returns
            // void, whether a case matched or not, and the caller gets no value telling it whether
            // anything was written.
            break; }
        }
    }
}
}
