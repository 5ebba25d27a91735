/// <summary>
/// The token the channel platform hands over when its user signs in, kept until sign-out.
/// </summary>
public static class ChannelTokenHelper
{
    public static string token;

    public static void Clear()
    {
        token = null;
    }
}
