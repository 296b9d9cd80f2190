using Box2D.XNA;
using Microsoft.Xna.Framework;
using BoxRush.Classes.MenuScreens;

namespace BoxRush.Classes.GameInterface
{
    class GroundBody
    {


        //Box2D world
        Body DownBody;
        World mWorld;

        GamePlayScreen _refGamePlayScreen;
        /// <summary>
        /// Pixels per metre; it must match the 32 used when drawing the bat.
        /// </summary>
        float PTM_RATIO = 32;

        /// <summary>
        /// Throughout the lifetime of the gamescreen there would be only one instance of the ground..hence it makes calles the once in constructor only...
        /// Ground is positioned using the edgeshape in box2d fixtures..
        /// </summary>
        /// <param name="curGamePlayScreen"></param>
        public GroundBody( GamePlayScreen curGamePlayScreen)
        {
            _refGamePlayScreen = curGamePlayScreen;
            mWorld = _refGamePlayScreen.getWorld();

            // A default body definition gives a static body, so the ground never moves.
            BodyDef groundDef = new BodyDef();

            //define a body.
            DownBody = mWorld.CreateBody(groundDef);


            //define a shapedef..put it to this body as fixtures..
            DownBody.SetUserData(this);
            PolygonShape groundBox = new PolygonShape();
            // An edge at pixel height 430 (13.4375 m), running ±5,000,000 pixels (±156,250 m), so
            // it has no reachable end horizontally.
            groundBox.SetAsEdge(new Vector2(-5000000f /PTM_RATIO, 430.0f/PTM_RATIO), new Vector2(5000000f/PTM_RATIO, 430.0f/PTM_RATIO));

            FixtureDef groundfixtureDef = new FixtureDef();
            groundfixtureDef.shape = groundBox;

            DownBody.CreateFixture(groundfixtureDef);

        }
        
        public void DestroyGroundBody()
        {
            if (DownBody != null)
            {
                mWorld.DestroyBody(DownBody);
            }
        }
        /// <summary>
        /// The contact listener matches this exact string, so it must not change.
        /// </summary>
        public override string ToString()
        {
            return "GroundBody";
        }

        public void CollisionWithGround()
        {
            _refGamePlayScreen.CollisionWithGround();
        }


    }
}
