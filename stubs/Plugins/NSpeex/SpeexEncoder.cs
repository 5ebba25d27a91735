// Stand-in for NSpeex.SpeexEncoder: no Speex codec is served, so a frame of 16-bit samples is
// stored as it is (little-endian, two bytes a sample) for SpeexDecoder to give back unchanged.
using System;

namespace NSpeex
{
    public class SpeexEncoder
    {
        readonly int frameSize;

        public SpeexEncoder(BandMode mode)
        {
            frameSize = FrameSizeOf(mode);
        }

        /// <summary>Samples in one frame: 20 ms at 8, 16 or 32 kHz.</summary>
        public int FrameSize { get { return frameSize; } }

        /// <summary>Writes inCount samples from inData[inOffset] into outData[outOffset]; returns the bytes written.</summary>
        public int Encode(short[] inData, int inOffset, int inCount, byte[] outData, int outOffset, int outCount)
        {
            if (inCount * 2 > outCount) throw new ArgumentException("the output buffer holds fewer than two bytes a sample");
            for (int i = 0; i < inCount; i++)
            {
                short sample = inData[inOffset + i];
                outData[outOffset + 2 * i] = (byte)sample;
                outData[outOffset + 2 * i + 1] = (byte)(sample >> 8);
            }
            return inCount * 2;
        }

        internal static int FrameSizeOf(BandMode mode)
        {
            switch (mode)
            {
                case BandMode.Wide: return 320;
                case BandMode.UltraWide: return 640;
                default: return 160;
            }
        }
    }
}
