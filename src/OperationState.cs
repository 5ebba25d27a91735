/// <summary>
/// Press states; OperationNone is 2, so a default value means OperationStartPress.
/// </summary>
public enum OperationState
{
	OperationStartPress = 0,
	OperationPressed = 1,
	OperationNone = 2,
}
