// Stand-in for the UnityHTTP library's HTTP.Request: sends one request for real over HTTP with
// HttpClient, in the background, and tells by isDone when the response (or the failure) is in.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace HTTP
{
    public class Request
    {
        static readonly HttpClient plainClient = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.None });
        static readonly HttpClient gzipClient = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate });

        readonly string method;
        readonly string uri;
        readonly byte[] bytes;
        volatile bool done;

        /// <summary>Asks the server for a gzip-compressed body, unpacked on arrival.</summary>
        public bool acceptGzip;

        /// <summary>Set when the request failed to reach the server or to read its answer; response is then null.</summary>
        public Exception exception;

        public Response response;

        public Request(string method, string uri, byte[] bytes)
        {
            this.method = method;
            this.uri = uri;
            this.bytes = bytes;
        }

        public bool isDone { get { return done; } }

        /// <summary>Starts sending; isDone turns true once the whole response has been read.</summary>
        public void Send()
        {
            done = false;
            exception = null;
            response = null;
            HttpClient client = acceptGzip ? gzipClient : plainClient;
            Task.Run(async () =>
            {
                try
                {
                    using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), uri))
                    {
                        if (bytes != null) message.Content = new ByteArrayContent(bytes);
                        using (HttpResponseMessage answer = await client.SendAsync(message).ConfigureAwait(false))
                        {
                            response = new Response((int)answer.StatusCode, await answer.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
                        }
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }
                done = true;
            });
        }
    }
}
