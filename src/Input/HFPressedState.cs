namespace GameEngine.Input
{
    /// <summary>
    /// Where a button is in its press: just went down, stays down, just came up, or stays up.
    /// </summary>
    public enum HFPressedState
    {
        Idle,
        Pressed,
        Held,
        Released
    }
}
