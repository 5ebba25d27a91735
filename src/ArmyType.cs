/// <summary>
/// The armies of the castle frame, by the tab that lists them (CastleFrame.CurrentTab): the
/// soldiers at home and the crusade's soldiers.
/// </summary>
public enum ArmyType
{
	RegularArmy = 1,
	CrusadeArmy = 6,
}
