/*
 * Drives the story win menu. Awake wires the rate button. On level 5 only, it turns the next-level
 * button into one that reveals the end-of-game panel; on other levels its ActionButton component
 * is destroyed. GameRulesStory chains SetSpecialIconActive, SetTime and SetScores to fill the
 * labels, and PlayIvanAnimation starts the tweens and the sound.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class StoryMenuWin : MonoBehaviour {
    /// <summary>
    /// Key 0 is the icon shown when the item was not taken; keys 1 to 5 are matched against
    /// CurrentLevel.
    /// </summary>
    private IDictionary<int, string> levelBonusIconSpritesMap = new Dictionary<int, string>() {
        {0, "giftbox"},
        {1, "bonus_vodka"},
        {2, "crowbar"},
        {3, "sat"},
        {4, "dave_cap"},
        {5, "toy_bear"}
    };

    public UILabel scores;
    public UILabel time;
    public UISprite specialItemIcon;
    public UILabel specialItemLabel;
    public UISprite specialItemGlow;
    public UILabel specialItemQuestion;
    public UITweener[] tweenObjects;

    public ActionButton rateButton;
    public ActionButton nextLevel;


    private void Awake() {
        rateButton.Action = RateAction;
        if (Application.loadedLevel == GameTechConstants.LAST_AVAILABLE_STORY_LEVEL_INDEX) {
            nextLevel.Action = ShowGameEnd;
            Destroy(nextLevel.gameObject.GetComponent<GuiOptionsButton>());
        }
        else {
            // Removes only the ActionButton component, not its GameObject.
            Destroy(nextLevel);
        }
    }

    private void ShowGameEnd() {
        rateButton.transform.parent.gameObject.SetActive(true);
    }

    private void RateAction() {
        Application.OpenURL("market://details?id=com.melbetra.ivan");
    }

    public StoryMenuWin SetTime(float seconds) {
        time.text = StringUtils.FormatTimeSpan(TimeSpan.FromSeconds(seconds));
        return this;
    }

    public StoryMenuWin SetSpecialIconActive(bool state) {
        // Without the item the icon is tinted black, stops spinning and shows entry 0, and a
        // question mark replaces the label and glow. With the item, the level's sprite shows in
        // white and rotates.
        specialItemIcon.color = state ? Color.white : Color.black;
        // Resetting the rotation first keeps a stopped icon from being left at an angle.
        specialItemIcon.GetComponent<TweenRotation>().rotation = Quaternion.identity;
        specialItemIcon.GetComponent<TweenRotation>().enabled = state;
        specialItemIcon.spriteName = levelBonusIconSpritesMap[state ? ApplicationController.GetInstance().CurrentLevel : 0];
        specialItemIcon.MakePixelPerfect();
        // The 1.19 factor applies to the native size that MakePixelPerfect just set.
        specialItemIcon.transform.localScale *= 1.19f;
        specialItemLabel.gameObject.SetActive(state);
        specialItemGlow.gameObject.SetActive(state);
        specialItemQuestion.gameObject.SetActive(!state);
        return this;
    }

    public StoryMenuWin SetScores(int points) {
        scores.text = points.ToString();
        return this;
    }

    public void PlayIvanAnimation() {
        for (int i = 0; i < tweenObjects.Length; ++i) {
            tweenObjects[i].enabled = true;
        }

        gameObject.audio.Play();
    }
}
