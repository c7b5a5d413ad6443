/*
 * Enumerations for playing tweens or animations: when to disable or enable a target, which way to
 * play, and which input event starts playback.
 */
namespace AnimationOrTween
{
    public enum DisableCondition
    {
        /// <summary>
        /// Shares the value -1 with Direction.Reverse, and DisableAfterForward shares 1 with
        /// Forward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable,
        DisableAfterForward,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }

    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum Trigger
    {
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
        OnSelectFalse,
    }
}
