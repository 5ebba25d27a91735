/*
 * Answers a profile request with the active server's object counter snapshot as a JSON object that
 * maps each type's short name to its count. The body is UTF-8 and is sent with an explicit content
 * length.
 */
using System.Linq;
using System.Net;
using System.Text;

namespace ZenmeRa.Tools.Profile.Handlers
{
	public class ObjectCounterHandler : IProfileHandler
	{
		public void HandleRequest(HttpListenerRequest request, HttpListenerResponse response)
		{
			var snapshot = ProfileServer.ActiveServer.ObjectCounter.GenerateSnapshot();
			var jsonStr = "{ " + string.Join(",", snapshot.Select(e => "\"" + e.Key.Name + "\":" + e.Value).ToArray()) + " }";
			var bytes = Encoding.UTF8.GetBytes(jsonStr);

			response.ContentType = "text/json";
			response.ContentLength64 = bytes.LongLength;
			response.OutputStream.Write(bytes, 0, bytes.Length);			
		}
	}
}
