using Microsoft.Xna.Framework;

namespace Box2D.XNA.BoxRush.Framework
{
    /// <summary>
    /// One contact point recorded by the contact listener.
    /// </summary>
    public struct ContactPoint
    {
        public Fixture fixtureA;
        public Fixture fixtureB;
        public Vector2 normal;
        public Vector2 position;
        public PointState state;
    }
}
