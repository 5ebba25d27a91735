/*
 * Holds string constants for checksum file handling: a subfolder, a remote path, the base,
 * building and battle checksum file names, and a formation file name.
 */
namespace LittleEmpire2.GameLogic.GameDefine
{
    public class GameDefine
    {
        public const string Checksum_Subfolder = "checksum" + "/";
        public const string Remote_URL_Path = "ftp://203.0.113.200/";
        public const string Checksum_TXT_Base = "basechecksum.txt";
        public const string Checksum_TXT_Building = "buildchecksum.txt";
        public const string Checksum_TXT_Battle = "battlechecksum.txt";
        public const string Formantion1 = "formantion1.txt";
    }
}
