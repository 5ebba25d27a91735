/*
 * Packs two 16-bit ids into one int message id.
 */
namespace LittleEmpire2.Base.NetWork
{
    class MsgIDSplicer
    {
        public static int Splice(short type_id, short msg_id)
        {
            // Example: type 2 and message 5 give 0x00020005, which is 131077.
            int result = type_id << 16 | msg_id;
            return result;
        }
    }
}
