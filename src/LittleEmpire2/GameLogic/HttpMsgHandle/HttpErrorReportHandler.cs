/*
 * Runs a pending one-shot callback when an exception message arrives, then clears it.
 */
using rpc;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
	public static class HttpErrorReportHandler
	{
		static public System.Action ReportCallback;

		static public void HandleExceptionMessage(PBBaseMessage baseMessage)
		{	
			if(ReportCallback!=null)
			{
				ReportCallback();
				ReportCallback=null;
			}
		}
	}
}
