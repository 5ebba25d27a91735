/*
 * A GUI frame that only records its latest instance in the static Instance field.
 */
using LittleEmpire2.Base;

namespace LittleEmpire2.GameLogic.UI
{
    class BoxFrame : GUIFrame
    {
        public static BoxFrame Instance = null;

        public BoxFrame(int id)
            : base(id)
        {
            Instance = this;
        }
    }
}
