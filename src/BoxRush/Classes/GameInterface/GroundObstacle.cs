/*
 * Places one static physics obstacle and draws its sprite over it. The constructor stores the
 * screen's physics world and a pixel position, then CreateObstacle builds either a circle (shape
 * 1) or a box turned 45 degrees (shape 2), sizing the fixture from the loaded texture at 32 pixels
 * per metre. OnUpdate converts the body position back to pixels each frame, and OnDraw draws the
 * texture centred there with the screen's transition alpha. DestroyObstacle removes the body from
 * the shared world.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Box2D.XNA;
using BoxRush.Classes.MenuScreens;


namespace BoxRush.Classes.GameInterface
{
    class GroundObstacle
    {
        GamePlayScreen _refGamePlayScreen;
        World mWorld;
        /// <summary>
        /// Pixels divided by 32 give metres; metres times 32 give pixels.
        /// </summary>
        float PTM_RATIO = 32.0f;

        Texture2D SingleCircleImage;
        Body SingleCircleBody;
        Vector2 SingleCircleSpriteCurrPos = new Vector2();

        Texture2D TriangleImage;
        Body TriangleBody;
        Vector2 TriangleSpriteCurrPos = new Vector2();

        int m_iCurrLevel = 0;

        /// <summary>
        /// 1 builds a circle, 2 a rotated box; any other value creates no body, and OnUpdate and
        /// OnDraw then do nothing.
        /// </summary>
        int ObstacleShape;

        Vector2 ObstacleSpritePos;

        int shape;
        
        /// <summary>
        /// ObstaclePos is in pixels; the body is created immediately, so the screen's world must
        /// already exist.
        /// </summary>
        public GroundObstacle(GamePlayScreen curGamePlayScreen,int level,Vector2 ObstaclePos,int BodyShape)
        {
            _refGamePlayScreen = curGamePlayScreen;
            mWorld = _refGamePlayScreen.getWorld();
            m_iCurrLevel = level;

            ObstacleSpritePos = ObstaclePos;

            shape =  BodyShape;
            CreateObstacle();
        }

        public void CreateObstacle()
        {
            ObstacleShape = shape;
            switch (ObstacleShape)
            {
                case 1:
                    SingleCircleImage = _refGamePlayScreen.Load<Texture2D>("Content/GroundObstacleImages/CircleSingle");

                    BodyDef groundBodyDef = new BodyDef();
                    groundBodyDef.type = BodyType.Static;

                    // A pixel position of (320, 400) becomes (10, 12.5) metres.
                    groundBodyDef.position = new Vector2(ObstacleSpritePos.X / PTM_RATIO,
                        ObstacleSpritePos.Y / PTM_RATIO);
             
                    CircleShape circleShape = new CircleShape();
                    // Height / 2 is integer division before the float divide: a 64 px image gives
                    // 32 / 32 = 1 m, and a 65 px image also gives 1 m.
                    circleShape._radius = ((SingleCircleImage.Height / 2) / PTM_RATIO);
                    
                    SingleCircleBody = mWorld.CreateBody(groundBodyDef);
                    // Lets code that receives this body, for example in contacts, get back to this
                    // obstacle.
                    SingleCircleBody.SetUserData(this);

                    FixtureDef fixtureDef = new FixtureDef();
                    // Static bodies have no mass in Box2D, so the density does not affect motion;
                    // the fixture serves for collision.
                    fixtureDef.density = 1;
                    fixtureDef.shape = circleShape;
                    SingleCircleBody.CreateFixture(fixtureDef);
                    break;

                case 2:
                     TriangleImage = _refGamePlayScreen.Load<Texture2D>("Content/GroundObstacleImages/Triangle");

                    BodyDef trianglebodydef = new BodyDef();
                    trianglebodydef.type = BodyType.Static;

                    trianglebodydef.position = new Vector2(ObstacleSpritePos.X / PTM_RATIO,
                        ObstacleSpritePos.Y / PTM_RATIO);

                    PolygonShape polyshape = new PolygonShape();
                    // SetAsBox takes half-width then half-height; here the half-width comes from
                    // the image height and the half-height from its width, so a 48 px square gives
                    // a 1.5 m box.
                    polyshape.SetAsBox((TriangleImage.Height / 2) / PTM_RATIO, (TriangleImage.Width / 2) / PTM_RATIO);

                    TriangleBody = mWorld.CreateBody(trianglebodydef);
                    // Turning the box 45 degrees makes it a diamond; OnDraw passes GetAngle so the
                    // sprite turns with it.
                    TriangleBody.Rotation = MathHelper.ToRadians(45);
                    TriangleBody.SetUserData(this);

                    FixtureDef ft = new FixtureDef();
                    ft.density = 1;
                    ft.shape = polyshape;
                    TriangleBody.CreateFixture(ft);




                    break;
            }

        }

        /// <summary>
        /// A static body does not move during simulation, so this normally recomputes the same
        /// pixel position each frame.
        /// </summary>
        public void OnUpdate(GameTime gameTime)
        {
            switch (ObstacleShape)
            {
                case 1:
                    Vector2 circlePos = SingleCircleBody.GetPosition();
                    SingleCircleSpriteCurrPos = new Vector2(circlePos.X * PTM_RATIO, circlePos.Y * PTM_RATIO);
                    break;
                case 2:
                    Vector2 trianglePos = TriangleBody.GetPosition();
                    TriangleSpriteCurrPos = new Vector2(trianglePos.X * PTM_RATIO, trianglePos.Y * PTM_RATIO);
                    break;

            }
        }

        public void OnDraw(GameTime gameTime)
        {
            // Using alpha for every channel fades the whole sprite during screen transitions.
            float Alpha = _refGamePlayScreen.TransitionAlpha;
            switch (ObstacleShape)
            {
                case 1:
                    // The origin is the texture centre, so the sprite is centred on the body
                    // position; the circle is drawn without rotation.
                    _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(SingleCircleImage, SingleCircleSpriteCurrPos,
                        null, new Color(Alpha, Alpha, Alpha, Alpha), 0.0f,
                        new Vector2((float)SingleCircleImage.Width / 2, (float)SingleCircleImage.Height / 2),
                        1.0f, SpriteEffects.None, 0.0f);

                    break;
                case 2:

                     _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(TriangleImage,TriangleSpriteCurrPos,null,new Color(Alpha,Alpha,Alpha,Alpha),TriangleBody.GetAngle(),new Vector2((float)TriangleImage.Width/2,(float)TriangleImage.Height/2),1.0f,SpriteEffects.None,0.0f);
                    break;

            }
        }

        /// <summary>
        /// Returns the body position of either shape in pixels.
        /// </summary>
        public Vector2 getBodyPos()
        {
            switch (ObstacleShape)
            {
                
                case 1:
                     Vector2 CircleBodyPos = SingleCircleBody.GetPosition();
                        // Scales metres back to pixels, e.g. (10, 12.5) m becomes (320, 400).
                        CircleBodyPos.X = CircleBodyPos.X * PTM_RATIO;
                        CircleBodyPos.Y = CircleBodyPos.Y * PTM_RATIO;
                        return CircleBodyPos;
                    
                case 2:
                     Vector2 TriangleBodyPos = TriangleBody.GetPosition();
                     TriangleBodyPos.X = TriangleBodyPos.X * PTM_RATIO;
                     TriangleBodyPos.Y = TriangleBodyPos.Y * PTM_RATIO;
                     return TriangleBodyPos;
                    
            }

            return SingleCircleBody.GetPosition();
        }

        public void DestroyObstacle()
        {


            // The null checks skip the body kind that this obstacle's shape never created.
            if (SingleCircleBody != null)
            {
                mWorld.DestroyBody(SingleCircleBody);
            }
            if (TriangleBody != null)
            {
                mWorld.DestroyBody(TriangleBody);
            }


        }


        public Vector2 getObstaclePos()
        {
            // Returns the pixel position given to the constructor, not the body's current
            // position.
            return ObstacleSpritePos;
        }


        public override string ToString()
        {
            // The same fixed text for every obstacle, whatever its shape.
            return "GroundObstacle";
        }
    }
}
