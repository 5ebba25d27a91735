/// <summary>
/// Formats a second count as zero-padded minutes and seconds; for example, 125 becomes 02:05.
/// </summary>
public static class IntExtension
{
	public static string ToMinuteSecondString(this int seconds) {
		return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}
}
