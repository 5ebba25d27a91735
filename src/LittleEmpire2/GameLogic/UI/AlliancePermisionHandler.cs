using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// The requests that only the alliance's leaders may make (their views show the buttons only
    /// to them).
    /// </summary>
    static class AlliancePermisionHandler
    {
        /// <summary>
        /// Opens an alliance adventure island, or opens it again from the start with reset. The
        /// cost is paid in mojo, like the other resets; a shortfall leads into buying mojo and
        /// sends nothing. When the server has opened it, the island's view is fetched again, which
        /// updates DataSysAlliance and raises its change event.
        /// </summary>
        public static void AllianceInstOpenRequest(int instId, int cost, bool reset)
        {
            if (!ShopFrame.Instance.HasEnoughMojo(cost))
            {
                return;
            }
            HttpAllianceSender.SendPBAllianceInstanceOpenRequest(instId, reset, (req, res) =>
            {
                if (res.allianceInstanceOpen.commonResponse.success)
                {
                    HttpAllianceSender.SendPBAllianceGetInstanceViewMessage(instId);
                }
            });
        }
    }
}
