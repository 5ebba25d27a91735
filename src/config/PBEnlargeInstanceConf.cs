/*
 * Protobuf record of one instance level on fields 1 to 11: level and user-level thresholds, map
 * and UI master ids, scene data, wall hp and text ids.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBEnlargeInstanceConf
    {
        [ProtoMember(1)] public int cityLevel { get; set; }
        [ProtoMember(2)] public string descriptionId { get; set; }
        /// <summary>
        /// Declared as a float here, while the elite instance record stores heroExp as an int.
        /// </summary>
        [ProtoMember(3)] public float heroExp { get; set; }
        [ProtoMember(4)] public int levelIndex { get; set; }
        [ProtoMember(5)] public int mapMasterId { get; set; }
        [ProtoMember(6)] public int minUserLevel { get; set; }
        [ProtoMember(7)] public string scene { get; set; }
        [ProtoMember(8)] public int sceneColor { get; set; }
        /// <summary>
        /// The wire format identifies this member by field 9, not by its name, so renaming the
        /// property keeps stored data readable.
        /// </summary>
        [ProtoMember(9)] public string sucessHintID { get; set; }
        [ProtoMember(10)] public int uiMasterId { get; set; }
        [ProtoMember(11)] public int wallHp { get; set; }
    }
}
