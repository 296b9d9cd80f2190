// Stand-in for the Box2D.XNA physics library, which no registry serves: contact manifolds
// between circles and convex polygons (an edge counting as a polygon of two vertices).
using System;
using Microsoft.Xna.Framework;

namespace Box2D.XNA
{
    /// <summary>
    /// Box2D keeps one local point per contact point and a manifold type saying whose frame it lies
    /// in; this stub has no manifold type and instead stores the touching point on each of the two
    /// bodies.
    /// </summary>
    public struct ManifoldPoint
    {
        // The touching points on the surfaces of body A and body B, each in its body's frame.
        internal Vector2 _localPointA;
        internal Vector2 _localPointB;
        internal float _normalImpulse;
        internal float _tangentImpulse;
        internal uint _id;
    }

    /// <summary>
    /// Up to two touching points of a contact, with the normal from A to B in A's frame.
    /// </summary>
    public struct Manifold
    {
        public FixedArray2<ManifoldPoint> _points;
        public int _pointCount;
        internal Vector2 _localNormal;
    }

    /// <summary>
    /// A manifold in world coordinates: the normal from A to B and the touching points.
    /// </summary>
    public struct WorldManifold
    {
        public Vector2 _normal;
        public FixedArray2<Vector2> _points;
    }

    public static class Collision
    {
        // Shapes closer than this count as touching, so resting contacts persist.
        const float margin = Settings.linearSlop;

        /// <summary>
        /// Marks the points of manifold1 as persisting or removed, and those of manifold2 as
        /// persisting or added, by comparing their ids.
        /// </summary>
        public static void GetPointStates(out FixedArray2<PointState> state1, out FixedArray2<PointState> state2,
                                          ref Manifold manifold1, ref Manifold manifold2)
        {
            state1 = new FixedArray2<PointState>();
            state2 = new FixedArray2<PointState>();

            for (int i = 0; i < manifold1._pointCount; ++i)
            {
                state1[i] = HasId(ref manifold2, manifold1._points[i]._id) ? PointState.Persist : PointState.Remove;
            }
            for (int i = 0; i < manifold2._pointCount; ++i)
            {
                state2[i] = HasId(ref manifold1, manifold2._points[i]._id) ? PointState.Persist : PointState.Add;
            }
        }

