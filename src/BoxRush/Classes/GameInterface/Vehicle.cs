/*
 * Builds a Box2D cart of two circular wheels and a box base, sets its speed from touch input and
 * draws its sprites where the physics puts them. The constructor creates both wheels, links them
 * with a distance joint, then creates the base and pins each wheel to it with a revolute joint.
 * Each frame OnUpdate converts body positions back to pixels, drives the base at _Speed, aims the
 * camera and then lowers _Speed by coasting, braking or stop mode. OnDraw uses the positions
 * OnUpdate stored.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2D.XNA;
using BoxRush.Classes.MenuScreens;

namespace BoxRush.Classes.GameInterface
{
    class Vehicle
    {
        GamePlayScreen _refGamePlayScreen;
        /// <summary>
        /// Pixels per world unit: positions and sizes are divided by it going into Box2D and
        /// multiplied by it coming back, so 320 px becomes 10 units.
        /// </summary>
        private float PTM_RATIO = 32.0f;
        //LeftWheel
        private Vector2 LeftWheelSpritePos;
        private BodyDef LeftWheelBodyDef;
        private World mWorld;
        private Body LeftWheelBody;
        private Vector2 LeftWheelCurrPos = new Vector2();
        private Vector2 LeftWheelBodyPos = new Vector2();
        private Texture2D LeftWheelImage;
        //RightWheel
        private Vector2 RightWheelSpritePos;
        private BodyDef RightWheelBodyDef;
        private Body RightWheelBody;
        private Vector2 RightWheelCurrPos = new Vector2();
        private Vector2 RightWheelBodyPos = new Vector2();
        private Texture2D RightWheelImage;
        //Base
        private Vector2 WoodenSpritePos;
        private BodyDef WoodenBodyDef;
        private Body WoodenBody;
        private Vector2 WoodenSpriteCurrPos = new Vector2();
        private Vector2 WoodenBodyPos = new Vector2();
        private Texture2D WoodenImage;
        private int WheelSpritePosInXDir;
        /// <summary>
        /// Pixel y of both wheel centres at start; the base is placed half a wheel height above it.
        /// </summary>
        private int WheelSpritePosInYDir = 410;
        /// <summary>
        /// Forward speed in world units per second given to the base; touch input raises it to at
        /// most 50 and the update logic lowers it to no less than 0.
        /// </summary>
        private int _Speed;
        /// <summary>
        /// b_Speed is set while the right half of the screen is held to accelerate; b_Brake is set
        /// while the left half is held to brake.
        /// </summary>
        private bool b_Speed, b_Brake;
        private int calculatingSpeed;
        private bool FirstTimeStartTrolley;
        private int AccelerationSlow;
        /// <summary>
        /// Stop mode: touch input is ignored and _Speed falls by 1 per update to 0 until
        /// vehicleAgainStart clears it.
        /// </summary>
        private bool b_SetVelocityForStop;
        
        /// <summary>
        /// LeftWheelPos is the left wheel's starting x in pixels. The right wheel starts 100 px
        /// further right.
        /// </summary>
        public Vehicle(GamePlayScreen curGamePlayScreen,int LeftWheelPos)
        {
            _refGamePlayScreen = curGamePlayScreen;
            mWorld =_refGamePlayScreen.getWorld();
            
            WheelSpritePosInXDir = LeftWheelPos;
            LeftWheelImage = _refGamePlayScreen.Load<Texture2D>("Content/Images/rearwheel");
            RightWheelImage = _refGamePlayScreen.Load<Texture2D>("Content/Images/rearwheel");
            WoodenImage = _refGamePlayScreen.Load<Texture2D>("Content/Images/woodenBase");
            LeftWheelSpritePos = new Vector2(WheelSpritePosInXDir , WheelSpritePosInYDir);
            RightWheelSpritePos = new Vector2(WheelSpritePosInXDir + 100, WheelSpritePosInYDir);
            // The base starts centred between the wheels, 50 px right of the left wheel, and half
            // a wheel height above their centres.
            WoodenSpritePos = new Vector2(WheelSpritePosInXDir+50, WheelSpritePosInYDir - LeftWheelImage.Height / 2);
           // Both wheels must exist before the distance joint, and the base must exist before the
           // two revolute joints that reference it.
           LeftWheel();
            RightWheel();
            DistanceJointsBetweenLeftAndRightWheel();
            WoodenBase();
            RevoluteJointBetweenLeftWheelAndWoodenBase();
            RevoluteJointBetweenRightWheelAndWoodenBase();
        }
         public void LeftWheel()
        {
            LeftWheelBodyDef = new BodyDef();
            LeftWheelBodyDef.type = BodyType.Dynamic;
            LeftWheelBodyDef.position = new Vector2(LeftWheelSpritePos.X / PTM_RATIO, LeftWheelSpritePos.Y / PTM_RATIO);
            CircleShape shape = new CircleShape();
            // The radius is half the texture height in world units. Height / 2 is integer
            // division, so a 41 px image gives 20 / 32 = 0.625.
            shape._radius = LeftWheelImage.Height / 2 / PTM_RATIO;
            LeftWheelBody = mWorld.CreateBody(LeftWheelBodyDef);
            FixtureDef fixtureDef = new FixtureDef();
            fixtureDef.density = 10;
            fixtureDef.shape = shape;
            Fixture fixture = LeftWheelBody.CreateFixture(fixtureDef);
            fixture.SetRestitution(0);

        }
        public void RightWheel()
        {
            RightWheelBodyDef = new BodyDef();
            RightWheelBodyDef.type = BodyType.Dynamic;
            RightWheelBodyDef.position = new Vector2(RightWheelSpritePos.X / PTM_RATIO, RightWheelSpritePos.Y / PTM_RATIO);
            CircleShape shape = new CircleShape();
            shape._radius = RightWheelImage.Height / 2 / PTM_RATIO;
            RightWheelBody = mWorld.CreateBody(RightWheelBodyDef);
            FixtureDef fixtureDef = new FixtureDef();
            fixtureDef.density = 10;
            fixtureDef.shape = shape;
            Fixture fixture = RightWheelBody.CreateFixture(fixtureDef);
            fixture.SetRestitution(0);

        }
        public void WoodenBase()
        {
            WoodenBodyDef = new BodyDef();
            WoodenBodyDef.type = BodyType.Dynamic;
            WoodenBodyDef.position = new Vector2(WoodenSpritePos.X / PTM_RATIO, WoodenSpritePos.Y / PTM_RATIO);
            PolygonShape shape = new PolygonShape();
            shape.SetAsBox(WoodenImage.Width / 2 / PTM_RATIO, WoodenImage.Height / 2 / PTM_RATIO);
            WoodenBody = mWorld.CreateBody(WoodenBodyDef);
            FixtureDef fixtureDef = new FixtureDef();
            fixtureDef.shape = shape;
            fixtureDef.density = 10;
            fixtureDef.friction = 1;
            Fixture fixture = WoodenBody.CreateFixture(fixtureDef);
            fixture.SetRestitution(0);

        }

        public void OnUpdate(GameTime gameTime)
        {
            LeftWheelBodyPos = LeftWheelBody.GetPosition();
            LeftWheelCurrPos = new Vector2(LeftWheelBodyPos.X * PTM_RATIO, LeftWheelBodyPos.Y * PTM_RATIO);

            RightWheelBodyPos = RightWheelBody.GetPosition();
            RightWheelCurrPos = new Vector2(RightWheelBodyPos.X * PTM_RATIO, RightWheelBodyPos.Y * PTM_RATIO);

            WoodenBodyPos = WoodenBody.GetPosition();
            WoodenSpriteCurrPos = new Vector2(WoodenBodyPos.X * PTM_RATIO, WoodenBodyPos.Y * PTM_RATIO);

            // Velocity comes from the _Speed left by the previous update, before this update
            // changes it, and the vertical component is set to 0 each time.
            WoodenBody.SetLinearVelocity(new Vector2(_Speed, 0));
            SetCamPos();
            // Coasting: with neither acceleration nor stop mode on, _Speed drops by 1 every sixth
            // update, so 50 takes 300 updates to reach 0. Returning at 0 also skips the brake
            // step.
            if (b_Speed == false && b_SetVelocityForStop == false)
            {
                if (_Speed == 0)
                    return;
                AccelerationSlow++;
                if (AccelerationSlow > 5)
                {
                    _Speed -= 1;
                    AccelerationSlow = 0;
                }
            }

            // Braking takes 1 per update on top of any coasting step. At 0 the base is halted at
            // once rather than on the next update.
            if (b_Brake == true && b_SetVelocityForStop==false)
            {
                if (_Speed == 0)
                {
                    WoodenBody.SetLinearVelocity(new Vector2(0, 0));
                    return;
                }
                    _Speed -= 1;
            }
            // Stop mode takes 1 per update and clamps at 0, halting the base when it gets there;
            // it runs whatever the touch flags are.
            if (b_SetVelocityForStop == true)
            {
                _Speed -= 1;
                if (_Speed <= 0)
                {
                    _Speed = 0;
                    WoodenBody.SetLinearVelocity(new Vector2(0, 0));
                }
            }
        }

        /// <summary>
        /// Positions are body centres, so each sprite uses its texture centre as origin and the
        /// body angle as rotation. Every colour channel is TransitionAlpha, so the cart fades with
        /// the screen.
        /// </summary>
        public void OnDraw(GameTime gameTime)
        {
            float tranAlpha = _refGamePlayScreen.TransitionAlpha;
            if (LeftWheelImage != null)
            {
                _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(LeftWheelImage,
                    LeftWheelCurrPos, null,
                    new Color(tranAlpha, tranAlpha, tranAlpha, tranAlpha),
                    LeftWheelBody.GetAngle(), new Vector2(LeftWheelImage.Width / 2, LeftWheelImage.Height / 2), 1,
                    SpriteEffects.None, -3f);
            }

            if (RightWheelImage != null)
            {
                _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(RightWheelImage,
                    RightWheelCurrPos, null,
                    new Color(tranAlpha, tranAlpha, tranAlpha, tranAlpha),
                    RightWheelBody.GetAngle(), new Vector2(RightWheelImage.Width / 2, RightWheelImage.Height / 2), 1,
                    SpriteEffects.None, -3f);
            }
            if (WoodenImage != null)
            {
                _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(WoodenImage,
                    WoodenSpriteCurrPos, null,
                    new Color(tranAlpha, tranAlpha, tranAlpha, tranAlpha),
                    WoodenBody.GetAngle(),
                    new Vector2(WoodenImage.Width / 2, WoodenImage.Height / 2), 1,
                    SpriteEffects.None, -3f);
            }
        }
        /// <summary>
        /// Box2D's Initialize takes the length from the two anchors, so the wheels keep their
        /// starting gap of 100 px, which is 3.125 world units.
        /// </summary>
        public void DistanceJointsBetweenLeftAndRightWheel()
        {
            DistanceJointDef jointDef = new DistanceJointDef();
            jointDef.length = 100;
            jointDef.Initialize(LeftWheelBody, RightWheelBody, LeftWheelBodyDef.position, RightWheelBodyDef.position);
            mWorld.CreateJoint(jointDef);
        }
        /// <summary>
        /// Anchoring at the wheel centre holds the wheel to the base while letting it turn freely.
        /// </summary>
        public void RevoluteJointBetweenLeftWheelAndWoodenBase()
        {
            RevoluteJointDef jointDef = new RevoluteJointDef();
            jointDef.Initialize(LeftWheelBody, WoodenBody, LeftWheelBodyDef.position);
            mWorld.CreateJoint(jointDef);
        }
        public void RevoluteJointBetweenRightWheelAndWoodenBase()
        {
            RevoluteJointDef jointDef = new RevoluteJointDef();
            jointDef.Initialize(RightWheelBody, WoodenBody, RightWheelBodyDef.position);
            mWorld.CreateJoint(jointDef);
        }
        public Body getBody()
        {
            return WoodenBody;
        }
        /// <summary>
        /// The camera target is 200 px ahead of the right wheel at a fixed y of 240; for example, a
        /// wheel at x 300 gives (500, 240).
        /// </summary>
        public void SetCamPos()
        {
           _refGamePlayScreen.SetCameraPos(new Vector2(RightWheelCurrPos.X+200,240));
        }
        public Vector2 getRightWheelPos()
        {
            return RightWheelCurrPos;
        }
        /// <summary>
        /// OnUpdate overwrites this from the physics body, so the value lasts only until the next
        /// update.
        /// </summary>
        public void setRightWheelPos(Vector2 pos)
        {
            RightWheelCurrPos = pos;
                }
        /// <summary>
        /// x 400 splits the screen: a touch on the right half starts acceleration, but only once
        /// vehicleStart has run. The counter is reset and the touch is then handled as a move.
        /// </summary>
        public void OnTouchBegan(Vector2 location)
        {
            if (b_SetVelocityForStop == true)
                return;
            if (location.X > 400 && FirstTimeStartTrolley == true)
            {
                b_Speed = true;
            }
            calculatingSpeed = 0;
            OnTouchMove(location);
        }
        /// <summary>
        /// Each call counts one event. While accelerating on the right half, every fifth event adds
        /// 1 to _Speed, capped at 50. A left-half touch first ends acceleration, and a later
        /// left-half touch sets the brake. A touch at exactly x 400 changes nothing.
        /// </summary>
        public void OnTouchMove(Vector2 location)
        {
            if (b_SetVelocityForStop == true)
                return;

            calculatingSpeed++;
            if (location.X > 400 && b_Speed == true)
            {
                b_Brake = false;
                if (_Speed >= 50)
                {
                    _Speed = 50;
                    return;
                }
                    
                if (calculatingSpeed >= 5)
                {
                    _Speed += 1;
                    calculatingSpeed = 0;
                }
            }
            else if (location.X < 400 && b_Speed == true)
            {
                b_Speed = false;
            }
            else if (location.X < 400 && b_Speed == false)
            {
                b_Brake = true;
            }
        }
        /// <summary>
        /// Lifting a finger on the right half ends acceleration and on the left half ends braking;
        /// the event counter restarts either way.
        /// </summary>
        public void OnTouchEnded(Vector2 location)
        {
            if (b_Speed == true && location.X > 400)
                b_Speed = false;
            if (location.X < 400 && b_Brake == true)
                b_Brake = false;
            calculatingSpeed = 0;
        }
        public void vehicleStart()
        {
            FirstTimeStartTrolley = true;
        }
        public void vehicleAgainStart()
        {
            if (FirstTimeStartTrolley == true)
            {
                b_Brake = false;
                b_SetVelocityForStop = false;
            }
        }
        /// <summary>
        /// Puts the cart into stop mode, in which every touch handler except OnTouchEnded returns
        /// at once.
        /// </summary>
        public void SetVelocityForStop()
        {
            b_SetVelocityForStop = true;
        }

        /// <summary>
        /// Removes all three bodies from the world; in Box2D, destroying a body also destroys its
        /// joints. The texture fields are only set to null here.
        /// </summary>
        public void DestroyVehicle()
        {
            if (null!=LeftWheelBody)
                mWorld.DestroyBody(LeftWheelBody);
            if (null != RightWheelBody)
                mWorld.DestroyBody(RightWheelBody);
            if (null != WoodenBody)
                mWorld.DestroyBody(WoodenBody);
            if (null != LeftWheelImage)
                LeftWheelImage=null;
            if (null != RightWheelImage)
                RightWheelImage = null;
            if (null != WoodenImage)
                WoodenImage = null;
        }
    }
}
