// Stand-in for the Box2D.XNA physics library, which no registry serves: a contact between two
// fixtures and its impulse constraint.
using System;
using Microsoft.Xna.Framework;

namespace Box2D.XNA
{
    public class Contact
    {
        internal Fixture _fixtureA;
        internal Fixture _fixtureB;
        internal Manifold _manifold;
        internal bool _touching;

        // The velocity constraint of each point, set up once a step.
        Vector2 _normal;
        float _friction;
        Vector2[] _rA = new Vector2[2], _rB = new Vector2[2];
        float[] _normalMass = new float[2], _tangentMass = new float[2], _velocityBias = new float[2];

        internal Contact(Fixture fixtureA, Fixture fixtureB)
        {
            _fixtureA = fixtureA;
            _fixtureB = fixtureB;
        }

        public Fixture GetFixtureA()
        {
            return _fixtureA;
        }

        public Fixture GetFixtureB()
        {
            return _fixtureB;
        }

        public void GetManifold(out Manifold manifold)
        {
            manifold = _manifold;
        }

        /// <summary>
        /// The normal is always the local normal turned by body A's angle, and each point is the
        /// midpoint of the two anchors; Box2D instead builds them by manifold type and takes the
        /// shapes' radii into account.
        /// </summary>
        public void GetWorldManifold(out WorldManifold worldManifold)
        {
            Body bodyA = _fixtureA._body, bodyB = _fixtureB._body;
            worldManifold = new WorldManifold();
            worldManifold._normal = MathUtils.Rotate(bodyA._angle, _manifold._localNormal);
            for (int i = 0; i < _manifold._pointCount; ++i)
            {
                worldManifold._points[i] = 0.5f * (bodyA.GetWorldPoint(_manifold._points[i]._localPointA) +
                                                   bodyB.GetWorldPoint(_manifold._points[i]._localPointB));
            }
        }

        internal bool IsSolid
        {
            get { return _touching && !_fixtureA._isSensor && !_fixtureB._isSensor; }
        }

        /// <summary>
        /// Finds the new manifold, keeps the impulses of the points that persist, and tells
        /// the listener when touching begins or ends, and before a touching contact is solved.
        /// </summary>
        internal void Update(IContactListener listener)
        {
            Manifold oldManifold = _manifold;
            bool wasTouching = _touching;

            Collision.Collide(_fixtureA, _fixtureB, out _manifold);
            _touching = _manifold._pointCount > 0;

            for (int i = 0; i < _manifold._pointCount; ++i)
            {
                ManifoldPoint mp = _manifold._points[i];
                for (int j = 0; j < oldManifold._pointCount; ++j)
                {
                    if (oldManifold._points[j]._id == mp._id)
                    {
                        mp._normalImpulse = oldManifold._points[j]._normalImpulse;
                        mp._tangentImpulse = oldManifold._points[j]._tangentImpulse;
                    }
                }
                _manifold._points[i] = mp;
            }

            if (listener == null)
                return;
            if (_touching && !wasTouching)
                listener.BeginContact(this);
            if (!_touching && wasTouching)
                listener.EndContact(this);
            if (IsSolid)
                listener.PreSolve(this, ref oldManifold);
        }

        /// <summary>
        /// Warm starting here always reapplies the stored impulses unscaled, whereas Box2D scales
        /// them by the ratio of time steps and can turn warm starting off.
        /// </summary>
        internal void InitVelocityConstraints()
        {
            Body bodyA = _fixtureA._body, bodyB = _fixtureB._body;
            WorldManifold worldManifold;
            GetWorldManifold(out worldManifold);
            _normal = worldManifold._normal;
            _friction = (float)Math.Sqrt(_fixtureA._friction * _fixtureB._friction);
            float restitution = Math.Max(_fixtureA._restitution, _fixtureB._restitution);
            Vector2 tangent = MathUtils.Cross(_normal, 1.0f);

            for (int i = 0; i < _manifold._pointCount; ++i)
            {
                Vector2 rA = _rA[i] = worldManifold._points[i] - bodyA._center;
                Vector2 rB = _rB[i] = worldManifold._points[i] - bodyB._center;

                _normalMass[i] = 1.0f / EffectiveMass(bodyA, bodyB, rA, rB, _normal);
                _tangentMass[i] = 1.0f / EffectiveMass(bodyA, bodyB, rA, rB, tangent);

                float vRel = Vector2.Dot(_normal, RelativeVelocity(bodyA, bodyB, rA, rB));
                _velocityBias[i] = vRel < -Settings.velocityThreshold ? -restitution * vRel : 0.0f;

                ManifoldPoint mp = _manifold._points[i];
                ApplyImpulse(bodyA, bodyB, rA, rB, mp._normalImpulse * _normal + mp._tangentImpulse * tangent);
            }
        }

