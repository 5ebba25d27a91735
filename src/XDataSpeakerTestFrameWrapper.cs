/*
 * Holds two record-button labels, an info label and an AudioSource, and binds with
 * CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataSpeakerTestFrameWrapper : MonoBehaviour
{
	public UILabel RecordBtnUnpressedLabel;
	public UILabel RecordBtnPressedLabel;
	public UILabel InfoLabel;
	public AudioSource RecordAudio;
	
	// Use this for initialization
	void Awake ()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
	}
	
	void Start ()
	{
		
	}
}
