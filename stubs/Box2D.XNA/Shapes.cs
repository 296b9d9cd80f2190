// Stand-in for the Box2D.XNA physics library, which no registry serves: the circle and the
// convex polygon (an edge is a polygon of two vertices), in body coordinates.
using System;
using Microsoft.Xna.Framework;

namespace Box2D.XNA
{
    public abstract class Shape
    {
        /// <summary>
        /// Mass, centre of mass and rotational inertia about the body origin.
        /// </summary>
        internal abstract void ComputeMass(float density, out float mass, out Vector2 center, out float inertia);

        internal abstract bool TestPoint(Vector2 localPoint);

        internal abstract void ComputeAABB(Body body, out Vector2 lower, out Vector2 upper);

        /// <summary>
        /// Crossing of the segment p1-p2 (body coordinates) into the shape: the fraction along
        /// the segment and the outward normal there. A segment starting inside does not cross.
        /// </summary>
        internal abstract bool RayCast(Vector2 p1, Vector2 p2, out float fraction, out Vector2 normal);

        internal Shape Clone()
        {
            return (Shape)MemberwiseClone();
        }
    }

    /// <summary>
    /// A circle centred on the body origin.
    /// </summary>
    public class CircleShape : Shape
    {
        public float _radius;

        internal override void ComputeMass(float density, out float mass, out Vector2 center, out float inertia)
        {
            mass = density * MathHelper.Pi * _radius * _radius;
            center = Vector2.Zero;
            inertia = mass * 0.5f * _radius * _radius;
        }

        internal override bool TestPoint(Vector2 localPoint)
        {
            return localPoint.LengthSquared() <= _radius * _radius;
        }

        internal override void ComputeAABB(Body body, out Vector2 lower, out Vector2 upper)
        {
            Vector2 p = body._origin;
            lower = p - new Vector2(_radius, _radius);
            upper = p + new Vector2(_radius, _radius);
        }

