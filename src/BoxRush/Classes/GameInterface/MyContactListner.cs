/*
 * Box2D calls these methods during each world step. BeginContact checks the user data of the two
 * touching bodies by their ToString text, in either fixture order. A player touching a
 * "GroundBody" calls that ground's CollisionWithGround, and a player touching a "GroundObstacle"
 * calls the player's Collision. PreSolve appends each manifold point of a contact to the shared
 * _points buffer. EndContact and PostSolve do nothing.
 */
using Box2D.XNA;
using Microsoft.Xna.Framework;
using BoxRush.Classes.MenuScreens;

namespace BoxRush.Classes.GameInterface
{
    public class MyContactListner : IContactListener
    {


        //Instance of the ground....
        GroundBody mGround;
        Player mPlayer;

        /// <summary>
        /// Capacity of _points; once _pointCount reaches this value, PreSolve records no further
        /// points.
        /// </summary>
        public static int k_maxContactPoints = 2048;
        /// <summary>
        /// Number of filled entries in _points, raised by one for each point PreSolve records.
        /// </summary>
        internal int _pointCount;

        internal Box2D.XNA.BoxRush.Framework.ContactPoint[] _points = new Box2D.XNA.BoxRush.Framework.ContactPoint[MyContactListner.k_maxContactPoints];

        Fixture fixtureA;
        Fixture fixtureB;

        public virtual void BeginContact(Contact contact)
        {
            fixtureA = contact.GetFixtureA();
            fixtureB = contact.GetFixtureB();

            // A body with no user data is ignored, because calling ToString on its null user data
            // below would throw.
            if (fixtureA.GetBody().GetUserData() == null)
            {
                return;
            }

            if (fixtureB.GetBody().GetUserData() == null)
            {
                return;
            }

            //detecting collision
            if(( fixtureA.GetBody().GetUserData().ToString() == "Player" && fixtureB.GetBody().GetUserData().ToString() == "GroundBody")	
                ) 
            {
                //detecting collision with the ground
                mGround = (GroundBody)fixtureB.GetBody().GetUserData();
                // The cast only holds because GroundBody.ToString returns "GroundBody" and
                // GroundBody stores itself as its body's user data.
                mGround.CollisionWithGround();
            }
            // the same with ground and player inveresed..
            else if(( fixtureA.GetBody().GetUserData().ToString() == "GroundBody" && fixtureB.GetBody().GetUserData().ToString() == "Player")	
                ) 
            {
                mGround = (GroundBody)fixtureA.GetBody().GetUserData();
                mGround.CollisionWithGround();
            }

            //detecting collision with the obstacle
            if ((fixtureA.GetBody().GetUserData().ToString() == "Player" && fixtureB.GetBody().GetUserData().ToString() == "GroundObstacle"))
            {
                // In this order fixture A holds the player, so A's user data is the object cast to
                // Player.
                mPlayer = (Player)fixtureA.GetBody().GetUserData();
                mPlayer.Collision();

            }
            else if ((fixtureA.GetBody().GetUserData().ToString() == "GroundObstacle" && fixtureB.GetBody().GetUserData().ToString() == "Player"))
            {
                mPlayer = (Player)fixtureB.GetBody().GetUserData();
                mPlayer.Collision();
            }


        }

        public virtual void EndContact(Contact contact)
        {
        }

        public virtual void PostSolve(Contact contact, ref ContactImpulse impulse)
        {
        }

        public virtual void PreSolve(Contact contact, ref Manifold oldManifold)
        {
            Manifold manifold;
            contact.GetManifold(out manifold);
           
               
                // A manifold with zero points means the shapes do not touch, so there is nothing
                // to record.
                if (manifold._pointCount == 0)
                {
                    return;
                }

                Fixture fixtureA = contact.GetFixtureA();
                Fixture fixtureB = contact.GetFixtureB();

                FixedArray2<PointState> state1 = new FixedArray2<PointState>();
                FixedArray2<PointState> state2 = new FixedArray2<PointState>();

                // state2 marks each point of the new manifold as added or persisting, compared
                // with oldManifold.
                Collision.GetPointStates(out state1, out state2, ref oldManifold, ref manifold);

                WorldManifold worldManifold;
                contact.GetWorldManifold(out worldManifold);

                // Both limits apply: with _pointCount at 2047 and two manifold points, only the
                // first point is stored.
                for (int i = 0; i < manifold._pointCount && _pointCount < MyContactListner.k_maxContactPoints; ++i)
                {               
                    
                    if (fixtureA == null)
                    {
                        _points[i] = new Box2D.XNA.BoxRush.Framework.ContactPoint();    
                    }
                   
                    Box2D.XNA.BoxRush.Framework.ContactPoint cp = _points[_pointCount];
                    cp.fixtureA = fixtureA;
                    cp.fixtureB = fixtureB;
                    cp.position = worldManifold._points[i];
                    cp.normal = worldManifold._normal;
                    // The state from state2 belongs to the new manifold, matching index i of
                    // worldManifold's points.
                    cp.state = state2[i];
                    _points[_pointCount] = cp;
                    ++_pointCount;
                }
                
            
        }

       

        
    }
}
