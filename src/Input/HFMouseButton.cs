namespace GameEngine.Input
{
    /// <summary>
    /// The five mouse buttons, numbered as the slots of HFMouse's button state collections.
    /// </summary>
    public enum HFMouseButton
    {
        Left,
        Middle,
        Right,
        XButton1,
        XButton2
    }
}
