/*
 * Turns a numeric key into a concrete message type and reads one message of that type from a
 * protobuf-net ProtoReader, inside a partial serializer class that extends protobuf-net's
 * TypeModel. Deserialize0 is one flat switch that uses no fields: each case either casts obj to
 * its type and passes it with the reader to that type's static Read method, or hands obj uncast to
 * a helper named after the key. Whatever the chosen call returns comes back at once as object.
 * Nothing here inspects the bytes, so the caller must pick the key that matches the message
 * waiting in the reader.
 */
namespace com.zenmera.ralrorex {
  public sealed partial class DataModelSerializer : ProtoBuf.Meta.TypeModel {

    /// <summary>
    /// Reads one message whose type is picked by key, a key from 0 to 127 in this method. obj is
    /// cast to the type named in the matching case before it reaches the serializer, so it must be
    /// null or an instance of that type. Any other non-null object makes the cast throw
    /// InvalidCastException before anything is read from protoReader.
    /// </summary>
    public object Deserialize0(int key,object obj,ProtoBuf.ProtoReader protoReader)
    {
      // The key is the only link between a number and a message type. Here the keys follow the
      // ordinal order of the types' full names: the com.zenmera chat types come first, then
      // config, LBE and rpc, with each nested type directly after its outer type. Whatever
      // supplies key must use the same numbering. If a case changes here but that source does
      // not, the bytes are read as the wrong message or the cast fails.
      switch(key){
        // The global:: prefix makes each name resolve from the root namespace. Because of it,
        // chat, rpc, config and LBE are never taken as namespaces nested under
        // com.zenmera.ralrorex, even if such names exist there.
        case 0: return global::com.zenmera.ralrorexserver.proto.chat.PBChatBaseMessageSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatBaseMessage) obj, protoReader);
        // Key 1 is one of seven cases (1, 36, 37, 40, 48, 49 and 50) that call a helper instead of
        // a type's Read method. obj reaches _1 as a plain object, so this method does no cast of
        // its own for this key, and whatever type obj must have here is not set by this switch.
        case 1: return _1(obj,protoReader);
        // From here the chat types mostly follow one layout: the outer message at key n, its
        // PBRequest at n + 1 and its PBResponse at n + 2. PBChatBroadCastMessage therefore owns
        // keys 2, 3 and 4, and key 5 begins the next type.
        case 2: return global::com.zenmera.ralrorexserver.proto.chat.PBChatBroadCastMessageSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatBroadCastMessage) obj, protoReader);
        // For a nested type, the cast writes the name with a dot,
        // PBChatBroadCastMessage.PBRequest, while the serializer class name joins both parts with
        // no separator. A new case for a nested type needs both spellings to name the same type.
        case 3: return global::com.zenmera.ralrorexserver.proto.chat.PBChatBroadCastMessagePBRequestSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatBroadCastMessage.PBRequest) obj, protoReader);
        case 4: return global::com.zenmera.ralrorexserver.proto.chat.PBChatBroadCastMessagePBResponseSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatBroadCastMessage.PBResponse) obj, protoReader);
        // PBChatCommonRequest and PBChatCommonResponse are top-level types, not nested ones, so
        // each takes a single key, 5 and 6. The outer, PBRequest, PBResponse triple resumes at 7.
        case 5: return global::com.zenmera.ralrorexserver.proto.chat.PBChatCommonRequestSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatCommonRequest) obj, protoReader);
        case 6: return global::com.zenmera.ralrorexserver.proto.chat.PBChatCommonResponseSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatCommonResponse) obj, protoReader);
        case 7: return global::com.zenmera.ralrorexserver.proto.chat.PBChatEnterChatMessageSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatEnterChatMessage) obj, protoReader);
        case 8: return global::com.zenmera.ralrorexserver.proto.chat.PBChatEnterChatMessagePBRequestSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatEnterChatMessage.PBRequest) obj, protoReader);
        case 9: return global::com.zenmera.ralrorexserver.proto.chat.PBChatEnterChatMessagePBResponseSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatEnterChatMessage.PBResponse) obj, protoReader);
        // Keys 10 to 12 repeat the triple for PBChatExitChatMessage, and 13 to 15 and 16 to 18 do
        // the same, so these outer types sit three keys apart starting from 7.
        case 10: return global::com.zenmera.ralrorexserver.proto.chat.PBChatExitChatMessageSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatExitChatMessage) obj, protoReader);
        case 11: return global::com.zenmera.ralrorexserver.proto.chat.PBChatExitChatMessagePBRequestSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatExitChatMessage.PBRequest) obj, protoReader);
        case 12: return global::com.zenmera.ralrorexserver.proto.chat.PBChatExitChatMessagePBResponseSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatExitChatMessage.PBResponse) obj, protoReader);
        case 13: return global::com.zenmera.ralrorexserver.proto.chat.PBChatIncrementMsgNumMessageSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatIncrementMsgNumMessage) obj, protoReader);
        case 14: return global::com.zenmera.ralrorexserver.proto.chat.PBChatIncrementMsgNumMessagePBRequestSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatIncrementMsgNumMessage.PBRequest) obj, protoReader);
        case 15: return global::com.zenmera.ralrorexserver.proto.chat.PBChatIncrementMsgNumMessagePBResponseSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatIncrementMsgNumMessage.PBResponse) obj, protoReader);
        case 16: return global::com.zenmera.ralrorexserver.proto.chat.PBChatListServerSessionsMessageSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatListServerSessionsMessage) obj, protoReader);
        case 17: return global::com.zenmera.ralrorexserver.proto.chat.PBChatListServerSessionsMessagePBRequestSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatListServerSessionsMessage.PBRequest) obj, protoReader);
        case 18: return global::com.zenmera.ralrorexserver.proto.chat.PBChatListServerSessionsMessagePBResponseSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatListServerSessionsMessage.PBResponse) obj, protoReader);
        // PBChatLoginMessage has a third nested type, PBLoginConf, so its group spans four keys,
        // 19 to 22. PBLoginConf sorts before PBRequest because L comes before R, which puts it at
        // 20 and moves PBRequest and PBResponse to 21 and 22.
        case 19: return global::com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessageSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessage) obj, protoReader);
        case 20: return global::com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessagePBLoginConfSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessage.PBLoginConf) obj, protoReader);
        case 21: return global::com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessagePBRequestSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessage.PBRequest) obj, protoReader);
        case 22: return global::com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessagePBResponseSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatLoginMessage.PBResponse) obj, protoReader);
        // After the four-key login group, PBChatMessageDownloadMessage at 23 to 25 and
        // PBChatSendMessage at 26 to 28 are plain triples again.
        case 23: return global::com.zenmera.ralrorexserver.proto.chat.PBChatMessageDownloadMessageSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatMessageDownloadMessage) obj, protoReader);
        case 24: return global::com.zenmera.ralrorexserver.proto.chat.PBChatMessageDownloadMessagePBRequestSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatMessageDownloadMessage.PBRequest) obj, protoReader);
        case 25: return global::com.zenmera.ralrorexserver.proto.chat.PBChatMessageDownloadMessagePBResponseSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatMessageDownloadMessage.PBResponse) obj, protoReader);
        case 26: return global::com.zenmera.ralrorexserver.proto.chat.PBChatSendMessageSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatSendMessage) obj, protoReader);
        case 27: return global::com.zenmera.ralrorexserver.proto.chat.PBChatSendMessagePBRequestSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatSendMessage.PBRequest) obj, protoReader);
        case 28: return global::com.zenmera.ralrorexserver.proto.chat.PBChatSendMessagePBResponseSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatSendMessage.PBResponse) obj, protoReader);
        case 29: return global::com.zenmera.ralrorexserver.proto.chat.PBChatServerSendMessageSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatServerSendMessage) obj, protoReader);
        // PBChatServerSendMessage has a PBRequest case at 30 but no PBResponse case, so its group
        // is only two keys long and PBChatSyncMessage starts at 31 instead of 32.
        case 30: return global::com.zenmera.ralrorexserver.proto.chat.PBChatServerSendMessagePBRequestSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatServerSendMessage.PBRequest) obj, protoReader);
        // PBChatSyncMessage returns to the full triple, taking keys 31, 32 and 33.
        case 31: return global::com.zenmera.ralrorexserver.proto.chat.PBChatSyncMessageSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatSyncMessage) obj, protoReader);
        case 32: return global::com.zenmera.ralrorexserver.proto.chat.PBChatSyncMessagePBRequestSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatSyncMessage.PBRequest) obj, protoReader);
        case 33: return global::com.zenmera.ralrorexserver.proto.chat.PBChatSyncMessagePBResponseSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatSyncMessage.PBResponse) obj, protoReader);
        // PBChatViewMessage at 34 is the last chat outer type; its nested types and the helper
        // keys 36 and 37 fill 35 to 39.
        case 34: return global::com.zenmera.ralrorexserver.proto.chat.PBChatViewMessageSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage) obj, protoReader);
        // MessagePair sorts ahead of PBMessage because M comes before P, so it takes key 35,
        // directly after its outer type.
        case 35: return global::com.zenmera.ralrorexserver.proto.chat.PBChatViewMessageMessagePairSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage.MessagePair) obj, protoReader);
        // Keys 36 and 37 sit between two PBChatViewMessage nested types. Every case number is
        // written out, so removing or adding a case never shifts the keys after it. Only the
        // supplier of key has to agree.
        case 36: return _36(obj,protoReader);
        case 37: return _37(obj,protoReader);
        // PBMessage at 38 comes before PBMessageContent at 39 because the shorter name is a prefix
        // of the longer one.
        case 38: return global::com.zenmera.ralrorexserver.proto.chat.PBChatViewMessagePBMessageSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage.PBMessage) obj, protoReader);
        case 39: return global::com.zenmera.ralrorexserver.proto.chat.PBChatViewMessagePBMessageContentSerializer.Read((global::com.zenmera.ralrorexserver.proto.chat.PBChatViewMessage.PBMessageContent) obj, protoReader);
        // Key 40 is the last chat key and, like key 1, goes to a helper with obj uncast, so the
        // chat range covers keys 0 to 40.
        case 40: return _40(obj,protoReader);
        // Keys 41 and 42 are the only entries here for the config and LBE.Data namespaces. Each
        // holds one type with no nested types, so each takes a single key.
        case 41: return global::config.PBNewerTaskPatternConfSerializer.Read((global::config.PBNewerTaskPatternConf) obj, protoReader);
        case 42: return global::LBE.Data.PlaybackDataSerializer.Read((global::LBE.Data.PlaybackData) obj, protoReader);
        // rpc.ActivityParams is a top-level type with a single key. The rpc message groups begin
        // at 44 with PBAbyssInstanceEnterMessage, whose PBRequest and PBResponse take 45 and 46.
        case 43: return global::rpc.ActivityParamsSerializer.Read((global::rpc.ActivityParams) obj, protoReader);
        case 44: return global::rpc.PBAbyssInstanceEnterMessageSerializer.Read((global::rpc.PBAbyssInstanceEnterMessage) obj, protoReader);
        case 45: return global::rpc.PBAbyssInstanceEnterMessagePBRequestSerializer.Read((global::rpc.PBAbyssInstanceEnterMessage.PBRequest) obj, protoReader);
        case 46: return global::rpc.PBAbyssInstanceEnterMessagePBResponseSerializer.Read((global::rpc.PBAbyssInstanceEnterMessage.PBResponse) obj, protoReader);
        // PBAbyssInstanceFightMessage owns the widest block in this method, keys 47 to 53: the
        // outer type, three helper keys from 48 to 50, then PBRequest, PBResponse and
        // PBSweepReward.
        case 47: return global::rpc.PBAbyssInstanceFightMessageSerializer.Read((global::rpc.PBAbyssInstanceFightMessage) obj, protoReader);
        // _48, _49 and _50 each receive obj without a cast, so this method sets no type for obj
        // under these three keys. They sit between the outer type at 47 and its PBRequest at 51.
        case 48: return _48(obj,protoReader);
        case 49: return _49(obj,protoReader);
        case 50: return _50(obj,protoReader);
        // This PBRequest lands four keys after its outer type instead of one, because the helper
        // keys fill 48 to 50.
        case 51: return global::rpc.PBAbyssInstanceFightMessagePBRequestSerializer.Read((global::rpc.PBAbyssInstanceFightMessage.PBRequest) obj, protoReader);
        case 52: return global::rpc.PBAbyssInstanceFightMessagePBResponseSerializer.Read((global::rpc.PBAbyssInstanceFightMessage.PBResponse) obj, protoReader);
        // PBSweepReward follows PBResponse because PBR sorts before PBS, which makes 53 the last
        // key of this group.
        case 53: return global::rpc.PBAbyssInstanceFightMessagePBSweepRewardSerializer.Read((global::rpc.PBAbyssInstanceFightMessage.PBSweepReward) obj, protoReader);
        // From 54 through 127 every group is exactly three keys, outer type, PBRequest and
        // PBResponse, so (key − 54) mod 3 gives the role: 0 for the outer type, 1 for PBRequest, 2
        // for PBResponse. For key 100, 46 mod 3 is 1, and case 100 is indeed
        // PBAllianceFetchDetailMessage.PBRequest. Adding or removing a type inside this run breaks
        // that arithmetic for every later key.
        case 54: return global::rpc.PBAbyssInstanceGetRewardMessageSerializer.Read((global::rpc.PBAbyssInstanceGetRewardMessage) obj, protoReader);
        case 55: return global::rpc.PBAbyssInstanceGetRewardMessagePBRequestSerializer.Read((global::rpc.PBAbyssInstanceGetRewardMessage.PBRequest) obj, protoReader);
        case 56: return global::rpc.PBAbyssInstanceGetRewardMessagePBResponseSerializer.Read((global::rpc.PBAbyssInstanceGetRewardMessage.PBResponse) obj, protoReader);
        case 57: return global::rpc.PBAbyssInstancePrepareMessageSerializer.Read((global::rpc.PBAbyssInstancePrepareMessage) obj, protoReader);
        case 58: return global::rpc.PBAbyssInstancePrepareMessagePBRequestSerializer.Read((global::rpc.PBAbyssInstancePrepareMessage.PBRequest) obj, protoReader);
        case 59: return global::rpc.PBAbyssInstancePrepareMessagePBResponseSerializer.Read((global::rpc.PBAbyssInstancePrepareMessage.PBResponse) obj, protoReader);
        case 60: return global::rpc.PBAbyssInstanceRankPlaybackMessageSerializer.Read((global::rpc.PBAbyssInstanceRankPlaybackMessage) obj, protoReader);
        case 61: return global::rpc.PBAbyssInstanceRankPlaybackMessagePBRequestSerializer.Read((global::rpc.PBAbyssInstanceRankPlaybackMessage.PBRequest) obj, protoReader);
        case 62: return global::rpc.PBAbyssInstanceRankPlaybackMessagePBResponseSerializer.Read((global::rpc.PBAbyssInstanceRankPlaybackMessage.PBResponse) obj, protoReader);
        // Keys 63 to 71 hold the account verify code, activity and agree invite groups, three keys
        // each, and the alliance groups follow from 72.
        case 63: return global::rpc.PBAccountVerifyCodeMessageSerializer.Read((global::rpc.PBAccountVerifyCodeMessage) obj, protoReader);
        case 64: return global::rpc.PBAccountVerifyCodeMessagePBRequestSerializer.Read((global::rpc.PBAccountVerifyCodeMessage.PBRequest) obj, protoReader);
        case 65: return global::rpc.PBAccountVerifyCodeMessagePBResponseSerializer.Read((global::rpc.PBAccountVerifyCodeMessage.PBResponse) obj, protoReader);
        case 66: return global::rpc.PBActivityRecuiteMessageSerializer.Read((global::rpc.PBActivityRecuiteMessage) obj, protoReader);
        case 67: return global::rpc.PBActivityRecuiteMessagePBRequestSerializer.Read((global::rpc.PBActivityRecuiteMessage.PBRequest) obj, protoReader);
        case 68: return global::rpc.PBActivityRecuiteMessagePBResponseSerializer.Read((global::rpc.PBActivityRecuiteMessage.PBResponse) obj, protoReader);
        case 69: return global::rpc.PBAgreeInviteMessageSerializer.Read((global::rpc.PBAgreeInviteMessage) obj, protoReader);
        case 70: return global::rpc.PBAgreeInviteMessagePBRequestSerializer.Read((global::rpc.PBAgreeInviteMessage.PBRequest) obj, protoReader);
        case 71: return global::rpc.PBAgreeInviteMessagePBResponseSerializer.Read((global::rpc.PBAgreeInviteMessage.PBResponse) obj, protoReader);
        // PBAllianceAllowRequestMessage opens the alliance run. From here, nineteen alliance outer
        // types sit at every third key from 72 to 126, and each is followed by its PBRequest.
        case 72: return global::rpc.PBAllianceAllowRequestMessageSerializer.Read((global::rpc.PBAllianceAllowRequestMessage) obj, protoReader);
        case 73: return global::rpc.PBAllianceAllowRequestMessagePBRequestSerializer.Read((global::rpc.PBAllianceAllowRequestMessage.PBRequest) obj, protoReader);
        case 74: return global::rpc.PBAllianceAllowRequestMessagePBResponseSerializer.Read((global::rpc.PBAllianceAllowRequestMessage.PBResponse) obj, protoReader);
        case 75: return global::rpc.PBAllianceCancelRequestJoinMessageSerializer.Read((global::rpc.PBAllianceCancelRequestJoinMessage) obj, protoReader);
        case 76: return global::rpc.PBAllianceCancelRequestJoinMessagePBRequestSerializer.Read((global::rpc.PBAllianceCancelRequestJoinMessage.PBRequest) obj, protoReader);
        case 77: return global::rpc.PBAllianceCancelRequestJoinMessagePBResponseSerializer.Read((global::rpc.PBAllianceCancelRequestJoinMessage.PBResponse) obj, protoReader);
        case 78: return global::rpc.PBAllianceChangeAllianceChiefMessageSerializer.Read((global::rpc.PBAllianceChangeAllianceChiefMessage) obj, protoReader);
        case 79: return global::rpc.PBAllianceChangeAllianceChiefMessagePBRequestSerializer.Read((global::rpc.PBAllianceChangeAllianceChiefMessage.PBRequest) obj, protoReader);
        case 80: return global::rpc.PBAllianceChangeAllianceChiefMessagePBResponseSerializer.Read((global::rpc.PBAllianceChangeAllianceChiefMessage.PBResponse) obj, protoReader);
        case 81: return global::rpc.PBAllianceChangeIconMessageSerializer.Read((global::rpc.PBAllianceChangeIconMessage) obj, protoReader);
        case 82: return global::rpc.PBAllianceChangeIconMessagePBRequestSerializer.Read((global::rpc.PBAllianceChangeIconMessage.PBRequest) obj, protoReader);
        case 83: return global::rpc.PBAllianceChangeIconMessagePBResponseSerializer.Read((global::rpc.PBAllianceChangeIconMessage.PBResponse) obj, protoReader);
        case 84: return global::rpc.PBAllianceContributeResourceMessageSerializer.Read((global::rpc.PBAllianceContributeResourceMessage) obj, protoReader);
        case 85: return global::rpc.PBAllianceContributeResourceMessagePBRequestSerializer.Read((global::rpc.PBAllianceContributeResourceMessage.PBRequest) obj, protoReader);
        case 86: return global::rpc.PBAllianceContributeResourceMessagePBResponseSerializer.Read((global::rpc.PBAllianceContributeResourceMessage.PBResponse) obj, protoReader);
        case 87: return global::rpc.PBAllianceCreateMessageSerializer.Read((global::rpc.PBAllianceCreateMessage) obj, protoReader);
        case 88: return global::rpc.PBAllianceCreateMessagePBRequestSerializer.Read((global::rpc.PBAllianceCreateMessage.PBRequest) obj, protoReader);
        case 89: return global::rpc.PBAllianceCreateMessagePBResponseSerializer.Read((global::rpc.PBAllianceCreateMessage.PBResponse) obj, protoReader);
        case 90: return global::rpc.PBAllianceDemotionMessageSerializer.Read((global::rpc.PBAllianceDemotionMessage) obj, protoReader);
        case 91: return global::rpc.PBAllianceDemotionMessagePBRequestSerializer.Read((global::rpc.PBAllianceDemotionMessage.PBRequest) obj, protoReader);
        case 92: return global::rpc.PBAllianceDemotionMessagePBResponseSerializer.Read((global::rpc.PBAllianceDemotionMessage.PBResponse) obj, protoReader);
        case 93: return global::rpc.PBAllianceDenyRequestMessageSerializer.Read((global::rpc.PBAllianceDenyRequestMessage) obj, protoReader);
        case 94: return global::rpc.PBAllianceDenyRequestMessagePBRequestSerializer.Read((global::rpc.PBAllianceDenyRequestMessage.PBRequest) obj, protoReader);
        case 95: return global::rpc.PBAllianceDenyRequestMessagePBResponseSerializer.Read((global::rpc.PBAllianceDenyRequestMessage.PBResponse) obj, protoReader);
        case 96: return global::rpc.PBAllianceDismissMessageSerializer.Read((global::rpc.PBAllianceDismissMessage) obj, protoReader);
        case 97: return global::rpc.PBAllianceDismissMessagePBRequestSerializer.Read((global::rpc.PBAllianceDismissMessage.PBRequest) obj, protoReader);
        case 98: return global::rpc.PBAllianceDismissMessagePBResponseSerializer.Read((global::rpc.PBAllianceDismissMessage.PBResponse) obj, protoReader);
        case 99: return global::rpc.PBAllianceFetchDetailMessageSerializer.Read((global::rpc.PBAllianceFetchDetailMessage) obj, protoReader);
        case 100: return global::rpc.PBAllianceFetchDetailMessagePBRequestSerializer.Read((global::rpc.PBAllianceFetchDetailMessage.PBRequest) obj, protoReader);
        case 101: return global::rpc.PBAllianceFetchDetailMessagePBResponseSerializer.Read((global::rpc.PBAllianceFetchDetailMessage.PBResponse) obj, protoReader);
        case 102: return global::rpc.PBAllianceGetApplicantsMessageSerializer.Read((global::rpc.PBAllianceGetApplicantsMessage) obj, protoReader);
        case 103: return global::rpc.PBAllianceGetApplicantsMessagePBRequestSerializer.Read((global::rpc.PBAllianceGetApplicantsMessage.PBRequest) obj, protoReader);
        case 104: return global::rpc.PBAllianceGetApplicantsMessagePBResponseSerializer.Read((global::rpc.PBAllianceGetApplicantsMessage.PBResponse) obj, protoReader);
        case 105: return global::rpc.PBAllianceGetInstanceListMessageSerializer.Read((global::rpc.PBAllianceGetInstanceListMessage) obj, protoReader);
        case 106: return global::rpc.PBAllianceGetInstanceListMessagePBRequestSerializer.Read((global::rpc.PBAllianceGetInstanceListMessage.PBRequest) obj, protoReader);
        case 107: return global::rpc.PBAllianceGetInstanceListMessagePBResponseSerializer.Read((global::rpc.PBAllianceGetInstanceListMessage.PBResponse) obj, protoReader);
        case 108: return global::rpc.PBAllianceGetMailsMessageSerializer.Read((global::rpc.PBAllianceGetMailsMessage) obj, protoReader);
        case 109: return global::rpc.PBAllianceGetMailsMessagePBRequestSerializer.Read((global::rpc.PBAllianceGetMailsMessage.PBRequest) obj, protoReader);
        case 110: return global::rpc.PBAllianceGetMailsMessagePBResponseSerializer.Read((global::rpc.PBAllianceGetMailsMessage.PBResponse) obj, protoReader);
        // PBAllianceGetMessage follows PBAllianceGetMailsMessage because the names first differ at
        // a against e. Mails therefore comes first, even though Message gives the shorter name.
        case 111: return global::rpc.PBAllianceGetMessageSerializer.Read((global::rpc.PBAllianceGetMessage) obj, protoReader);
        case 112: return global::rpc.PBAllianceGetMessagePBRequestSerializer.Read((global::rpc.PBAllianceGetMessage.PBRequest) obj, protoReader);
        case 113: return global::rpc.PBAllianceGetMessagePBResponseSerializer.Read((global::rpc.PBAllianceGetMessage.PBResponse) obj, protoReader);
        case 114: return global::rpc.PBAllianceGetRankMessageSerializer.Read((global::rpc.PBAllianceGetRankMessage) obj, protoReader);
        case 115: return global::rpc.PBAllianceGetRankMessagePBRequestSerializer.Read((global::rpc.PBAllianceGetRankMessage.PBRequest) obj, protoReader);
        case 116: return global::rpc.PBAllianceGetRankMessagePBResponseSerializer.Read((global::rpc.PBAllianceGetRankMessage.PBResponse) obj, protoReader);
        // The instance drop types carry no Message suffix but keep the same three-key layout, with
        // PBAllianceInstanceDropAppDetail at 117, its PBRequest at 118 and its PBResponse at 119.
        // DropAppDetail precedes DropApply because D sorts before l at the first differing letter.
        case 117: return global::rpc.PBAllianceInstanceDropAppDetailSerializer.Read((global::rpc.PBAllianceInstanceDropAppDetail) obj, protoReader);
        case 118: return global::rpc.PBAllianceInstanceDropAppDetailPBRequestSerializer.Read((global::rpc.PBAllianceInstanceDropAppDetail.PBRequest) obj, protoReader);
        case 119: return global::rpc.PBAllianceInstanceDropAppDetailPBResponseSerializer.Read((global::rpc.PBAllianceInstanceDropAppDetail.PBResponse) obj, protoReader);
        case 120: return global::rpc.PBAllianceInstanceDropApplySerializer.Read((global::rpc.PBAllianceInstanceDropApply) obj, protoReader);
        case 121: return global::rpc.PBAllianceInstanceDropApplyPBRequestSerializer.Read((global::rpc.PBAllianceInstanceDropApply.PBRequest) obj, protoReader);
        case 122: return global::rpc.PBAllianceInstanceDropApplyPBResponseSerializer.Read((global::rpc.PBAllianceInstanceDropApply.PBResponse) obj, protoReader);
        case 123: return global::rpc.PBAllianceInstanceDropDistSerializer.Read((global::rpc.PBAllianceInstanceDropDist) obj, protoReader);
        case 124: return global::rpc.PBAllianceInstanceDropDistPBRequestSerializer.Read((global::rpc.PBAllianceInstanceDropDist.PBRequest) obj, protoReader);
        case 125: return global::rpc.PBAllianceInstanceDropDistPBResponseSerializer.Read((global::rpc.PBAllianceInstanceDropDist.PBResponse) obj, protoReader);
        // Key 126 is the last outer type in this method, and the run formula agrees: (126 − 54)
        // mod 3 is 0.
        case 126: return global::rpc.PBAllianceInstanceFightSerializer.Read((global::rpc.PBAllianceInstanceFight) obj, protoReader);
        // Key 127 is the top of this method's range. PBAllianceInstanceFight.PBRequest has a case
        // here, but no key in this switch reads PBAllianceInstanceFight.PBResponse, so a key of
        // 128 goes to default.
        case 127: return global::rpc.PBAllianceInstanceFightPBRequestSerializer.Read((global::rpc.PBAllianceInstanceFight.PBRequest) obj, protoReader);
        // Any key with no case, such as a negative number or 128, returns null without calling a
        // Read method or helper. protoReader is left where it was, and obj is neither cast nor
        // used.
        default: return null;
      }
    }
  }
}
