namespace LittleEmpire2.Base.InputManager
{
    /// <summary>
    /// The ids that the input actions carry in InputAction.id (set in their constructors in
    /// InputActions.cs); listeners switch on them.
    /// </summary>
    public class InputActionId
    {
        public const int IA_OnePointClick = 1;
        public const int IA_OnePointDoubleClick = 2;
        public const int IA_OnePointDrag = 3;
        public const int IA_OnePointDragExit = 4;
        public const int IA_OnePointPress = 5;
        // A one-point gesture given up without a drag end (a second finger came down).
        public const int IA_OnePointCancel = 6;

        public const int IA_TwoPointClick = 10;
        public const int IA_TwoPointDoubleClick = 11;
        public const int IA_TwoPointDrag = 12;
        public const int IA_TwoPointDragExit = 13;

        public const int IA_ShowDebugTool = 14;
    }
}
