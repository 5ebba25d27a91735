using System.Net;
using UnityEngine;

namespace ZenmeRa.Tools.Profile
{
	/// <summary>
	/// interface for handler that is called when a GET HTTP request matching the Path is reveived by the server
	/// </summary>
	public interface IProfileHandler
    {
        /// <summary>
        /// Both the request and the response come from System.Net's HttpListener.
        /// </summary>
        void HandleRequest(HttpListenerRequest request, HttpListenerResponse response);
    }
}
