// Stand-in for the Box2D.XNA physics library, which no registry serves: a small 2D rigid-body
// engine written from the game's calls. Units are metres; y grows down the screen.
using System;
using Microsoft.Xna.Framework;

namespace Box2D.XNA
{
    public enum BodyType
    {
        Static,
        Dynamic,
    }

    public class BodyDef
    {
        public BodyType type = BodyType.Static;
        public Vector2 position;
    }

    public class FixtureDef
    {
        public Shape shape;
        public float density;
        public float friction = 0.2f;
        public float restitution;
    }

    public enum PointState
    {
        Null,
        Add,
        Persist,
        Remove,
    }

    /// <summary>
    /// Two values held by value, read and written by index 0 or 1.
    /// </summary>
    public struct FixedArray2<T>
    {
        T _value0;
        T _value1;

        public T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return _value0;
                    case 1: return _value1;
                    default: throw new IndexOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    case 0: _value0 = value; break;
                    case 1: _value1 = value; break;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }
    }

    public struct ContactImpulse
    {
        public FixedArray2<float> normalImpulses;
        public FixedArray2<float> tangentImpulses;
    }

    /// <summary>
    /// Called for each fixture that a ray crosses; returning 0 ends the cast.
    /// </summary>
    public delegate float RayCastCallback(Fixture fixture, Vector2 point, Vector2 normal, float fraction);

    public interface IContactListener
    {
        void BeginContact(Contact contact);
        void EndContact(Contact contact);
        void PreSolve(Contact contact, ref Manifold oldManifold);
        void PostSolve(Contact contact, ref ContactImpulse impulse);
    }

    /// <summary>
    /// Told of fixtures and joints that go with a destroyed body.
    /// </summary>
    public interface IDestructionListener
    {
        void SayGoodbye(Fixture fixture);
        void SayGoodbye(Joint joint);
    }

    static class Settings
    {
        public const float linearSlop = 0.005f;
        public const float maxLinearCorrection = 0.2f;
        public const float baumgarte = 0.2f;
        public const float velocityThreshold = 1.0f;
        public const float maxTranslation = 2.0f;
        public const float maxRotation = 0.5f * MathHelper.Pi;
    }

    static class MathUtils
    {
        public static float Cross(Vector2 a, Vector2 b)
        {
            return a.X * b.Y - a.Y * b.X;
        }

        public static Vector2 Cross(Vector2 a, float s)
        {
            return new Vector2(s * a.Y, -s * a.X);
        }

        public static Vector2 Cross(float s, Vector2 a)
        {
            return new Vector2(-s * a.Y, s * a.X);
        }

        public static Vector2 Rotate(float angle, Vector2 v)
        {
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
            return new Vector2(c * v.X - s * v.Y, s * v.X + c * v.Y);
        }

        public static Vector2 RotateT(float angle, Vector2 v)
        {
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
            return new Vector2(c * v.X + s * v.Y, -s * v.X + c * v.Y);
        }

        /// <summary>
        /// Solves the 2x2 system [a11 a12; a21 a22] x = b.
        /// </summary>
        public static Vector2 Solve22(float a11, float a12, float a21, float a22, Vector2 b)
        {
            float det = a11 * a22 - a12 * a21;
            if (det != 0.0f)
            {
                det = 1.0f / det;
            }
            return new Vector2(det * (a22 * b.X - a12 * b.Y), det * (a11 * b.Y - a21 * b.X));
        }
    }
}
