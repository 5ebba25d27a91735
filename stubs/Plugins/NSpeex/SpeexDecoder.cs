// Stand-in for NSpeex.SpeexDecoder: gives back the samples that SpeexEncoder stored; a lost frame
// comes back as a frame of silence.
using System;

namespace NSpeex
{
    public class SpeexDecoder
    {
        readonly int frameSize;

        public SpeexDecoder(BandMode mode, bool enhanced)
        {
            frameSize = SpeexEncoder.FrameSizeOf(mode);
        }

        /// <summary>Reads count bytes from inData[inOffset] into outData[outOffset]; returns the samples written.</summary>
        public int Decode(byte[] inData, int inOffset, int count, short[] outData, int outOffset, bool lostFrame)
        {
            if (lostFrame || inData == null)
            {
                Array.Clear(outData, outOffset, frameSize);
                return frameSize;
            }
            int samples = count / 2;
            for (int i = 0; i < samples; i++)
                outData[outOffset + i] = (short)(inData[inOffset + 2 * i] | (inData[inOffset + 2 * i + 1] << 8));
            return samples;
        }
    }
}
