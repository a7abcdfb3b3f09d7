namespace AnimationOrTween
{
    /// <summary>
    /// Animate in a specific direction. Toggle = forward if it's in the start position, reverse if it's not.
    /// </summary>
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    /// <summary>
    /// Whether the tween should be disabled after the animation finishes.
    /// </summary>
    public enum DisableCondition
    {
        /// <summary>
        /// DisableAfterReverse and DisableAfterForward share the sign of the matching Direction
        /// value.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    /// <summary>
    /// In the OnEnable event, specify what to do if the tween is disabled.
    /// To reset the tween, use Direction.Reverse.
    /// To play from current state, use Direction.Forward.
    /// </summary>
    public enum EnableCondition
    {
        /// <summary>
        /// DoNothing is 0, so an unset value leaves a disabled tween alone.
        /// </summary>
        DoNothing = 0,
        EnableThenPlay = 1,
    }

    /// <summary>
    /// Type of action to perform on the target object.
    /// </summary>
    public enum Trigger
    {
        OnClick = 0,
        OnHover = 1,
        OnPress = 2,
        OnHoverTrue = 3,
        OnHoverFalse = 4,
        OnPressTrue = 5,
        OnPressFalse = 6,
        OnActivate = 7,
        OnActivateTrue = 8,
        OnActivateFalse = 9,
    }
}
