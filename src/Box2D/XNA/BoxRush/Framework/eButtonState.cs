namespace Box2D.XNA.BoxRush.Framework
{
    /// <summary>
    /// Mouse button cycle: Normal, Pressed, Hold, Released, Normal.
    /// </summary>
    public enum eButtonState
    {
        Normal,
        Pressed,
        Hold,
        Released,
    }
}
