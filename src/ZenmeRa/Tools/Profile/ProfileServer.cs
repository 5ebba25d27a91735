using System;
using System.Collections.Generic;
using System.Net;

namespace ZenmeRa.Tools.Profile
{
	/// <summary>
	/// A small HTTP server for looking into the running game: each GET is answered by the handler
	/// registered for its path, e.g. "/objects" by the object counter.
	/// </summary>
	public class ProfileServer
	{
		public static ProfileServer ActiveServer { get; private set; }

		private HttpListener listener = new HttpListener();
		private Dictionary<string, IProfileHandler> handlers = new Dictionary<string, IProfileHandler>();

		public ObjectCounter ObjectCounter { get; private set; }

		/// <summary>
		/// prefix is what the listener answers on, e.g. "http://127.0.0.1:8686/".
		/// </summary>
		public ProfileServer(string prefix)
		{
			ObjectCounter = new ObjectCounter();
			listener.Prefixes.Add(prefix);
			handlers.Add("/objects", new Handlers.ObjectCounterHandler());
		}

		public void Start()
		{
			ActiveServer = this;
			listener.Start();
			listener.BeginGetContext(OnRequest, null);
		}

		public void Stop()
		{
			if (ActiveServer == this)
			{
				ActiveServer = null;
			}
			listener.Close();
		}

		private void OnRequest(IAsyncResult result)
		{
			HttpListenerContext context;
			try
			{
				context = listener.EndGetContext(result);
				listener.BeginGetContext(OnRequest, null);
			}
			catch (Exception)
			{
				// The listener was stopped.
				return;
			}
			IProfileHandler handler;
			if (context.Request.HttpMethod == "GET" && handlers.TryGetValue(context.Request.Url.AbsolutePath, out handler))
			{
				handler.HandleRequest(context.Request, context.Response);
			}
			else
			{
				context.Response.StatusCode = 404;
			}
			context.Response.Close();
		}
	}
}
