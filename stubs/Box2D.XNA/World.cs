// Stand-in for the Box2D.XNA physics library, which no registry serves: the world that owns
// the bodies, contacts and joints, and steps them with sequential impulses.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Box2D.XNA
{
    public class World
    {
        Vector2 _gravity;
        List<Body> _bodies = new List<Body>();
        List<Joint> _joints = new List<Joint>();
        Dictionary<Tuple<Fixture, Fixture>, Contact> _contacts = new Dictionary<Tuple<Fixture, Fixture>, Contact>();
        bool _hit;

        public IContactListener ContactListener { get; set; }

        public IDestructionListener DestructionListener { get; set; }

        public World(Vector2 gravity)
        {
            _gravity = gravity;
        }

        public Body CreateBody(BodyDef def)
        {
            Body body = new Body(def, this);
            _bodies.Add(body);
            return body;
        }

        /// <summary>
        /// Destroys the body with its joints, which the destruction listener is told of, and
        /// its fixtures and contacts; a touching contact ends with EndContact.
        /// </summary>
        public void DestroyBody(Body body)
        {
            if (!_bodies.Remove(body))
                return;

            foreach (Joint joint in body._joints.ToArray())
            {
                if (DestructionListener != null)
                    DestructionListener.SayGoodbye(joint);
                DestroyJoint(joint);
            }

            foreach (KeyValuePair<Tuple<Fixture, Fixture>, Contact> pair in new List<KeyValuePair<Tuple<Fixture, Fixture>, Contact>>(_contacts))
            {
                Contact contact = pair.Value;
                if (contact._fixtureA._body != body && contact._fixtureB._body != body)
                    continue;
                _contacts.Remove(pair.Key);
                if (contact._touching && ContactListener != null)
                    ContactListener.EndContact(contact);
            }

            foreach (Fixture fixture in body._fixtures)
            {
                if (DestructionListener != null)
                    DestructionListener.SayGoodbye(fixture);
            }
            body._fixtures.Clear();
        }

        public Joint CreateJoint(JointDef def)
        {
            Joint joint;
            if (def is RevoluteJointDef)
                joint = new RevoluteJoint((RevoluteJointDef)def);
            else if (def is DistanceJointDef)
                joint = new DistanceJoint((DistanceJointDef)def);
            else
                joint = new MouseJoint((MouseJointDef)def);

            _joints.Add(joint);
            joint._bodyA._joints.Add(joint);
            joint._bodyB._joints.Add(joint);
            return joint;
        }

        public void DestroyJoint(Joint joint)
        {
            _joints.Remove(joint);
            joint._bodyA._joints.Remove(joint);
            joint._bodyB._joints.Remove(joint);
        }

        /// <summary>
        /// Set when a ray cast crosses a fixture; only sethit clears it.
        /// </summary>
        public bool gethit()
        {
            return _hit;
        }

        public void sethit(bool hit)
        {
            _hit = hit;
        }

        /// <summary>
        /// Tests the segment from point1 to point2 against every fixture, and calls the callback,
        /// when there is one, for each crossing.
        /// </summary>
        public void RayCast(RayCastCallback callback, Vector2 point1, Vector2 point2)
        {
            foreach (Body body in _bodies.ToArray())
            {
                foreach (Fixture fixture in body._fixtures.ToArray())
                {
                    float fraction;
                    Vector2 normal;
                    if (!fixture._shape.RayCast(body.GetLocalPoint(point1), body.GetLocalPoint(point2), out fraction, out normal))
                        continue;

                    _hit = true;
                    // Any return but 0 lets this stub's cast go on over the whole segment; in
                    // Box2D.XNA a return between 0 and 1 shortens the ray to that fraction, so
                    // fixtures farther along are no longer reported.
                    if (callback != null &&
                        callback(fixture, point1 + fraction * (point2 - point1), MathUtils.Rotate(body._angle, normal), fraction) == 0.0f)
                        return;
                }
            }
        }

        /// <summary>
        /// Finds the contacts, applies gravity and damping, solves the contacts and joints
        /// for velocities, moves the bodies, then corrects their positions.
        /// </summary>
        public void Step(float dt, int velocityIterations, int positionIterations)
        {
            // With a zero or negative step this stub returns at once, so contacts are neither
            // updated nor reported to the listener; Box2D.XNA still runs collision and skips only
            // the solve.
            if (dt <= 0.0f)
                return;

            List<Contact> contacts = Collide();
            Body[] bodies = _bodies.ToArray();
            Joint[] joints = _joints.ToArray();

            foreach (Body b in bodies)
            {
                if (b._type != BodyType.Dynamic)
                    continue;
                b._linearVelocity += dt * _gravity;
                b._linearVelocity *= MathHelper.Clamp(1.0f - dt * b._linearDamping, 0.0f, 1.0f);
                b._angularVelocity *= MathHelper.Clamp(1.0f - dt * b._angularDamping, 0.0f, 1.0f);
            }

            foreach (Contact c in contacts)
                c.InitVelocityConstraints();
            foreach (Joint j in joints)
                j.InitVelocityConstraints(dt);

            for (int i = 0; i < velocityIterations; ++i)
            {
                foreach (Joint j in joints)
                    j.SolveVelocityConstraints();
                foreach (Contact c in contacts)
                    c.SolveVelocityConstraints();
            }

            foreach (Body b in bodies)
            {
                if (b._type != BodyType.Dynamic)
                    continue;
                Vector2 translation = dt * b._linearVelocity;
                if (translation.Length() > Settings.maxTranslation)
                    b._linearVelocity *= Settings.maxTranslation / translation.Length();
                float rotation = dt * b._angularVelocity;
                if (Math.Abs(rotation) > Settings.maxRotation)
                    b._angularVelocity *= Settings.maxRotation / Math.Abs(rotation);

                // Bodies move straight to their new place, with no time-of-impact pass and no
                // sleeping, unlike Box2D.XNA, which solves continuous collision for fast bodies
                // and lets resting bodies sleep.
                b._center += dt * b._linearVelocity;
                b._angle += dt * b._angularVelocity;
                b.SynchronizeOrigin();
            }

            for (int i = 0; i < positionIterations; ++i)
            {
                float minSeparation = 0.0f;
                foreach (Contact c in contacts)
                    minSeparation = Math.Min(minSeparation, c.SolvePositionConstraints());

                bool jointsOkay = true;
                foreach (Joint j in joints)
                    jointsOkay &= j.SolvePositionConstraints();

                if (minSeparation >= -1.5f * Settings.linearSlop && jointsOkay)
                    break;
            }

            if (ContactListener != null)
            {
                foreach (Contact c in contacts)
                {
                    ContactImpulse impulse;
                    c.GetImpulse(out impulse);
                    ContactListener.PostSolve(c, ref impulse);
                }
            }
        }

        /// <summary>
        /// Updates the contact of every pair of fixtures whose bounds overlap, on two bodies
        /// that aren't joined and of which one at least is dynamic, and ends the others.
        /// Returns the touching contacts to solve.
        /// </summary>
        List<Contact> Collide()
        {
            Dictionary<Fixture, Vector2[]> bounds = new Dictionary<Fixture, Vector2[]>();
            foreach (Body body in _bodies)
            {
                foreach (Fixture fixture in body._fixtures)
                {
                    Vector2 lower, upper;
                    fixture._shape.ComputeAABB(body, out lower, out upper);
                    bounds[fixture] = new Vector2[] { lower, upper };
                }
            }

            Dictionary<Tuple<Fixture, Fixture>, Contact> found = new Dictionary<Tuple<Fixture, Fixture>, Contact>();
            List<Contact> updated = new List<Contact>();
            for (int i = 0; i < _bodies.Count; ++i)
            {
                for (int j = i + 1; j < _bodies.Count; ++j)
                {
                    Body bodyA = _bodies[i], bodyB = _bodies[j];
                    // Bodies joined by any joint never collide in this stub, whereas Box2D.XNA
                    // lets them collide when the joint's CollideConnected is set.
                    if ((bodyA._type != BodyType.Dynamic && bodyB._type != BodyType.Dynamic) || Joined(bodyA, bodyB))
                        continue;

                    foreach (Fixture fixtureA in bodyA._fixtures)
                    {
                        foreach (Fixture fixtureB in bodyB._fixtures)
                        {
                            Vector2[] a = bounds[fixtureA], b = bounds[fixtureB];
                            if (a[1].X + Settings.linearSlop < b[0].X || b[1].X + Settings.linearSlop < a[0].X ||
                                a[1].Y + Settings.linearSlop < b[0].Y || b[1].Y + Settings.linearSlop < a[0].Y)
                                continue;

                            Tuple<Fixture, Fixture> key = Tuple.Create(fixtureA, fixtureB);
                            Contact contact;
                            if (!_contacts.TryGetValue(key, out contact))
                                contact = new Contact(fixtureA, fixtureB);
                            found[key] = contact;
                            updated.Add(contact);
                        }
                    }
                }
            }

            Dictionary<Tuple<Fixture, Fixture>, Contact> old = _contacts;
            _contacts = found;

            // The listener may change the game; the world's lists are settled by now.
            foreach (KeyValuePair<Tuple<Fixture, Fixture>, Contact> pair in old)
            {
                if (!found.ContainsKey(pair.Key) && pair.Value._touching && ContactListener != null)
                    ContactListener.EndContact(pair.Value);
            }

            List<Contact> solid = new List<Contact>();
            foreach (Contact contact in updated)
            {
                contact.Update(ContactListener);
                if (contact.IsSolid)
                    solid.Add(contact);
            }
            return solid;
        }

        static bool Joined(Body bodyA, Body bodyB)
        {
            foreach (Joint joint in bodyA._joints)
            {
                if (joint._bodyA == bodyB || joint._bodyB == bodyB)
                    return true;
            }
            return false;
        }
    }
}
