/// <summary>
/// DecodeSlashChar turns literal backslash-n and backslash-t pairs into a newline and a tab.
/// ToLowerFast returns the input unchanged when IsLower finds no uppercase character. Otherwise it
/// lowers only ASCII A–Z by adding 32 ('A', 65, becomes 'a', 97), so other uppercase letters stay
/// as they are. IsUpper and IsLower return true for an empty string.
/// </summary>
public static class StringExtension
{
    public static string DecodeSlashChar(this string str)
    {
        return str.Replace("\\n", "\n").Replace("\\t", "\t");
    }

    public static string ToLowerFast(this string value)
    {
        if (value.IsLower())
            return value;

        var chars = value.ToCharArray();
        for (int i = 0, edge = chars.Length; i < edge; ++i) {
            if (chars[i] >= 'A' && chars[i] <= 'Z')
                chars[i] = (char)(chars[i] + 32);
        }

        return new string(chars);
    }

    public static bool IsUpper(this string value)
    {
        for (int i = 0, edge = value.Length; i < edge; ++i) {
            if (char.IsLower(value[i]))
                return false;
        }

        return true;
    }

    public static bool IsLower(this string value)
    {
        for (int i = 0, edge = value.Length; i < edge; ++i) {
            if (char.IsUpper(value[i]))
                return false;
        }

        return true;
    }
}
