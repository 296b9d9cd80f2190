using Microsoft.Xna.Framework.Graphics;

namespace Box2D.XNA.BoxRush.Framework
{
    /// <summary>
    /// The device, batch and font that debug drawing uses.
    /// </summary>
    public class DebugDraw
    {
        public static GraphicsDevice _device;
        public static SpriteBatch _batch;
        public static SpriteFont _font;
    }
}
