/*
 * Applies the common response carried by a sync message, but only when it reports success.
 */
using rpc;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
	public static class HttpGeneralHandler
	{
		public static void HandleSyncRequest(PBBaseMessage message)
		{
			if(message.sync.commonResponse.success)
			{
				CommonResponseHandle.Handle(message.sync.commonResponse, false);
			}
		}	
	}
}
