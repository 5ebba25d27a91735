/*
 * Base input event with a numeric id and a used flag, plus a listener holding a callback, a
 * priority and an active flag.
 */
namespace LittleEmpire2.Base.InputManager
{
    public abstract class InputAction
    {
        public int id;
        public bool used = false;
    }
    public class InputActionListener
    {
        public delegate void InputActionCallBack(InputAction inputAction);
        public InputActionCallBack callBack;
        public InputActionPrior prior;
        public bool active = false;
    }
}
