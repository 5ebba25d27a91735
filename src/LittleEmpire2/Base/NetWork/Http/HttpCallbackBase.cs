/*
 * Routes a response status to one of three optional delegates. OnResponse switches on the status
 * and calls OnSuccess, OnError or OnCancel, and each of these invokes its delegate only when one
 * is set. All four methods are virtual, so a subclass can replace the routing or any single
 * outcome.
 */
using rpc;
using System;

namespace LittleEmpire2.Base.Network.Http
{
	public class HttpCallbackBase
	{
		public enum ResponseStatus
		{
			Success,
			Error,
			Cancel
		}

		public Action<bool, PBBaseMessage, PBBaseMessage> ResponseCallback;
		public Action<PBBaseMessage, PBBaseMessage> SuccessCallback;
		public Action<PBBaseMessage, PBBaseMessage> ErrorCallback;
		/// <summary>
		/// No constructor sets this delegate, so callers must assign it directly to hear about
		/// cancellations.
		/// </summary>
		public Action<PBBaseMessage> CancelCallback;

		public HttpCallbackBase ()
		{
		}

		public HttpCallbackBase (Action<PBBaseMessage, PBBaseMessage> successCallback)
		{
			SuccessCallback = successCallback;
		}

		public HttpCallbackBase (Action<PBBaseMessage, PBBaseMessage> successCallback, Action<PBBaseMessage, PBBaseMessage> errorCallback)
		{
			SuccessCallback = successCallback;
			ErrorCallback = errorCallback;
		}

		/// <summary>
		/// A status outside the three enum values matches no case, and nothing is invoked.
		/// </summary>
		public virtual void OnResponse (ResponseStatus status, PBBaseMessage requestMessage, PBBaseMessage responseMessage)
		{
			switch (status)
			{
				case ResponseStatus.Success:
					OnSuccess (requestMessage, responseMessage);
					break;
				case ResponseStatus.Error:
					OnError (requestMessage, responseMessage);
					break;
				case ResponseStatus.Cancel:
					// A cancel has no response, so only the request message is passed on.
					OnCancel (requestMessage);
					break;
			}
		}

		public virtual void OnSuccess (PBBaseMessage requestMessage, PBBaseMessage responseMessage)
		{
			if (SuccessCallback != null)
			{
				SuccessCallback (requestMessage, responseMessage);
			}
		}

		public virtual void OnError (PBBaseMessage requestMessage, PBBaseMessage responseMessage)
		{
			if (ErrorCallback != null)
			{
				ErrorCallback (requestMessage, responseMessage);
			}
		}

		public virtual void OnCancel (PBBaseMessage requestMessage)
		{
			if (CancelCallback != null)
			{
				CancelCallback (requestMessage);
			}
		}
	}
}
