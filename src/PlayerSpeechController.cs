/*
 * Shows a speech bubble for two seconds. ShowSpeech ignores calls while a bubble is still up,
 * activates the object, sets the text and sizes the background to the printed text width plus
 * padding. FixedUpdate counts the timer down and hides the object at zero.
 */
using UnityEngine;

public class PlayerSpeechController : MonoBehaviour {
	private static UITooltip mInstance;

	public UILabel text;
	public UISprite background;

	private Vector3 mPos;
	private Vector3 mSize;

	private Vector3 offset = new Vector3(30.0f, 70.0f, -5.0f);

	private float timeToHide;

	private void Start() {
		Hide();
	}

	private void FixedUpdate() {
		if (timeToHide > 0) {
			timeToHide -= Time.deltaTime;

			if (timeToHide <= 0) {
				timeToHide = 0;
				Hide();
			}
		}
	}

	private void Hide() {
		gameObject.SetActive(false);
	}

	public void ShowSpeech(string tooltipText) {
		if (timeToHide > 0) {
			return;
		}

		gameObject.SetActive(true);
		timeToHide = GameConstants.SPEECH_BUBBLE_VISIBLE_TIME;

		if (text == null || string.IsNullOrEmpty(tooltipText)) {
			return;
		}

		if (text != null) {
			text.text = tooltipText;
		}
		if (background != null) {
			Transform bt = background.transform;
			Transform lt = text.transform;
			Vector3 ls = lt.localScale;
			mSize = text.relativeSize;
			float w = text.font.CalculatePrintedSize(text.text, false, text.symbolStyle).x * ls.x;
			mSize.y *= ls.y;
			mSize.y += offset.y;
			// Example: a printed width of 300 with lineWidth 200 clamps to 200; adding 30 padding
			// gives 230, and the background shifts left by 115.
			w = w > text.lineWidth ? text.lineWidth : w;
			w += offset.x;
			bt.localScale = new Vector3(w, mSize.y, 1f);
			bt.localPosition = new Vector3(-w / 2f, bt.localPosition.y, bt.localPosition.z);
		}
	}
}
