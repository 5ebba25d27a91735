/*
 * Reveals a string on the attached NGUI label one character at a time, timed by RealTime, and
 * pauses eight times longer after punctuation. ShowText clears state and stores the text. Update
 * advances the reveal each frame and fires the optional callback once all text is shown. JumpToEnd
 * shows everything at once, and the callback then runs on the next Update. Awake can take enabled
 * and CharDelay from an XDataTypewritterLabelEffect on the same object.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(UILabel))]
public class TypewritterLabelEffect : MonoBehaviour {
	private UILabel effectLabel;
	private string content = string.Empty;
	public float CharDelay = 0.05f;
	private int textOffset;
	public float TotalDraftTime { get; private set; }
	private float nextChar;
	private Action finishCallback;

	private void EnsureLabel() {
		if (effectLabel == null) {
			effectLabel = GetComponent<UILabel>();
			// Markup parsing and symbols are turned off, so each revealed prefix is shown
			// literally.
			effectLabel.supportEncoding = false;
			effectLabel.symbolStyle = NGUIText.SymbolStyle.None;
		}
	}

	public void Reset() {
		EnsureLabel();
		effectLabel.text = string.Empty;
		textOffset = 0;
		nextChar = 0;
		content = string.Empty;
		TotalDraftTime = 0;
		finishCallback = null;		
	}

	public void ShowText(string content, Action finishCallback = null) {
		Reset();
		this.content = content;
		// Ignores punctuation pauses: 20 characters at 0.05 gives 1 second.
		TotalDraftTime = content.Length * CharDelay;
		this.finishCallback = finishCallback;
	}

	/// <summary>
	/// Call after ShowText or Reset, which look up the label.
	/// </summary>
	public void JumpToEnd() {
		effectLabel.text = content;
		textOffset = content.Length;
	}

	public bool IsDone() {
		return effectLabel.text == content;
	}

	void Update () {
		var delay = CharDelay;
		if (textOffset < content.Length) {
			if (nextChar <= RealTime.time) {
				char ch = content[textOffset];
				// The longer wait follows the punctuation character itself. At the default delay,
				// the character after a comma appears 0.4 seconds later.
				if (",.\n!?。，！？…".Contains(ch.ToString())) {
					// wait for punctuation
					delay *= 8;
				}
				nextChar = RealTime.time + delay;
				effectLabel.text = content.Substring(0, ++textOffset);
			}
		}
		else {
			// Clearing the callback makes it fire only once per ShowText; empty content fires it
			// on the first Update.
			if (finishCallback != null) {
				finishCallback();
				finishCallback = null;
			}
		}
	}

	void Awake () {
		var data = GetComponent<XDataTypewritterLabelEffect>();
		if (data != null) {
			enabled = data.enabled;
			CharDelay = data.CharDelay;
		}
	}
}
