/*
 * Fills the survival death menu with time, score and kill count through chainable setters. It sets
 * the death sprite from the death type and turns on the buttons' colliders when the show tween
 * finishes.
 */
using UnityEngine;
using System;

public class SurvivalMenuDeath : MonoBehaviour {
    public UILabel time;
    public UILabel scores;
    public UILabel kills;

    public GameObject[] buttons;
    public UISprite deathImage;

    private void OnTweenFinish() {
        for (int i = 0; i < buttons.Length; ++i) {
            buttons[i].collider.enabled = true;
        }
    }

    public SurvivalMenuDeath SetTime(float seconds) {
        // FormatTimeSpan gives mm:ss, or hh:mm:ss once the run reaches an hour.
        time.text = StringUtils.FormatTimeSpan(TimeSpan.FromSeconds(seconds));
        return this;
    }

    public SurvivalMenuDeath SetKills(int killed) {
        kills.text = killed.ToString();
        return this;
    }

    public SurvivalMenuDeath SetScores(int points) {
        scores.text = points.ToString();
        return this;
    }

    private void OnDeath(DeathType type) {
        deathImage.spriteName = GameTechConstants.DEATH_DICTIONARY[type];
        deathImage.MakePixelPerfect();
        // The sprite is enlarged by half over the native size set by MakePixelPerfect.
        deathImage.transform.localScale *= 1.5f;
    }
}
