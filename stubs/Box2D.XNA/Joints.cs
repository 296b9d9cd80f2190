// Stand-in for the Box2D.XNA physics library, which no registry serves: the revolute,
// distance and mouse joints. Joined bodies don't collide with each other.
using System;
using Microsoft.Xna.Framework;

namespace Box2D.XNA
{
    /// <summary>
    /// Box2D's joint definition also carries a collideConnected flag; this stub has none.
    /// </summary>
    public class JointDef
    {
        public Body bodyA;
        public Body bodyB;
    }

    public abstract class Joint
    {
        internal Body _bodyA;
        internal Body _bodyB;

        internal Joint(JointDef def)
        {
            _bodyA = def.bodyA;
            _bodyB = def.bodyB;
        }

        public Body GetBodyA()
        {
            return _bodyA;
        }

        internal abstract void InitVelocityConstraints(float dt);
        internal abstract void SolveVelocityConstraints();

        /// <summary>
        /// Corrects the positions; true when the error is within the slop.
        /// </summary>
        internal abstract bool SolvePositionConstraints();

        // Arm from the body's centre of mass to a point fixed in the body.
        internal static Vector2 Arm(Body body, Vector2 localAnchor)
        {
            return MathUtils.Rotate(body._angle, localAnchor - body._localCenter);
        }
    }

    public class RevoluteJointDef : JointDef
    {
        internal Vector2 localAnchorA;
        internal Vector2 localAnchorB;

        /// <summary>
        /// Pins the two bodies together at a world point; each still turns freely.
        /// </summary>
        public void Initialize(Body bA, Body bB, Vector2 anchor)
        {
            bodyA = bA;
            bodyB = bB;
            localAnchorA = bA.GetLocalPoint(anchor);
            localAnchorB = bB.GetLocalPoint(anchor);
        }
    }

    /// <summary>
    /// A bare pin with no limit or motor, both of which Box2D's revolute joint offers.
    /// </summary>
    public class RevoluteJoint : Joint
    {
        Vector2 _localAnchorA, _localAnchorB;
        Vector2 _impulse;
        Vector2 _rA, _rB;

        internal RevoluteJoint(RevoluteJointDef def)
            : base(def)
        {
            _localAnchorA = def.localAnchorA;
            _localAnchorB = def.localAnchorB;
        }

        internal override void InitVelocityConstraints(float dt)
        {
            _rA = Arm(_bodyA, _localAnchorA);
            _rB = Arm(_bodyB, _localAnchorB);
            Contact.ApplyImpulse(_bodyA, _bodyB, _rA, _rB, _impulse);
        }

        internal override void SolveVelocityConstraints()
        {
            Vector2 Cdot = Contact.RelativeVelocity(_bodyA, _bodyB, _rA, _rB);
            Vector2 impulse = Solve(_rA, _rB, -Cdot);
            _impulse += impulse;
            Contact.ApplyImpulse(_bodyA, _bodyB, _rA, _rB, impulse);
        }

        internal override bool SolvePositionConstraints()
        {
            Vector2 rA = Arm(_bodyA, _localAnchorA);
            Vector2 rB = Arm(_bodyB, _localAnchorB);
            Vector2 C = _bodyB._center + rB - _bodyA._center - rA;
            Contact.MovePositions(_bodyA, _bodyB, rA, rB, Solve(rA, rB, -C));
            return C.Length() <= Settings.linearSlop;
        }

        // Solves K x = b for the point-to-point mass matrix K.
        Vector2 Solve(Vector2 rA, Vector2 rB, Vector2 b)
        {
            float mA = _bodyA._invMass, mB = _bodyB._invMass;
            float iA = _bodyA._invI, iB = _bodyB._invI;
            float k11 = mA + mB + rA.Y * rA.Y * iA + rB.Y * rB.Y * iB;
            float k12 = -rA.Y * rA.X * iA - rB.Y * rB.X * iB;
            float k22 = mA + mB + rA.X * rA.X * iA + rB.X * rB.X * iB;
            return MathUtils.Solve22(k11, k12, k12, k22, b);
        }
    }

    public class DistanceJointDef : JointDef
    {
        internal Vector2 localAnchorA;
        internal Vector2 localAnchorB;
        public float length = 1.0f;

        /// <summary>
        /// Keeps the two anchor points at the distance they have now.
        /// </summary>
        public void Initialize(Body b1, Body b2, Vector2 anchor1, Vector2 anchor2)
        {
            bodyA = b1;
            bodyB = b2;
            localAnchorA = b1.GetLocalPoint(anchor1);
            localAnchorB = b2.GetLocalPoint(anchor2);
            length = (anchor2 - anchor1).Length();
        }
    }

    /// <summary>
    /// Always rigid in this stub, whereas Box2D's distance joint can act as a soft spring set by a
    /// frequency and damping ratio.
    /// </summary>
    public class DistanceJoint : Joint
    {
        Vector2 _localAnchorA, _localAnchorB;
        float _length;
        float _impulse;
        float _mass;
        Vector2 _u, _rA, _rB;

        internal DistanceJoint(DistanceJointDef def)
            : base(def)
        {
            _localAnchorA = def.localAnchorA;
            _localAnchorB = def.localAnchorB;
            _length = def.length;
        }

