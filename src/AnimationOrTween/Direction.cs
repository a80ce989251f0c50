/*
 * Direction gives -1, 0 and 1 to Reverse, Toggle and Forward; DisableCondition reuses the same
 * signs, and EnableCondition counts up from zero.
 */
namespace AnimationOrTween {
    public enum Direction {
        Reverse  = -1,
        Toggle   =  0,
        Forward  =  1
    }

    public enum DisableCondition {
        DisableAfterReverse  = -1,
        DoNotDisable         =  0,
        DisableAfterForward  =  1
    }

    public enum EnableCondition {
        DoNothing               = 0,
        EnableThenPlay          = 1,
        IgnoreDisabledState     = 2
    }
}
