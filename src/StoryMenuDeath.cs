/*
 * Fills the story death menu with the elapsed time, a sprite picked by death type, and button
 * colliders switched on once its tween finishes.
 */
using UnityEngine;
using System;


public class StoryMenuDeath : MonoBehaviour {
    public UILabel time;
    public UISprite deathImage;

    public GameObject[] buttons;

    public StoryMenuDeath SetTime(float seconds) {
        time.text = StringUtils.FormatTimeSpan(TimeSpan.FromSeconds(seconds));
        return this;
    }

    private void OnTweenFinish() {
        for (int i = 0; i < buttons.Length; ++i) {
            buttons[i].collider.enabled = true;
        }
    }

    private void OnDeath(DeathType type) {
        deathImage.spriteName = GameTechConstants.DEATH_DICTIONARY[type];
        deathImage.MakePixelPerfect();
        // MakePixelPerfect resets the sprite to its native size, so the 1.5 scale is applied to
        // that size.
        deathImage.transform.localScale *= 1.5f;
    }
}
