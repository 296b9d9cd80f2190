namespace GameStateManagement
{
    /// <summary>
    /// Describes the screen state. A paused screen is still drawn, but the screen manager
    /// neither updates it nor gives it input.
    /// </summary>
    public enum ScreenState
    {
        Active,
        Pause,
    }
}