        /// <summary>
        /// Each point is solved on its own in turn, whereas Box2D solves a two-point manifold as
        /// one block.
        /// </summary>
        internal void SolveVelocityConstraints()
        {
            Body bodyA = _fixtureA._body, bodyB = _fixtureB._body;
            Vector2 tangent = MathUtils.Cross(_normal, 1.0f);

            for (int i = 0; i < _manifold._pointCount; ++i)
            {
                ManifoldPoint mp = _manifold._points[i];

                // Friction, bounded by the normal impulse.
                float vt = Vector2.Dot(RelativeVelocity(bodyA, bodyB, _rA[i], _rB[i]), tangent);
                float maxFriction = _friction * mp._normalImpulse;
                float newImpulse = MathHelper.Clamp(mp._tangentImpulse - _tangentMass[i] * vt, -maxFriction, maxFriction);
                ApplyImpulse(bodyA, bodyB, _rA[i], _rB[i], (newImpulse - mp._tangentImpulse) * tangent);
                mp._tangentImpulse = newImpulse;

                // The normal impulse only pushes.
                float vn = Vector2.Dot(RelativeVelocity(bodyA, bodyB, _rA[i], _rB[i]), _normal);
                newImpulse = Math.Max(mp._normalImpulse - _normalMass[i] * (vn - _velocityBias[i]), 0.0f);
                ApplyImpulse(bodyA, bodyB, _rA[i], _rB[i], (newImpulse - mp._normalImpulse) * _normal);
                mp._normalImpulse = newImpulse;

                _manifold._points[i] = mp;
            }
        }

        /// <summary>
        /// Pushes the bodies apart until they overlap by no more than the slop; the smallest
        /// separation left.
        /// </summary>
        internal float SolvePositionConstraints()
        {
            Body bodyA = _fixtureA._body, bodyB = _fixtureB._body;
            float minSeparation = 0.0f;

            for (int i = 0; i < _manifold._pointCount; ++i)
            {
                Vector2 normal = MathUtils.Rotate(bodyA._angle, _manifold._localNormal);
                Vector2 pointA = bodyA.GetWorldPoint(_manifold._points[i]._localPointA);
                Vector2 pointB = bodyB.GetWorldPoint(_manifold._points[i]._localPointB);
                float separation = Vector2.Dot(pointB - pointA, normal);
                minSeparation = Math.Min(minSeparation, separation);

                Vector2 point = 0.5f * (pointA + pointB);
                Vector2 rA = point - bodyA._center, rB = point - bodyB._center;
                float C = MathHelper.Clamp(Settings.baumgarte * (separation + Settings.linearSlop), -Settings.maxLinearCorrection, 0.0f);
                float impulse = -C / EffectiveMass(bodyA, bodyB, rA, rB, normal);
                MovePositions(bodyA, bodyB, rA, rB, impulse * normal);
            }
            return minSeparation;
        }

        internal void GetImpulse(out ContactImpulse impulse)
        {
            impulse = new ContactImpulse();
            for (int i = 0; i < _manifold._pointCount; ++i)
            {
                impulse.normalImpulses[i] = _manifold._points[i]._normalImpulse;
                impulse.tangentImpulses[i] = _manifold._points[i]._tangentImpulse;
            }
        }

        internal static float EffectiveMass(Body bodyA, Body bodyB, Vector2 rA, Vector2 rB, Vector2 direction)
        {
            float rnA = MathUtils.Cross(rA, direction);
            float rnB = MathUtils.Cross(rB, direction);
            return bodyA._invMass + bodyB._invMass + bodyA._invI * rnA * rnA + bodyB._invI * rnB * rnB;
        }

        internal static Vector2 RelativeVelocity(Body bodyA, Body bodyB, Vector2 rA, Vector2 rB)
        {
            return bodyB._linearVelocity + MathUtils.Cross(bodyB._angularVelocity, rB) -
                   bodyA._linearVelocity - MathUtils.Cross(bodyA._angularVelocity, rA);
        }

        /// <summary>
        /// Applies P to B and -P to A at the arms rA and rB.
        /// </summary>
        internal static void ApplyImpulse(Body bodyA, Body bodyB, Vector2 rA, Vector2 rB, Vector2 P)
        {
            bodyA._linearVelocity -= bodyA._invMass * P;
            bodyA._angularVelocity -= bodyA._invI * MathUtils.Cross(rA, P);
            bodyB._linearVelocity += bodyB._invMass * P;
            bodyB._angularVelocity += bodyB._invI * MathUtils.Cross(rB, P);
        }

        /// <summary>
        /// The position counterpart of ApplyImpulse.
        /// </summary>
        internal static void MovePositions(Body bodyA, Body bodyB, Vector2 rA, Vector2 rB, Vector2 P)
        {
            bodyA._center -= bodyA._invMass * P;
            bodyA._angle -= bodyA._invI * MathUtils.Cross(rA, P);
            bodyA.SynchronizeOrigin();
            bodyB._center += bodyB._invMass * P;
            bodyB._angle += bodyB._invI * MathUtils.Cross(rB, P);
            bodyB.SynchronizeOrigin();
        }
    }
}
