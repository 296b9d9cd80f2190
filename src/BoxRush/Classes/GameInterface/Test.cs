using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Box2D.XNA;
using BoxRush.Classes.MenuScreens;

namespace BoxRush.Classes.GameInterface
{
    /*
     * Description: This is the class in which the Bat collision and draw stuff occurs
     */
    class Test
    {
        private Texture2D BatImage;
        

        private World mWorld;

        private MouseJoint joint;

        private Body mBatbody;

        /// <summary>
        /// World position in metres. At 32 pixels per metre the bat starts at pixel (400, 100).
        /// </summary>
        private Vector2 _refPos = new Vector2(12.5f, 3.125f);

        private Texture2D BallImage;
        private Vector2 mCurrentpos = new Vector2();
        private Body mBallBody;

        Vector2 mBallRefpos = new Vector2(9.375f, 3.125f);
        Vector2 mBallCurrentpos = new Vector2();
        float BatAngle;

        private GamePlayScreen _refGameplayScreen;


        /// <summary>
        /// Loads the game world from the _refGamePlayScreen.
        /// Loads up the Bat Texture and defines the 3 fixtures essential for box2d.
        /// </summary>
        /// <param name="curGameplayScreen"></param>
        public Test(GamePlayScreen curGameplayScreen)
        {
            _refGameplayScreen = curGameplayScreen;
            BatImage = _refGameplayScreen.Load<Texture2D>("Content/Images/bat");
            mWorld = _refGameplayScreen.getWorld();
           
                   
            //defining a bodydef.
            BodyDef bodyDef = new BodyDef();
            bodyDef.type = BodyType.Dynamic;
            bodyDef.position = _refPos;

       
            //now defining a shape
            PolygonShape dynamicBox = new PolygonShape();
            // SetAsBox takes half-extents, so the bat is 0.4375 m by 4.0625 m, which is 14 by 130
            // pixels.
            dynamicBox.SetAsBox(0.21875f, 2.03125f);

            mBatbody = mWorld.CreateBody(bodyDef);

            //defining a fixture, inorder to add physics to the body.

            FixtureDef fixtureDef = new FixtureDef();
            fixtureDef.shape = dynamicBox;

            Fixture fixture = mBatbody.CreateFixture(fixtureDef);

            // A restitution of 0.3 means the bat rebounds with 30% of its normal speed.
            fixture.SetRestitution(0.30f);
            fixture.SetDensity(1.0f);
            mBatbody.ResetMassData();

        }

        public void OnUpdate(GameTime gametime)
        {



            // Box2D works in metres; 32 converts them to screen pixels.
            mCurrentpos = mBatbody.GetPosition();
            mCurrentpos.X *= 32.0f;
            mCurrentpos.Y *= 32.0f;
            
        }

        /// <summary>
        /// Draws the bat.
        /// </summary>
        /// <param name="gametime"></param>
        public void OnDraw(GameTime gametime)
        {
           

            mCurrentpos = mBatbody.GetPosition();
            mCurrentpos.X *= 32.0f;
            mCurrentpos.Y *= 32.0f;

            float opacity = _refGameplayScreen.TransitionAlpha;
            // The body position is the box centre, so the image is rotated and placed around its
            // own centre. TransitionAlpha goes into all four channels so the bat fades with the
            // screen.
            _refGameplayScreen.ScreenManager.SpriteBatch.Draw   ( BatImage,
                                                                mBatbody.Position*32.0f,
                                                                null,
                                                                new Color(opacity, opacity, opacity, opacity),
                                                                mBatbody.Rotation,
                                                                new Vector2(BatImage.Width/2f, BatImage.Height/2f),
                                                                1.0f,SpriteEffects.None,   
                                                                0.0f );

        }




        //Inputs for the Bat
        /// <summary>
        /// On touch begin we create a small body and define a mouse joint between this body and the Bat body.
        /// </summary>
        /// <param name="location"></param>
        public void OnTouchBegan(Vector2 location)
        {
            

            // A joint still held from an earlier touch is released, with its anchor body.
            OnTouchEnded(location);
            MouseJointDef mouseJointDef = new MouseJointDef();
            BodyDef groundBodyDef = new BodyDef();
            // The mouse joint needs a second body as its anchor. A new body with a default
            // definition is created for every touch, and destroyed when the touch ends.
            Body groundbody = mWorld.CreateBody(groundBodyDef);

            
            mouseJointDef.bodyA = groundbody;
            mouseJointDef.bodyB = mBatbody;

            // Converts pixels to metres and places the target one metre lower. Touch (320, 240)
            // gives target (10, 8.5).
            mouseJointDef.target = new Vector2((location.X)/32.0f,(location.Y)/32.0f +1);
            // Scaling by the bat's mass caps the pull at about 1000 m/s² of acceleration, whatever
            // the bat weighs.
            mouseJointDef.maxForce = 1000.0f * mBatbody.GetMass();
            joint = (MouseJoint)mWorld.CreateJoint(mouseJointDef);

        }

        /// <summary>
        /// Simply updates the joint target to the current touch input...
        /// creating a very simple physics effect, where the Bat can only move with the finger...
        /// </summary>
        /// <param name="location"></param>
        public void OnTouchHeld(Vector2 location)
        {
            // Held events with no joint, before a touch began or after it ended, are ignored.
            if (joint != null)
            {
                joint.SetTarget(new Vector2(location.X/32.0f , location.Y/32.0f));
            }
        }

        /// <summary>
        /// Destroys the joint when the touch is lifted...
        /// </summary>
        /// <param name="location"></param>
        public void OnTouchEnded(Vector2 location)
        {
            if (joint != null)
            {
                // The bat is left to the simulation. joint is cleared so later held and ended
                // calls do nothing.
                Body groundbody = joint.GetBodyA();
                mWorld.DestroyJoint(joint);
                mWorld.DestroyBody(groundbody);
                joint = null;
            }
        }


    }
}
