// Stand-in for NSpeex.BandMode: the Speex band a coder works in, which sets its frame size.
namespace NSpeex
{
    public enum BandMode
    {
        Narrow,
        Wide,
        UltraWide,
    }
}
