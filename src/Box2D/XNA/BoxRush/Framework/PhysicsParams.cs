/*
 * Groups one Box2D body with its fixtures so that a hit test or a material setting can be applied
 * to the whole shape at once. Callers assign _body and add fixtures; friction, restitution and
 * sensor settings go to every fixture, damping goes to the body, and user data goes to both.
 */
using System.Collections.Generic;
using Box2D.XNA;
using Microsoft.Xna.Framework;

namespace Box2D.XNA.BoxRush.Framework
{
    public class PhysicsParams
    {
        public List<Fixture>	_arrfixtures = new List<Fixture>();
        public Body _body;

        private PhysicsHelper _refPhysicsHelper;

        public PhysicsParams(PhysicsHelper physicshelper)
        {
            _refPhysicsHelper = physicshelper;
            // _body stays null until a caller assigns it, so SetDamping, SetRestitution and
            // SetUserData throw until then.
            _body = null;
        }
        public void AddFixture(Fixture fixture)
        {
            _arrfixtures.Add(fixture);
        }
        // Destructor
        ~PhysicsParams() 
        {
        }

        /// <summary>
        /// Returns true once any fixture contains the point; with no fixtures the result is false.
        /// </summary>
        public bool isPointInsideShape(Vector2 pt)
        {
            bool bInsideShape = false;
            foreach (Fixture it in _arrfixtures)
            {
                bInsideShape = it.TestPoint(pt);
                if (bInsideShape == true) //the picked point may lie inside a later fixture, so stop only once a fixture contains it
                {
                    break;
                }
            }

            return bInsideShape;
        }

        public void SetFriction(float friction)
        {
            foreach (Fixture it in _arrfixtures)
            {
                it.SetFriction(friction);
            }
        }

        public void SetDamping(float damping)
        {
            _body.SetLinearDamping(damping);
            _body.SetAngularDamping(damping);
        }

        /// <summary>
        /// Also sets both damping values on the body to 1.0, replacing any earlier SetDamping
        /// value.
        /// </summary>
        public void SetRestitution(float restitution)
        {
            _body.SetLinearDamping(1.0f);
            _body.SetAngularDamping(1.0f);

            foreach (Fixture it in _arrfixtures)
            {
                it.SetRestitution(restitution);
            }
        }

        public void SetSensor(bool sensor)
        {
            foreach (Fixture it in _arrfixtures)
            {
                it.SetSensor(sensor);
            }
        }

        /// <summary>
        /// The body and every fixture end up sharing the same data object.
        /// </summary>
        public void SetUserData(object data)
        {
            _body.SetUserData(data);
            foreach (Fixture it in _arrfixtures)
            {
                it.SetUserData(data);
            }
        }
    }
}
