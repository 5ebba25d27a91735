using System;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// Names the view data type of the server that a data system holds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DataMessageAttribute : Attribute
    {
        public view.pb.DataType DataType;

        public DataMessageAttribute(view.pb.DataType dataType)
        {
            DataType = dataType;
        }
    }
}
