/*
 * Passes instance chest-open, reset and sweep responses to callbacks set by callers: the typed
 * message on success, null on failure. The reset and sweep callbacks are cleared after one call,
 * so callers must set them again for each request, while the chest callback stays set.
 */
using rpc;

namespace LittleEmpire2.GameLogic.HttpMsgHandler
{
	public static class HttpInstanceMsgHandler
	{
		public delegate void InstanceChestOpenHandler(PBStarChestOpenMessage message);
		public static InstanceChestOpenHandler InstanceChestOpenCallback;

		public delegate void InstanceChallengeResetHandler(PBInstanceResetMessage message);
		public static InstanceChallengeResetHandler InstanceChallengeResetCallback;

		public delegate void InstanceSweepHandler(PBInstanceSweepMessage message);
		public static InstanceSweepHandler InstanceSweepCallback;

		/// <summary>
		/// Callers must treat a null argument as failure; with no callback set, the response is
		/// dropped.
		/// </summary>
		public static void HandleStarChestOpenRequest(PBBaseMessage baseMsg)
		{
			PBStarChestOpenMessage message = baseMsg.starChestOpen;
			if (message.commonResponse.success)
			{
				if (InstanceChestOpenCallback != null)
					InstanceChestOpenCallback(message);
			}
			else
			{
				if (InstanceChestOpenCallback != null)
					InstanceChestOpenCallback(null);
			}
		}

		public static void HandleChallengeResetRequest(PBBaseMessage baseMsg)
		{
			PBInstanceResetMessage message = baseMsg.instanceReset;
			if (message.commonResponse.success)
			{
				if (InstanceChallengeResetCallback != null)
				{
					// Cleared after the call, so a callback that registers a new one while it runs
					// has it wiped here.
					InstanceChallengeResetCallback(message);
					InstanceChallengeResetCallback = null;
				}
			}
			else
			{
				if (InstanceChallengeResetCallback != null)
				{
					InstanceChallengeResetCallback(null);
					InstanceChallengeResetCallback = null;
				}
			}
		}

		public static void HandleSweepRequest(PBBaseMessage baseMsg)
		{
			PBInstanceSweepMessage message = baseMsg.instanceSweep;
			if (message.commonResponse.success)
			{
				if (InstanceSweepCallback != null)
				{
					InstanceSweepCallback(message);
					InstanceSweepCallback = null;
				}
			}
			else
			{
				if (InstanceSweepCallback != null)
				{
					InstanceSweepCallback(null);
					InstanceSweepCallback = null;
				}
			}
		}
	}
}
