/*
 * Defines the protobuf contract for an activity configuration: end times, an icon, an id, an int
 * type, two localized key/value lists and a list of rules. PBActivityType names the type numbers
 * but is not the field's type. Three empty sealed serializers bind the class, the enum and PBEntry
 * to the shared generic base, which Serialize5 calls under keys 751, 752 and 753.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace userconfigs
{
    [ProtoContract]
    public class PBActivityConf
    {
        [ProtoMember(1)] public long endTime { get; set; }
        [ProtoMember(2)] public long endViewTime { get; set; }
        [ProtoMember(3)] public string icon { get; set; }
        [ProtoMember(4)] public int id { get; set; }
        /// <summary>
        /// Both localized maps are lists of PBEntry pairs rather than dictionaries, so a repeated
        /// key stays as a separate entry. A new object starts with an empty list, not null.
        /// </summary>
        [ProtoMember(5)] public List<PBActivityConf.PBEntry> l10nDescMap { get; set; } = new List<PBActivityConf.PBEntry>();
        [ProtoMember(6)] public List<PBActivityConf.PBEntry> l10nTitleMap { get; set; } = new List<PBActivityConf.PBEntry>();
        [ProtoMember(7)] public List<PBActivityRuleConf> rules { get; set; } = new List<PBActivityRuleConf>();
        /// <summary>
        /// Stored as a plain int, so any number round-trips. Casting it to PBActivityType does not
        /// check that the enum names the value.
        /// </summary>
        [ProtoMember(8)] public int type { get; set; }

        /// <summary>
        /// Activity types, as DataSysUser.GetActivity and GetActivityConf look them up. Frames also use some as plain
        /// numbers: 1002 the login reward, 1003 the new-level reward, 1007 the month card, 1009 the first buy, 1010
        /// the fund, 1023 and 1024 the sign-in and VIP sign-in, 0x402 (1026) the phone charge, 1037 the share
        /// reward, 1050 the score exchange, 1100 the shooter, 1101 the discount; some types have two names.
        /// </summary>
        public enum PBActivityType
        {
            OPEN_SERVER = 1001,
            LOGIN = 1002,
            NEW_LEVEL = 1003,
            FIRST_BUY = 1009,
            FUND = 1010,
            SIGN_ACCUMULATED = 1023,
            VIP_SIGN_ACCUMULATED = 1024,
            EMAIL_BIND = 1025,
            GET_MOJO_FOR_SHARE = 1037,
            EXCHANGE_POINT_LIST = 1050,
            MANUAL_SHOOTER = 1100,
            BUY = 1019,
            CONSUME_SPREE = 1102,
            LIMIT = 1103,
            MOBILE_BIND = 1104,
            NEW_MONTH = 1105,
            RECHARGE_SPREE = 1106,
            SELL = 1020,
            ACT_NORMAL = 1026,
            ACTIVITY_TYPE_4_PLAYER_LVUP = 1109,
            DAY_ACCUMULATE_PAY = 1110,
            DISCOUNT_PURCHASE = 1101,
            EVERY_DAY_GIFT = 1112,
            EVERY_DAY_RECRUIT = 1007,
            /// <summary>
            /// Several names share a value, as 1001 is shared with OPEN_SERVER here. Enum.ToString
            /// on such a value may return either name, and a switch cannot use both names as
            /// separate case labels.
            /// </summary>
            EVERYDAYFREESHOP = 1001,
            FACEBOOK_SHARE = 1115,
            FEE_CHIPS_ACTIVITY = 1050,
            FEE_VIP_CHIPS_ACTIVITY = 1024,
            GIFT_PACKAGE = 1118,
            MONTH_LIFE_CARD = 1007,
            NEW_LOGIN = 1002,
            RUSSIAN_FESTIVAL = 1121,
            SIGN_IN_ACTIVITY = 1023,
            WEEKEND_GUILD_LOVE_RECRUIT = 1009,
            WEIBO_SHARE = 1124
        }

        [ProtoContract]
        public class PBEntry
        {
            [ProtoMember(1)] public string key { get; set; }
            [ProtoMember(2)] public string value { get; set; }
        }

        /// <summary>
        /// Only SHARED is declared, and because it is 0 it is also this enum's default value.
        /// </summary>
        public enum PBShareStatus
        {
            SHARED = 0
        }
    }

    public sealed class PBActivityConfSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBActivityConf> { }
    /// <summary>
    /// The enum uses the same generic base. Serialize5 unboxes obj to int and casts it to the enum
    /// before calling Write.
    /// </summary>
    public sealed class PBActivityConfPBActivityTypeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBActivityConf.PBActivityType> { }
    public sealed class PBActivityConfPBEntrySerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBActivityConf.PBEntry> { }
}
