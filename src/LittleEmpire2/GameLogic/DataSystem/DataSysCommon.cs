/*
 * A data system that holds no state of its own; its static parser takes a PBCommonResponse and
 * reads its tavern only after checking that city is not null.
 */
using rpc;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public class DataSysCommon : DataSys
    {
        public DataSysCommon(int id)
            : base(id)
        {
        }

        /// <summary>
        /// The response must not be null, because its city field is read directly.
        /// </summary>
        public static void PaseMessageCommonResponse(PBCommonResponse response)
        {
            if (null != response.city)
            {
                if (null != response.city.tavern)
                {
                }

                if (null != response.city)
                {
                }
            }
        }
    }
}
