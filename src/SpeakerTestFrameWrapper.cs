/*
 * Test panel that records microphone audio and sends it through a Speex narrowband encoder and
 * then the matching decoder. It writes the decoded samples back into the clip, reports raw and
 * encoded sizes, and saves the clip as voice.wav in the persistent data path. OnRecord starts
 * capture; OnStopRecord ends it and performs the round trip; OnPlay plays the resulting clip;
 * OnClose deactivates the frame.
 */
using System.Collections.Generic;
using UnityEngine;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Sound;
using NSpeex;
using System.IO;

public class SpeakerTestFrameWrapper : MonoBehaviour
{
	public UILabel RecordBtnUnpressedLabel;
	public UILabel RecordBtnPressedLabel;
	public UILabel InfoLabel;
	public AudioSource RecordAudio;

	private float recordStartTime = 0f;
	private float recordDuration = 0f;
	private bool recording = false;

	private SpeexEncoder encoder = new SpeexEncoder(BandMode.Narrow);
	private SpeexDecoder decoder = new SpeexDecoder(BandMode.Narrow, true);

	void Start()
	{
		InfoLabel.text = string.Empty;
	}

	public void OnRecord()
	{
		if (!recording)
		{
			Logger.LogCyan("Start recording.");
			RecordBtnPressedLabel.gameObject.SetActive(true);
			RecordBtnUnpressedLabel.gameObject.SetActive(false);

			// Records from the default device without looping into a fixed 10-second clip at 8000
			// Hz, so the clip always holds 80000 samples per channel, whatever the recording
			// length.
			RecordAudio.clip = Microphone.Start(null, false, 10, 8000);
			recordStartTime = Time.time;
			recording = true;
		}
	}

	public void OnStopRecord()
	{
		if (recording)
		{
			Logger.LogCyan("Stop recording.");
			Microphone.End(null);

			RecordBtnPressedLabel.gameObject.SetActive(false);
			RecordBtnUnpressedLabel.gameObject.SetActive(true);

			// The whole clip is read, including any silent tail after the moment recording
			// stopped.
			float[] data = new float[RecordAudio.clip.samples * RecordAudio.clip.channels];
			RecordAudio.clip.GetData(data, 0);

			short[] frameData = new short[this.encoder.FrameSize];
			List<byte> totalCompressedBytes = new List<byte>();
			List<int> eachFrameLength = new List<int>();
			for (int i = 0; i < data.Length; )
			{
				// Only full frames are encoded, and the strict test also skips a frame that would
				// end exactly at the buffer end. With 80000 samples and a frame size of 160, the
				// frame at 79840 is dropped.
				if (i + this.encoder.FrameSize < data.Length)
				{
					for (int j = 0; j < this.encoder.FrameSize; j++)
					{
						// Float samples in the range -1 to 1 are scaled to the full short range
						// for the encoder.
						frameData[j] = (short)(data[i + j] * short.MaxValue);
					}
					byte[] compressedBytes = new byte[this.encoder.FrameSize * 2];
					int encodedCount = this.encoder.Encode(frameData, 0, this.encoder.FrameSize, compressedBytes, 0, compressedBytes.Length);
					for (int j = 0; j < encodedCount; j++)
					{
						totalCompressedBytes.Add(compressedBytes[j]);
					}
					// Each frame's encoded length is stored so that the decoder can cut the joined
					// byte stream back into frames.
					eachFrameLength.Add(encodedCount);
				}
				i += this.encoder.FrameSize;
			}

			List<float> decodedData = new List<float>();
			short[] decodeBuffer = new short[data.Length];
			// j is the running byte offset into the joined stream, advanced by each frame's
			// length.
			for (int i = 0, j = 0; i < eachFrameLength.Count; j += eachFrameLength[i], i++)
			{
				int decodeCount = this.decoder.Decode(totalCompressedBytes.ToArray(), j, eachFrameLength[i], decodeBuffer, 0, false);
				for (int k = 0; k < decodeCount; k++)
				{
					decodedData.Add(((float)decodeBuffer[k]) / short.MaxValue);
				}
			}

			RecordAudio.clip.SetData(new float[decodedData.Count], 0);
			RecordAudio.clip.SetData(decodedData.ToArray(), 0);

			// Raw size counts 4 bytes per float sample.
			int rawBytes = RecordAudio.clip.samples * RecordAudio.clip.channels * 4;

			// The encoded size also counts 4 bytes for each stored frame length; integer division
			// truncates both figures to whole KB.
			InfoLabel.text = string.Format("Raw Size: {0}KB\nEncode Size: {1}KB\nFreq: {2}, Samples: {3}\nChannels: {4}",
				 rawBytes / 1024, (totalCompressedBytes.Count + eachFrameLength.Count * 4) / 1024,
				 RecordAudio.clip.frequency, RecordAudio.clip.samples, RecordAudio.clip.channels);

			string path = Path.Combine(Application.persistentDataPath, "voice.wav");
			Logger.LogCyan("Saving audio to path: " + path);
			AudioCodec.Save(path, this.RecordAudio.clip);

			recording = false;
		}
	}

	public void OnPlay()
	{
		Logger.LogCyan("Play Audio.");
		RecordAudio.Play();
	}

	public void OnClose()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SpeakerTestFrame, false);
	}

	private void Awake()
	{
		XDataSpeakerTestFrameWrapper xData = base.GetComponent<XDataSpeakerTestFrameWrapper>();
		if (xData != null)
		{
			this.enabled = xData.enabled;
			
			RecordBtnUnpressedLabel = xData.RecordBtnUnpressedLabel;
			RecordBtnPressedLabel = xData.RecordBtnPressedLabel;
			InfoLabel = xData.InfoLabel;

			RecordAudio = xData.RecordAudio;
		}
	}
}