        public Vector2 GetAnchorA()
        {
            return _bodyA.GetWorldPoint(_localAnchorA);
        }

        public Vector2 GetAnchorB()
        {
            return _bodyB.GetWorldPoint(_localAnchorB);
        }

        // The unit vector from anchor A to anchor B, and how far apart they are.
        float Direction(Vector2 rA, Vector2 rB, out Vector2 u)
        {
            u = _bodyB._center + rB - _bodyA._center - rA;
            float length = u.Length();
            u = length > Settings.linearSlop ? u / length : Vector2.Zero;
            return length;
        }

        internal override void InitVelocityConstraints(float dt)
        {
            _rA = Arm(_bodyA, _localAnchorA);
            _rB = Arm(_bodyB, _localAnchorB);
            Direction(_rA, _rB, out _u);
            float invMass = Contact.EffectiveMass(_bodyA, _bodyB, _rA, _rB, _u);
            _mass = invMass != 0.0f ? 1.0f / invMass : 0.0f;
            Contact.ApplyImpulse(_bodyA, _bodyB, _rA, _rB, _impulse * _u);
        }

        internal override void SolveVelocityConstraints()
        {
            float Cdot = Vector2.Dot(_u, Contact.RelativeVelocity(_bodyA, _bodyB, _rA, _rB));
            float impulse = -_mass * Cdot;
            _impulse += impulse;
            Contact.ApplyImpulse(_bodyA, _bodyB, _rA, _rB, impulse * _u);
        }

        internal override bool SolvePositionConstraints()
        {
            Vector2 rA = Arm(_bodyA, _localAnchorA);
            Vector2 rB = Arm(_bodyB, _localAnchorB);
            Vector2 u;
            float error = Direction(rA, rB, out u) - _length;
            float C = MathHelper.Clamp(error, -Settings.maxLinearCorrection, Settings.maxLinearCorrection);
            Contact.MovePositions(_bodyA, _bodyB, rA, rB, -_mass * C * u);
            return Math.Abs(error) < Settings.linearSlop;
        }
    }

    public class MouseJointDef : JointDef
    {
        public Vector2 target;
        public float maxForce;
    }

    /// <summary>
    /// Pulls the point of body B that was at the target toward the target, softly and with
    /// at most maxForce.
    /// </summary>
    public class MouseJoint : Joint
    {
        /// <summary>
        /// These are constants here, whereas Box2D's MouseJointDef has frequencyHz and dampingRatio
        /// fields that default to these values.
        /// </summary>
        const float frequencyHz = 5.0f;
        const float dampingRatio = 0.7f;

        Vector2 _localAnchor;
        Vector2 _target;
        float _maxForce;
        Vector2 _impulse;
        Vector2 _rB, _C;
        float _gamma, _beta, _maxImpulse;

        internal MouseJoint(MouseJointDef def)
            : base(def)
        {
            _target = def.target;
            _maxForce = def.maxForce;
            _localAnchor = _bodyB.GetLocalPoint(_target);
        }

        public void SetTarget(Vector2 target)
        {
            _target = target;
        }

        /// <summary>
        /// The stored impulse is reapplied unscaled, whereas Box2D scales it by the ratio of time
        /// steps or zeroes it when warm starting is off.
        /// </summary>
        internal override void InitVelocityConstraints(float dt)
        {
            Body b = _bodyB;
            float omega = 2.0f * MathHelper.Pi * frequencyHz;
            float d = 2.0f * b._mass * dampingRatio * omega;
            float k = b._mass * omega * omega;
            _gamma = dt * (d + dt * k);
            _gamma = _gamma != 0.0f ? 1.0f / _gamma : 0.0f;
            _beta = dt * k * _gamma;
            _maxImpulse = dt * _maxForce;

            _rB = Arm(b, _localAnchor);
            _C = b._center + _rB - _target;
            b._angularVelocity *= 0.98f;
            b._linearVelocity += b._invMass * _impulse;
            b._angularVelocity += b._invI * MathUtils.Cross(_rB, _impulse);
        }

        internal override void SolveVelocityConstraints()
        {
            Body b = _bodyB;
            Vector2 Cdot = b._linearVelocity + MathUtils.Cross(b._angularVelocity, _rB);
            float k11 = b._invMass + b._invI * _rB.Y * _rB.Y + _gamma;
            float k12 = -b._invI * _rB.X * _rB.Y;
            float k22 = b._invMass + b._invI * _rB.X * _rB.X + _gamma;
            Vector2 impulse = MathUtils.Solve22(k11, k12, k12, k22, -(Cdot + _beta * _C + _gamma * _impulse));

            Vector2 oldImpulse = _impulse;
            _impulse += impulse;
            if (_impulse.Length() > _maxImpulse)
            {
                _impulse *= _maxImpulse / _impulse.Length();
            }
            impulse = _impulse - oldImpulse;

            b._linearVelocity += b._invMass * impulse;
            b._angularVelocity += b._invI * MathUtils.Cross(_rB, impulse);
        }

        internal override bool SolvePositionConstraints()
        {
            return true;
        }
    }
}
