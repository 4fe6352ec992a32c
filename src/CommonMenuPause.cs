/*
 * Gives the pause menu chainable setters that return the same instance.
 */
using UnityEngine;


public class CommonMenuPause : MonoBehaviour {
    public CommonMenuPause SetTime(float seconds) {
        return this;
    }

    public CommonMenuPause SetSpecialIconActive(bool state) {
        return this;
    }
}
