/*
 * Enumerations for tween playback: play direction, whether to disable after playing or enable
 * before, and which UI event starts the tween.
 */
namespace AnimationOrTween {
    public enum Direction {
        /// <summary>
        /// The values act as signs: -1 plays in reverse, 1 forward, and 0 toggles.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    }

    public enum DisableCondition {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }

    public enum EnableCondition {
        DoNothing = 0,
        EnableThenPlay = 1
    }

    public enum Trigger {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse
    }
}
