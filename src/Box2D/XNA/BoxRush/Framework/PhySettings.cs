namespace Box2D.XNA.BoxRush.Framework
{
    /// <summary>
    /// Step settings: the step rate, and pause with single stepping.
    /// </summary>
    public class PhySettings
    {
        public float hz = 60.0f;
        public uint pause;
        public uint singleStep;
    }
}