        internal override bool RayCast(Vector2 p1, Vector2 p2, out float fraction, out Vector2 normal)
        {
            fraction = 0.0f;
            normal = Vector2.Zero;

            Vector2 s = p1;
            float b = Vector2.Dot(s, s) - _radius * _radius;
            Vector2 r = p2 - p1;
            float c = Vector2.Dot(s, r);
            float rr = Vector2.Dot(r, r);
            float sigma = c * c - rr * b;
            if (sigma < 0.0f || rr < float.Epsilon)
            {
                return false;
            }

            float a = -(c + (float)Math.Sqrt(sigma));
            if (0.0f <= a && a <= rr)
            {
                fraction = a / rr;
                normal = Vector2.Normalize(s + fraction * r);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A convex polygon, its vertices turning the way that makes the cross product of one
    /// edge with the next positive. Each normal points out of the edge that starts at the
    /// vertex of the same index.
    /// </summary>
    public class PolygonShape : Shape
    {
        internal Vector2[] _vertices = new Vector2[0];
        internal Vector2[] _normals = new Vector2[0];

        internal int _vertexCount
        {
            get { return _vertices.Length; }
        }

        /// <summary>
        /// A box with half-width hx and half-height hy, centred on the body.
        /// </summary>
        public void SetAsBox(float hx, float hy)
        {
            Set(new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy));
        }

        /// <summary>
        /// A two-sided segment.
        /// </summary>
        public void SetAsEdge(Vector2 v1, Vector2 v2)
        {
            Set(v1, v2);
        }

        /// <summary>
        /// A triangle in the box hx, hy: apex up the screen, base along the bottom.
        /// </summary>
        public void SetDrawDynamicTriangle(float hx, float hy)
        {
            Set(new Vector2(0.0f, -hy), new Vector2(hx, hy), new Vector2(-hx, hy));
        }

        /// <summary>
        /// A triangle in the box hx, hy: base along the top, apex down the screen.
        /// </summary>
        public void SetDrawInvertTriangle(float hx, float hy)
        {
            Set(new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(0.0f, hy));
        }

        void Set(params Vector2[] vertices)
        {
            _vertices = vertices;
            _normals = new Vector2[vertices.Length];
            for (int i = 0; i < vertices.Length; ++i)
            {
                Vector2 edge = vertices[(i + 1) % vertices.Length] - vertices[i];
                _normals[i] = Vector2.Normalize(MathUtils.Cross(edge, 1.0f));
            }
        }

        internal override void ComputeMass(float density, out float mass, out Vector2 center, out float inertia)
        {
            center = Vector2.Zero;
            inertia = 0.0f;
            if (_vertexCount < 3)
            {
                mass = 0.0f;
                if (_vertexCount == 2)
                {
                    center = 0.5f * (_vertices[0] + _vertices[1]);
                }
                return;
            }

            // Triangles fanned from the body origin.
            float area = 0.0f;
            for (int i = 0; i < _vertexCount; ++i)
            {
                Vector2 e1 = _vertices[i];
                Vector2 e2 = _vertices[(i + 1) % _vertexCount];
                float d = MathUtils.Cross(e1, e2);
                float triangleArea = 0.5f * d;
                area += triangleArea;
                center += triangleArea * (e1 + e2) / 3.0f;

                float intx2 = (e1.X * e1.X + e2.X * e1.X + e2.X * e2.X) / 12.0f;
                float inty2 = (e1.Y * e1.Y + e2.Y * e1.Y + e2.Y * e2.Y) / 12.0f;
                inertia += d * (intx2 + inty2);
            }

            mass = density * area;
            center /= area;
            inertia *= density;
        }

        internal override bool TestPoint(Vector2 localPoint)
        {
            if (_vertexCount < 3)
            {
                return false;
            }
            for (int i = 0; i < _vertexCount; ++i)
            {
                if (Vector2.Dot(_normals[i], localPoint - _vertices[i]) > 0.0f)
                {
                    return false;
                }
            }
            return true;
        }

        internal override void ComputeAABB(Body body, out Vector2 lower, out Vector2 upper)
        {
            lower = new Vector2(float.MaxValue);
            upper = new Vector2(float.MinValue);
            foreach (Vector2 v in _vertices)
            {
                Vector2 w = body.GetWorldPoint(v);
                lower = Vector2.Min(lower, w);
                upper = Vector2.Max(upper, w);
            }
        }

        internal override bool RayCast(Vector2 p1, Vector2 p2, out float fraction, out Vector2 normal)
        {
            fraction = 0.0f;
            normal = Vector2.Zero;
            Vector2 d = p2 - p1;

            if (_vertexCount == 2)
            {
                Vector2 v1 = _vertices[0], e = _vertices[1] - v1;
                Vector2 n = _normals[0];
                float numerator = Vector2.Dot(n, v1 - p1);
                float denominator = Vector2.Dot(n, d);
                if (denominator == 0.0f)
                {
                    return false;
                }
                float t = numerator / denominator;
                if (t < 0.0f || t > 1.0f)
                {
                    return false;
                }
                float s = Vector2.Dot(p1 + t * d - v1, e) / Vector2.Dot(e, e);
                if (s < 0.0f || s > 1.0f)
                {
                    return false;
                }
                fraction = t;
                normal = numerator > 0.0f ? -n : n;
                return true;
            }

            float lower = 0.0f, upper = 1.0f;
            int index = -1;
            for (int i = 0; i < _vertexCount; ++i)
            {
                float numerator = Vector2.Dot(_normals[i], _vertices[i] - p1);
                float denominator = Vector2.Dot(_normals[i], d);
                if (denominator == 0.0f)
                {
                    if (numerator < 0.0f)
                    {
                        return false;
                    }
                }
                else if (denominator < 0.0f && numerator < lower * denominator)
                {
                    lower = numerator / denominator;
                    index = i;
                }
                else if (denominator > 0.0f && numerator < upper * denominator)
                {
                    upper = numerator / denominator;
                }

                if (upper < lower)
                {
                    return false;
                }
            }

            if (index >= 0)
            {
                fraction = lower;
                normal = _normals[index];
                return true;
            }
            return false;
        }
    }
}
