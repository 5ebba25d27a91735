/*
 * Writes a clip's sample data to a file as a 16-bit PCM WAV: a 44-byte header, then each sample as
 * a little-endian short. For a 44100 Hz stereo clip, the byte rate is 176400 and the block align
 * is 4.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Writes an audio clip out as a 16-bit PCM WAV file, for listening to a recording outside the
/// game (SpeakerTestFrameWrapper).
/// </summary>
public static class AudioCodec
{
    public static void Save(string path, AudioClip clip)
    {
        // The sample data is interleaved, so the buffer needs room for every sample of every
        // channel.
        float[] samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);

        int dataBytes = samples.Length * 2;
        using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write(new char[] { 'R', 'I', 'F', 'F' });
            // RIFF size: the header after this field plus the data.
            writer.Write(36 + dataBytes);
            writer.Write(new char[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)clip.channels);
            writer.Write(clip.frequency);
            writer.Write(clip.frequency * clip.channels * 2);
            writer.Write((short)(clip.channels * 2));
            writer.Write((short)16);
            writer.Write(new char[] { 'd', 'a', 't', 'a' });
            writer.Write(dataBytes);
            foreach (float sample in samples)
            {
                // Clamping keeps values beyond ±1 from wrapping around the short; 0.5 becomes
                // 16383.
                writer.Write((short)(Mathf.Clamp(sample, -1f, 1f) * short.MaxValue));
            }
        }
    }
}
