/*
 * Empty factory hook: Build takes a NetMsgMgr but does nothing with it.
 */
using LittleEmpire2.Base.NetWork;

namespace LittleEmpire2.GameLogic.NetWork
{
	internal class NetMsgHandlerFact
	{
		public NetMsgHandlerFact()
		{
		}

		public static void Build(NetMsgMgr mgr)
		{

		}

	}
}
