// Stand-in for the UnityHTTP library's HTTP.Response: the status code and body of an answer.
namespace HTTP
{
    public class Response
    {
        public int status;

        public byte[] bytes;

        internal Response(int status, byte[] bytes)
        {
            this.status = status;
            this.bytes = bytes ?? new byte[0];
        }
    }
}
