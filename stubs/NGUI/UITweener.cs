// Stands in for NGUI's UITweener: plays a factor from 0 to 1 (or back) over its duration and applies it.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
    public enum Style {
        Once,
        Loop,
        PingPong
    }

    public Style style = Style.Once;
    public float duration = 1f;
    // As in NGUI, tweens run on real time by default, so menus shown at timeScale 0 still animate.
    public bool ignoreTimeScale = true;
    public GameObject eventReceiver;
    public string callWhenFinished;

    private float factor;
    private float direction = 1f;
    private float lastRealTime;

    // Playing toward the end where a stopped tween already rests does nothing.
    public void Play(bool forward) {
        if (!enabled && factor == (forward ? 1f : 0f)) {
            return;
        }
        direction = forward ? 1f : -1f;
        enabled = true;
    }

    protected virtual void OnEnable() {
        lastRealTime = Time.realtimeSinceStartup;
    }

    private void Update() {
        float now = Time.realtimeSinceStartup;
        float delta = ignoreTimeScale ? now - lastRealTime : Time.deltaTime;
        lastRealTime = now;

        factor += direction * (duration > 0f ? delta / duration : 1f);
        bool finished = false;
        if (style == Style.Loop) {
            factor -= Mathf.Floor(factor);
        }
        else if (style == Style.PingPong && (factor > 1f || factor < 0f)) {
            factor = factor > 1f ? 2f - factor : -factor;
            direction = -direction;
        }
        else if (direction > 0f ? factor >= 1f : factor <= 0f) {
            factor = Mathf.Clamp01(factor);
            finished = true;
        }
        OnUpdate(factor);

        // Stopped before the message, so a receiver may play it again (e.g. back).
        if (finished) {
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) {
                eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    protected abstract void OnUpdate(float factor);
}
