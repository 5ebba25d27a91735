/*
 * Batches queued protobuf request messages into one length-prefixed POST body, polls that request
 * and hands each response back to its caller's callback in order. SendMessage fills requestQueue,
 * and OnUpdate must be called regularly to drive a state machine of Idle, Sending and
 * NetworkErrorPending. When a send starts, up to MaxBatchSize items move into processList.
 * OnSendingUpdate then waits for completion or timeout, and either dispatches the responses,
 * cancels, or changes state. After a network error the manager waits in NetworkErrorPending until
 * HandlePendingRequests either resends the same batch or discards it.
 */
using com.zenmera.ralrorex;
using HTTP;
using LittleEmpire2.Deployment;
using LittleEmpire2.Log;
using rpc;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace LittleEmpire2.Base.Network.Http
{
	// This class is not thread-safe.
	// Prevents starting multiple batch requests until the server response is received.
	public class HttpManagerBase
	{
		/// <summary>
		/// Pairs a request with the callback that must receive its outcome; responses are matched
		/// to items only by their position in the batch.
		/// </summary>
		private class RequestItem
		{
			public PBBaseMessage RequestMessage { get; private set; }
			public HttpCallbackBase Callback { get; private set; }

			public RequestItem (PBBaseMessage requestMessage, HttpCallbackBase callback)
			{
				RequestMessage = requestMessage;
				Callback = callback;
			}
		}

		/// <summary>
		/// NetworkErrorPending is left only through HandlePendingRequests, because OnUpdate does
		/// nothing in that state.
		/// </summary>
		public enum SendingState
		{
			Idle,
			Sending,
			NetworkErrorPending,
		}

		public enum TrackType
		{
			ConnectionIssue,
			HttpIssue,
			ResponseHandleIssue,
			GameLogicRoutine,
		}

		// Maximum messages per batch.
		private const int MaxBatchSize = 16;
		// If no response is received after this sec is elapse
		protected const float TimeoutDuration = 30f;
		/// <summary>
		/// Replaced on every LaunchHttpRequest and polled by OnSendingUpdate while the state is
		/// Sending.
		/// </summary>
		private Request httpRequest;
		/// <summary>
		/// Set from Time.time when a request is launched, so the timeout counts game seconds since
		/// the latest launch or resend.
		/// </summary>
		protected float startSendTime;
		private UrlGroup urlGroup;
		/// <summary>
		/// Items waiting for a batch; SendMessage adds to it and DequeueOneBatchToProcessQueue
		/// drains it.
		/// </summary>
		private Queue<RequestItem> requestQueue = new Queue<RequestItem>();
		/// <summary>
		/// The batch in flight, in the same order as its serialized messages, which is also the
		/// order responses are matched in.
		/// </summary>
		private List<RequestItem> processList = new List<RequestItem>();

		/// <summary>
		/// Starts sending batch request.
		/// </summary>
		public event Action<List<PBBaseMessage>> SendStartEvent;
		/// <summary>
		/// Raised only when the state leaves Sending, whether to Idle or to NetworkErrorPending.
		/// </summary>
		public event Action SendExitEvent;
		/// <summary>
		/// Receives the messages still in processList; they are kept there so that
		/// HandlePendingRequests can resend them.
		/// </summary>
		public event Action<List<PBBaseMessage>> NetworkErrorEvent;
		public event Action<List<PBBaseMessage>> ServerErrorEvent;


		public HttpManagerBase ()
		{
			this.State = SendingState.Idle;
		}

		public UrlGroup UrlGroup
		{
			get
			{
				return urlGroup;
			}
			set
			{
				urlGroup = value;
			}
		}

		private static List<string> EnsureHttpPrefixes (List<string> urls)
		{
			List<string> urlsHttpPrefixed = new List<string> (urls);
			for (int i = 0; i < urlsHttpPrefixed.Count; i++)
			{
				if (!urlsHttpPrefixed [i].StartsWith ("http://", StringComparison.OrdinalIgnoreCase)
					&& !urlsHttpPrefixed [i].StartsWith ("https://", StringComparison.OrdinalIgnoreCase))
				{
					urlsHttpPrefixed [i] = "http://" + urlsHttpPrefixed [i];
				}
			}
			return urlsHttpPrefixed;
		}

		private static List<string> EnsureHttpPrefixes (string[] urls)
		{
			return EnsureHttpPrefixes (urls.ToList ());
		}

		/// <summary>
		/// The getter builds the URL group from the deployment server list the first time it is
		/// read; the setter replaces the group with a single prefixed URL.
		/// </summary>
		public string Url
		{
			get
			{
				if (urlGroup == null)
				{
					SwitchUrlToSSO ();
				}
				return urlGroup.Url;
			}
			set
			{
				urlGroup = new UrlGroup (EnsureHttpPrefixes (new string[] { value }));
			}
		}

		public void SwitchUrlToSSO ()
		{
			Logger.LogCyan ("Switch to SSO URL.");
			urlGroup = new UrlGroup (EnsureHttpPrefixes (DeployManager.Server.Urls));
		}

		public SendingState State { get; private set; }
		/// <summary>
		/// Static, so every manager instance shares one serializer.
		/// </summary>
		static DataModelSerializer serializer = new DataModelSerializer ();

		/// <summary>
		/// The body is empty, so every Log call in this class produces no output.
		/// </summary>
		protected void Log (object message)
		{
		}

		/// <summary>
		/// Reads Url, so tracking can itself create the URL group if none exists yet.
		/// </summary>
		public void Track (TrackType type, string info)
		{
			GameTracker.Instance.Track (Enum.GetName (typeof (TrackType), type), "[" + Url + "]" + info);
		}

		/// <summary>
		/// When not Idle, the item only waits; OnBatchRequestAllSuccess picks it up after the
		/// current batch succeeds.
		/// </summary>
		public void SendMessage (PBBaseMessage requestMessage, HttpCallbackBase callback)
		{
			Log ("Send message: " + requestMessage.action);
			requestQueue.Enqueue (new RequestItem (requestMessage, callback));
			if (State == SendingState.Idle)
			{
				OnIdleUpdate ();
			}
		}

		/// <summary>
		/// Discarding cancels both the batch and the queue; retrying resends the existing
		/// processList as is, without taking more items from the queue.
		/// </summary>
		public void HandlePendingRequests (bool discard)
		{
			if (discard)
			{
				CancelCurrentQueuedRequests ();
				ToIdleState ();
			}
			else
			{
				// The state here is NetworkErrorPending, so this transition raises SendStartEvent
				// again for the resent batch.
				ToSendingState ();
				LaunchHttpRequest ();
			}
		}

		/// <summary>
		/// Must be called regularly, for example once per frame, because nothing else polls the
		/// request or starts queued sends.
		/// </summary>
		public void OnUpdate ()
		{
			switch (State)
			{
				case SendingState.Idle:
					{
						OnIdleUpdate ();
						break;
					}
				case SendingState.Sending:
					{
						OnSendingUpdate ();
						break;
					}
				case SendingState.NetworkErrorPending:
					{
						break;
					}
			}
		}

		/// <summary>
		/// Virtual so subclasses can change the rule; for example, a send started at 10s times out
		/// once Time.time passes 40s.
		/// </summary>
		protected virtual bool CheckIfTimeout ()
		{
			return Time.time - startSendTime > TimeoutDuration;
		}

		/// <summary>
		/// Takes at most MaxBatchSize items; with 20 queued, 16 go into this batch and 4 stay
		/// queued.
		/// </summary>
		private void DequeueOneBatchToProcessQueue ()
		{
			for (int i = 0; i < MaxBatchSize && requestQueue.Count > 0; i++)
			{
				RequestItem request = requestQueue.Dequeue ();
				processList.Add (request);
			}
		}

		private void OnIdleUpdate ()
		{
			if (requestQueue.Count > 0)
			{
				StartSend ();
			}
		}

		/// <summary>
		/// Launching before changing state means SendStartEvent sees processList with any messages
		/// that failed to serialize already removed.
		/// </summary>
		private void StartSend ()
		{
			DequeueOneBatchToProcessQueue ();
			LaunchHttpRequest ();
			ToSendingState ();
		}

		private void ToIdleState ()
		{
			Log (this.State + " -> Idle");
			if (this.State == SendingState.Sending && SendExitEvent != null)
			{
				SendExitEvent ();
			}
			this.State = SendingState.Idle;
		}

		private void ToSendingState ()
		{
			Log (State + " -> Sending");
			if (this.State != SendingState.Sending && SendStartEvent != null)
			{
				SendStartEvent (processList.Select (e => e.RequestMessage).ToList ());
			}
			this.State = SendingState.Sending;
		}

		private void ToNetworkErrorPendingState ()
		{
			Log (State + " -> NetworkErrorPending");
			if (this.State == SendingState.Sending && SendExitEvent != null)
			{
				SendExitEvent ();
			}
			this.State = SendingState.NetworkErrorPending;
		}

		/// <summary>
		/// Switches the group to its other URL so the next attempt uses a different address.
		/// </summary>
		private void FlipUrl ()
		{
			if (urlGroup != null)
			{
				urlGroup.Flip ();
				Logger.LogYellow ("Flip URL to: " + urlGroup.Url);
			}
		}

		/// <summary>
		/// Writes every message with a base-128 varint length prefix into one buffer and posts it,
		/// even if every message failed and the body is empty.
		/// </summary>
		private void LaunchHttpRequest ()
		{
			startSendTime = Time.time;			
			Log ("********************* LaunchHttpRequest , begin");
			List<RequestItem> unsent = new List<RequestItem> ();
			using (MemoryStream requestStream = new MemoryStream (1024))
			{
				for (int i = 0; i < processList.Count; i++)
				{
					Log ("@@@@@@@@ for  i:" + i);
					long start = requestStream.Position;
					try
					{
						serializer.SerializeWithLengthPrefix (requestStream, processList [i].RequestMessage, typeof (PBBaseMessage), ProtoBuf.PrefixStyle.Base128, 0);
					}
					catch (Exception e)
					{
						Log ("Serialization error: " + e.Message + "\n" + e.StackTrace);
						// Truncates back to where this message began so that partial bytes do not
						// corrupt the body; i-- keeps the next item from being skipped after
						// RemoveAt.
						requestStream.SetLength (start);
						unsent.Add (processList [i]);
						processList.RemoveAt (i--);
					}
				}
				Log ("@@@@@@@@ SerializeWithLengthPrefix over!");

				httpRequest = new Request ("POST", Url, requestStream.ToArray ());
			}
			Log ("********************* LaunchHttpRequest ,  end");

			httpRequest.acceptGzip = true;

			httpRequest.Send ();

			// Messages that failed to serialize are reported as Cancel only after the send has
			// started.
			foreach (RequestItem item in unsent)
			{
				item.Callback.OnResponse (HttpCallbackBase.ResponseStatus.Cancel, item.RequestMessage, null);
			}
		}

		/// <summary>
		/// processList is kept intact here so that a later retry can resend exactly this batch.
		/// </summary>
		private void OnNetworkError ()
		{
			Log ("OnNetworkError invoked.");
			FlipUrl ();
			ToNetworkErrorPendingState ();
			if (NetworkErrorEvent != null)
			{
				NetworkErrorEvent (processList.Select (e => e.RequestMessage).ToList ());
			}
			else
			{
				Log ("Network event: error handler shall not be null.");
			}
		}

		/// <summary>
		/// Stays in Sending and moves straight on to the next batch; ToSendingState raises no
		/// SendStartEvent because the state is already Sending.
		/// </summary>
		private void OnBatchRequestAllSuccess ()
		{
			Log ("OnBatchRequestAllSuccess invoked.");
			if (requestQueue.Count > 0)
			{
				ToSendingState ();
				DequeueOneBatchToProcessQueue ();
				LaunchHttpRequest ();
			}
			else
			{
				ToIdleState ();
			}
		}

		/// <summary>
		/// Flips the URL, reports the batch through ServerErrorEvent and returns to Idle without
		/// retrying.
		/// </summary>
		private void OnBatchRequestError (int httpStatus)
		{
			Log ("OnBatchRequestError invoked, HTTP status: " + httpStatus);
			FlipUrl ();
			if (ServerErrorEvent != null)
			{
				ServerErrorEvent (processList.Select (e => e.RequestMessage).ToList ());
			}
			ToIdleState ();
		}

		/// <summary>
		/// Checks in this order: transport exception, 4xx, 5xx, any other non-2xx status, empty
		/// body, and only then decodes; if the request is still pending, it checks for a timeout.
		/// </summary>
		private void OnSendingUpdate ()
		{
			if (httpRequest.isDone)
			{
				if (httpRequest.exception != null)
				{
					// Network failed
					Track (TrackType.ConnectionIssue, "[Connection Failure]" + httpRequest.exception.Message);
					OnNetworkError ();
				}
				else if (httpRequest.response.status >= 400 && httpRequest.response.status < 500)
				{
					Track (TrackType.HttpIssue, "HttpReqIssue, StatusCode: " + httpRequest.response.status);
					// HTTP Request Error, 4xx, do not retry
					OnBatchRequestError (httpRequest.response.status);
				}
				else if (httpRequest.response.status >= 500 && httpRequest.response.status < 600)
				{
					Track (TrackType.HttpIssue, "HttpServerIssue, StatusCode: " + httpRequest.response.status);
					// Server side error, 5xx, do not retry
					OnBatchRequestError (httpRequest.response.status);
				}
				else if (httpRequest.response.status < 200 || httpRequest.response.status >= 300)
				{
					Track (TrackType.HttpIssue, "HttpUnknownIssue, StatusCode: " + httpRequest.response.status);
					// Not 2xx, unexpected status
					OnBatchRequestError (httpRequest.response.status);
				}
				else if (httpRequest.response.bytes.Length == 0)
				{
					Track (TrackType.HttpIssue, "HttpZeroSizeResponseIssue");
					// Empty response, network failed.
					OnBatchRequestError (0);
				}
				else
				{
					// Deserialize
					List<PBBaseMessage> responseList = new List<PBBaseMessage> ();
						
					bool deserializeSucceed = true;

					byte[] responseContent = httpRequest.response.bytes;

					using (MemoryStream responseStream = new MemoryStream (responseContent))
					{
						try
						{
							// Reads length-prefixed messages until the stream ends, and an
							// exception partway through discards the whole batch.
							foreach (PBBaseMessage responseMessage in serializer.DeserializeItems<PBBaseMessage>(responseStream, ProtoBuf.PrefixStyle.Base128, 0))
							{
								responseList.Add(responseMessage);
							}
						}
						catch (Exception e)
						{
							Log ("Exception on handling HTTP response: " + e.Message);
							Track (TrackType.ResponseHandleIssue, "ExceptionOnResDeserization: " + e.Message);
							deserializeSucceed = false;
						}

					}

					if (deserializeSucceed)
					{
						bool allSucceed = true;
						// The i-th response goes to the oldest remaining item; responses beyond
						// the number sent are only tracked, and items left unanswered are cleared
						// after the loop without any callback.
						for (int i = 0; i < responseList.Count; i++)
						{
							if (processList.Count > 0)
							{
								// Deserialize process
								RequestItem request = processList [0];
								processList.RemoveAt (0);
								PBBaseMessage response = responseList [i];
								// Finds the response's status block by the request's action name
								// through reflection.
								PBCommonResponse commonResponse = response.GetCommonResponseOfAction (request.RequestMessage.action);

								// Exceptions thrown by a callback are tracked and logged so that
								// the rest of the batch can still be handled.
								try
								{
									request.Callback.OnResponse (commonResponse.success ?
									 	HttpCallbackBase.ResponseStatus.Success : HttpCallbackBase.ResponseStatus.Error, request.RequestMessage, response);
									if (!commonResponse.success)
									{
										Track (TrackType.GameLogicRoutine, "GameLogicErrNo: " + commonResponse.error);
									}
								}
								catch (Exception e)
								{
									string requestActionName = "[null]";
									if (request.RequestMessage != null)
									{
										requestActionName = request.RequestMessage.action.ToString();
									}
									Track (TrackType.ResponseHandleIssue, "OnResHandle: " + requestActionName + ", " + e.Message);
									Debug.LogWarning ("Caught exception on handling request: " 
										+ requestActionName + ", message: " + e.Message + "\nStack Trace: \n" + e.StackTrace);
								}
								// The first failed response cancels the rest of the batch and the
								// whole queue, then stops matching responses.
								if (!commonResponse.success)
								{
									CancelCurrentQueuedRequests ();
									allSucceed = false;
									break;
								}
							}
							else
							{
								Track (TrackType.ResponseHandleIssue, "OnResHandleCountMismatch: " + responseList.Count + "/" + processList.Count);
								Log ("Response count " + responseList.Count + " does not match sending queue count " + processList.Count + ".");
							}
						}

						processList.Clear();

						if (allSucceed)
						{
							processList.Clear();
							OnBatchRequestAllSuccess ();
						}
						else
						{
							CancelCurrentQueuedRequests ();
							ToIdleState ();
						}
					}
					else
					{
						// Undecodable bodies cancel everything first, so callbacks hear Cancel
						// before ServerErrorEvent is raised.
						CancelCurrentQueuedRequests ();
						OnBatchRequestError (0);
						ToIdleState ();
					}
				}
			}
			else if (CheckIfTimeout ())
			{
				Track (TrackType.ConnectionIssue, "[Timeout]");
				OnNetworkError ();
			}
		}

		/// <summary>
		/// Batch items are cancelled through OnResponse and queued items through OnCancel directly;
		/// the two paths differ only if a subclass overrides OnResponse.
		/// </summary>
		private void CancelCurrentQueuedRequests ()
		{
			for (int i = 0; i < processList.Count; i++)
			{
				RequestItem item = processList [i];
				item.Callback.OnResponse (HttpCallbackBase.ResponseStatus.Cancel, item.RequestMessage, null);
			}
			processList.Clear ();

			while (requestQueue.Count > 0)
			{
				RequestItem item = requestQueue.Dequeue ();
				item.Callback.OnCancel (item.RequestMessage);
			}
		}
	}
}
