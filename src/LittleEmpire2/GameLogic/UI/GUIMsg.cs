using UnityEngine;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// A message from the views to the frames. GUIMsgMgr hands it to every handler registered
    /// under the hash of its name.
    /// </summary>
    public class GUIMsg
    {
        public string Name;
        public int ID;

        public GUIMsg(string name)
        {
            Name = name;
            ID = SysUtil.StringToHash(name);
        }
    }

    /// <summary>
    /// The message the frames' "XMessage" handlers take.
    /// </summary>
    public class XGUIMsg : GUIMsg
    {
        public XGUIMsg(string name)
            : base(name)
        {
        }
    }

    /// <summary>
    /// A message with one value of each common kind, set by the sender.
    /// </summary>
    public class QuickParamMsg : GUIMsg
    {
        public int _int;
        public long _long;
        public float _float;
        public string _string;

        public QuickParamMsg(string name)
            : base(name)
        {
        }
    }

    /// <summary>
    /// Not dispatched to handlers: GUIMsgMgr calls FunctionName with Param on the sender and its
    /// parents (the frame's wrapper above an item).
    /// </summary>
    public class GUISendUpwardsMsg : GUIMsg
    {
        public GameObject Sender;
        public object Param;
        public SendMessageOptions Options;

        public GUISendUpwardsMsg(GameObject sender, string functionName, object param = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            : base(functionName)
        {
            Sender = sender;
            Param = param;
            Options = options;
        }
    }
}
