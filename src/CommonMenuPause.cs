/*
 * Gives the pause menu chainable setters that return the same instance.
 */
using UnityEngine;
using System;


public class CommonMenuPause : MonoBehaviour {
    public UILabel time;
    public UISprite specialItemIcon;

    public CommonMenuPause SetTime(float seconds) {
        time.text = StringUtils.FormatTimeSpan(TimeSpan.FromSeconds(seconds));
        return this;
    }

    public CommonMenuPause SetSpecialIconActive(bool state) {
        specialItemIcon.color = state ? Color.white : Color.black;
        return this;
    }
}