        static bool HasId(ref Manifold manifold, uint id)
        {
            for (int j = 0; j < manifold._pointCount; ++j)
            {
                if (manifold._points[j]._id == id)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The manifold of two fixtures as they stand now.
        /// </summary>
        internal static void Collide(Fixture fixtureA, Fixture fixtureB, out Manifold manifold)
        {
            manifold = new Manifold();
            Body bodyA = fixtureA._body, bodyB = fixtureB._body;
            Vector2 normal = Vector2.Zero;
            Vector2[] pointsA = new Vector2[2], pointsB = new Vector2[2];
            uint[] ids = new uint[2];
            int count;

            CircleShape circleA = fixtureA._shape as CircleShape, circleB = fixtureB._shape as CircleShape;
            if (circleA != null && circleB != null)
            {
                // Circle centres are taken as the body origins, so any offset of a circle within
                // its body plays no part here, unlike Box2D, which places the circle by its own
                // local position under the body transform.
                count = CollideCircles(bodyA._origin, circleA._radius, bodyB._origin, circleB._radius,
                                       ref normal, pointsA, pointsB);
            }
            else if (circleB != null)
            {
                count = CollidePolygonAndCircle(ToWorld(fixtureA), bodyB._origin, circleB._radius, ref normal, pointsA, pointsB);
            }
            else if (circleA != null)
            {
                count = CollidePolygonAndCircle(ToWorld(fixtureB), bodyA._origin, circleA._radius, ref normal, pointsB, pointsA);
                normal = -normal;
            }
            else
            {
                count = CollidePolygons(ToWorld(fixtureA), ToWorld(fixtureB), ref normal, pointsA, pointsB, ids);
            }

            manifold._pointCount = count;
            manifold._localNormal = MathUtils.RotateT(bodyA._angle, normal);
            for (int i = 0; i < count; ++i)
            {
                ManifoldPoint mp = new ManifoldPoint();
                mp._localPointA = bodyA.GetLocalPoint(pointsA[i]);
                mp._localPointB = bodyB.GetLocalPoint(pointsB[i]);
                mp._id = ids[i];
                manifold._points[i] = mp;
            }
        }

        struct WorldPolygon
        {
            public Vector2[] vertices;
            public Vector2[] normals;
        }

        static WorldPolygon ToWorld(Fixture fixture)
        {
            PolygonShape polygon = (PolygonShape)fixture._shape;
            Body body = fixture._body;
            WorldPolygon w = new WorldPolygon();
            w.vertices = new Vector2[polygon._vertexCount];
            w.normals = new Vector2[polygon._vertexCount];
            for (int i = 0; i < w.vertices.Length; ++i)
            {
                w.vertices[i] = body.GetWorldPoint(polygon._vertices[i]);
                w.normals[i] = MathUtils.Rotate(body._angle, polygon._normals[i]);
            }
            return w;
        }

        static int CollideCircles(Vector2 cA, float rA, Vector2 cB, float rB, ref Vector2 normal, Vector2[] pointsA, Vector2[] pointsB)
        {
            Vector2 d = cB - cA;
            float distance = d.Length();
            // Touching counts up to the sum of the radii plus the margin, whereas Box2D's circle
            // test allows nothing beyond the sum of the radii.
            if (distance > rA + rB + margin)
                return 0;

            normal = distance > float.Epsilon ? d / distance : new Vector2(0.0f, 1.0f);
            pointsA[0] = cA + rA * normal;
            pointsB[0] = cB - rB * normal;
            return 1;
        }

        /// <summary>
        /// The normal points from the polygon to the circle.
        /// </summary>
        static int CollidePolygonAndCircle(WorldPolygon polygon, Vector2 c, float radius, ref Vector2 normal,
                                           Vector2[] pointsPolygon, Vector2[] pointsCircle)
        {
            int n = polygon.vertices.Length;
            int normalIndex = 0;
            float separation = float.MinValue;
            for (int i = 0; i < n; ++i)
            {
                float s = Vector2.Dot(polygon.normals[i], c - polygon.vertices[i]);
                if (s > radius + margin)
                    return 0;
                if (s > separation)
                {
                    separation = s;
                    normalIndex = i;
                }
            }

            Vector2 v1 = polygon.vertices[normalIndex];
            Vector2 v2 = polygon.vertices[(normalIndex + 1) % n];
            Vector2 faceNormal = polygon.normals[normalIndex];

            if (separation > float.Epsilon && Vector2.Dot(c - v1, v2 - v1) <= 0.0f)
            {
                if (!VertexNormal(v1, c, radius, ref normal))
                    return 0;
                pointsPolygon[0] = v1;
            }
            else if (separation > float.Epsilon && Vector2.Dot(c - v2, v1 - v2) <= 0.0f)
            {
                if (!VertexNormal(v2, c, radius, ref normal))
                    return 0;
                pointsPolygon[0] = v2;
            }
            else
            {
                normal = faceNormal;
                pointsPolygon[0] = c - separation * faceNormal;
            }
            pointsCircle[0] = c - radius * normal;
            return 1;
        }

        static bool VertexNormal(Vector2 v, Vector2 c, float radius, ref Vector2 normal)
        {
            Vector2 d = c - v;
            float distance = d.Length();
            if (distance > radius + margin)
                return false;
            normal = d / distance;
            return true;
        }

        /// <summary>
        /// The edge of poly1 whose vertices of poly2 lie least deep behind it, and how deep.
        /// </summary>
        static float FindMaxSeparation(out int edgeIndex, WorldPolygon poly1, WorldPolygon poly2)
        {
            // Every edge of poly1 is tested against every vertex of poly2, whereas Box2D starts at
            // the edge facing poly2's centroid and walks to neighbouring edges; for convex
            // polygons both find the same greatest separation.
            edgeIndex = 0;
            float maxSeparation = float.MinValue;
            for (int i = 0; i < poly1.vertices.Length; ++i)
            {
                float si = float.MaxValue;
                foreach (Vector2 v in poly2.vertices)
                {
                    si = Math.Min(si, Vector2.Dot(poly1.normals[i], v - poly1.vertices[i]));
                }
                if (si > maxSeparation)
                {
                    maxSeparation = si;
                    edgeIndex = i;
                }
            }
            return maxSeparation;
        }

        /// <summary>
        /// Separating axes pick the reference edge; the incident edge of the other polygon is
        /// clipped to its sides, and its points behind the reference edge touch.
        /// </summary>
        static int CollidePolygons(WorldPolygon polyA, WorldPolygon polyB, ref Vector2 normal,
                                   Vector2[] pointsA, Vector2[] pointsB, uint[] ids)
        {
            int edgeA, edgeB;
            float separationA = FindMaxSeparation(out edgeA, polyA, polyB);
            if (separationA > margin)
                return 0;
            float separationB = FindMaxSeparation(out edgeB, polyB, polyA);
            if (separationB > margin)
                return 0;

            WorldPolygon poly1, poly2;
            int edge1;
            bool flip;
            if (separationB > 0.98f * separationA + 0.001f)
            {
                poly1 = polyB; poly2 = polyA; edge1 = edgeB; flip = true;
            }
            else
            {
                poly1 = polyA; poly2 = polyB; edge1 = edgeA; flip = false;
            }

            Vector2 refNormal = poly1.normals[edge1];
            int n2 = poly2.vertices.Length;
            int incident = 0;
            float minDot = float.MaxValue;
            for (int i = 0; i < n2; ++i)
            {
                float dot = Vector2.Dot(refNormal, poly2.normals[i]);
                if (dot < minDot)
                {
                    minDot = dot;
                    incident = i;
                }
            }

            Vector2 v11 = poly1.vertices[edge1];
            Vector2 v12 = poly1.vertices[(edge1 + 1) % poly1.vertices.Length];
            Vector2 tangent = Vector2.Normalize(v12 - v11);

            Vector2[] clip = { poly2.vertices[incident], poly2.vertices[(incident + 1) % n2] };
            uint[] clipIds = { (uint)incident, (uint)((incident + 1) % n2) };
            if (!ClipSegmentToLine(clip, clipIds, -tangent, -Vector2.Dot(tangent, v11)) ||
                !ClipSegmentToLine(clip, clipIds, tangent, Vector2.Dot(tangent, v12)))
                return 0;

            float frontOffset = Vector2.Dot(refNormal, v11);
            int count = 0;
            for (int i = 0; i < 2; ++i)
            {
                float separation = Vector2.Dot(refNormal, clip[i]) - frontOffset;
                if (separation > margin)
                    continue;

                Vector2 onReference = clip[i] - separation * refNormal;
                pointsA[count] = flip ? clip[i] : onReference;
                pointsB[count] = flip ? onReference : clip[i];
                ids[count] = ((flip ? 1u : 0u) << 24) | ((uint)edge1 << 16) | ((uint)incident << 8) | clipIds[i];
                ++count;
            }
            normal = flip ? -refNormal : refNormal;
            return count;
        }

        /// <summary>
        /// Keeps the part of the segment where dot(normal, v) is at most offset; false when
        /// none of it is left.
        /// </summary>
        static bool ClipSegmentToLine(Vector2[] v, uint[] ids, Vector2 normal, float offset)
        {
            float distance0 = Vector2.Dot(normal, v[0]) - offset;
            float distance1 = Vector2.Dot(normal, v[1]) - offset;
            if (distance0 > 0.0f && distance1 > 0.0f)
                return false;

            if (distance0 * distance1 < 0.0f)
            {
                float interp = distance0 / (distance0 - distance1);
                Vector2 cut = v[0] + interp * (v[1] - v[0]);
                int outside = distance0 > 0.0f ? 0 : 1;
                v[outside] = cut;
                ids[outside] |= 0x80;
            }
            return true;
        }
    }
}
