using System;

namespace GameP.XDataLoader
{
    /// <summary>
    /// Marks a field of a real class that its XData half holds under the given name. It only
    /// marks: the class's own Awake ("XDATA AUTO REFSTRING") copies the values over.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class XDataAttribute : Attribute
    {
        public string Name { get; private set; }
        public bool Optional { get; private set; }
        public bool InChildren { get; private set; }

        public XDataAttribute(string name, bool optional, bool inChildren)
        {
            Name = name;
            Optional = optional;
            InChildren = inChildren;
        }
    }
}
