// Stand-in for the Box2D.XNA physics library, which no registry serves: rigid bodies and
// the fixtures that give them shape and material.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Box2D.XNA
{
    public class Body
    {
        internal World _world;
        internal BodyType _type;

        // The body origin and angle; the centre of mass follows from them.
        internal Vector2 _origin;
        internal float _angle;
        internal Vector2 _localCenter;
        internal Vector2 _center;

        // Velocity of the centre of mass.
        internal Vector2 _linearVelocity;
        internal float _angularVelocity;

        internal float _mass, _invMass;
        internal float _invI;
        internal float _linearDamping, _angularDamping;

        internal List<Fixture> _fixtures = new List<Fixture>();
        internal List<Joint> _joints = new List<Joint>();

        object _userData;

        internal Body(BodyDef def, World world)
        {
            _world = world;
            _type = def.type;
            _origin = def.position;
            _center = def.position;
            ResetMassData();
        }

        public Fixture CreateFixture(FixtureDef def)
        {
            Fixture fixture = new Fixture(this, def);
            _fixtures.Add(fixture);
            ResetMassData();
            return fixture;
        }

        public void SetUserData(object data)
        {
            _userData = data;
        }

        public object GetUserData()
        {
            return _userData;
        }

        public Vector2 GetPosition()
        {
            return _origin;
        }

        public Vector2 Position
        {
            get { return _origin; }
        }

        public float GetAngle()
        {
            return _angle;
        }

        /// <summary>
        /// The angle; setting it turns the body about its origin.
        /// </summary>
        public float Rotation
        {
            get { return _angle; }
            set
            {
                _angle = value;
                _center = GetWorldPoint(_localCenter);
            }
        }

        public void SetLinearVelocity(Vector2 v)
        {
            if (_type == BodyType.Dynamic)
            {
                _linearVelocity = v;
            }
        }

        public void SetLinearDamping(float linearDamping)
        {
            _linearDamping = linearDamping;
        }

        public void SetAngularDamping(float angularDamping)
        {
            _angularDamping = angularDamping;
        }

        public float GetMass()
        {
            return _mass;
        }

        internal Vector2 GetWorldPoint(Vector2 localPoint)
        {
            return _origin + MathUtils.Rotate(_angle, localPoint);
        }

        internal Vector2 GetLocalPoint(Vector2 worldPoint)
        {
            return MathUtils.RotateT(_angle, worldPoint - _origin);
        }

        /// <summary>
        /// Puts the origin back under the centre of mass after the solver moved the centre.
        /// </summary>
        internal void SynchronizeOrigin()
        {
            _origin = _center - MathUtils.Rotate(_angle, _localCenter);
        }

        /// <summary>
        /// Mass from the fixtures' density and area. A static body has none; a dynamic body
        /// with no mass weighs 1.
        /// </summary>
        public void ResetMassData()
        {
            _mass = 0.0f;
            _invMass = 0.0f;
            _invI = 0.0f;
            _localCenter = Vector2.Zero;

            if (_type == BodyType.Static)
            {
                _center = _origin;
                return;
            }

            Vector2 center = Vector2.Zero;
            float inertia = 0.0f;
            foreach (Fixture fixture in _fixtures)
            {
                if (fixture._density == 0.0f)
                    continue;

                float mass, shapeInertia;
                Vector2 shapeCenter;
                fixture._shape.ComputeMass(fixture._density, out mass, out shapeCenter, out shapeInertia);
                _mass += mass;
                center += mass * shapeCenter;
                inertia += shapeInertia;
            }

            if (_mass > 0.0f)
            {
                _invMass = 1.0f / _mass;
                center *= _invMass;
            }
            else
            {
                _mass = 1.0f;
                _invMass = 1.0f;
            }

            // Inertia about the centre of mass.
            inertia -= _mass * Vector2.Dot(center, center);
            if (inertia > 0.0f)
            {
                _invI = 1.0f / inertia;
            }

            Vector2 oldCenter = _center;
            _localCenter = center;
            _center = GetWorldPoint(_localCenter);
            _linearVelocity += MathUtils.Cross(_angularVelocity, _center - oldCenter);
        }
    }

    public class Fixture
    {
        internal Body _body;
        internal Shape _shape;
        internal float _density;
        internal float _friction;
        internal float _restitution;
        internal bool _isSensor;
        object _userData;

        internal Fixture(Body body, FixtureDef def)
        {
            _body = body;
            _shape = def.shape.Clone();
            _density = def.density;
            _friction = def.friction;
            _restitution = def.restitution;
        }

        public Body GetBody()
        {
            return _body;
        }

        public bool TestPoint(Vector2 point)
        {
            return _shape.TestPoint(_body.GetLocalPoint(point));
        }

        public void SetFriction(float friction)
        {
            _friction = friction;
        }

        public void SetRestitution(float restitution)
        {
            _restitution = restitution;
        }

        /// <summary>
        /// Takes effect on the body's mass when the next fixture is created.
        /// </summary>
        public void SetDensity(float density)
        {
            _density = density;
        }

        /// <summary>
        /// A sensor reports contacts but does not push.
        /// </summary>
        public void SetSensor(bool sensor)
        {
            _isSensor = sensor;
        }

        public void SetUserData(object data)
        {
            _userData = data;
        }
    }
}
