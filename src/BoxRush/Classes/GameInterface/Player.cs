/*
 * Represents one player piece in one of five shapes, coded 1 circle, 2 triangle, 3 inverted
 * triangle, 4 rectangle and 5 square. It starts as an image that follows touch and later becomes a
 * Box2D body. The constructor loads the texture and places the image, and touch moves update the
 * image's position and drawn size. On touch end, SetBodyPos stores the release point and
 * CreateShapes builds a dynamic body there. From then on, OnUpdate converts the body position from
 * meters to pixels for OnDraw. A shape code outside 1 to 5 makes every switch do nothing.
 */
#region USING DIRECTIVES

using Box2D.XNA;
using BoxRush.Classes.MenuScreens;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
#endregion

namespace BoxRush.Classes.GameInterface
{
    class Player
    {
        #region Declarations

        /// <summary>
        /// Gameplay screen that supplies the physics world, content loading, the transition alpha,
        /// the sprite batch and ground-collision handling.
        /// </summary>
        GamePlayScreen _refGamePlayScreen;
        World mWorld;
        /// <summary>
        /// Pixels per meter: Box2D works in meters, so pixel values are divided by 32 going in and
        /// multiplied by 32 coming out; a sprite at (320, 160) gets a body at (10, 5).
        /// </summary>
        float PTM_RATIO = 32.0f;

        int iBodyShape;
        Texture2D bodyImage;

        /// <summary>
        /// Pixel position where the body will be created; it is read back by Position, and
        /// OnTouchMove and SetPosition do not change it.
        /// </summary>
        Vector2 SpritePos;

        /// <summary>
        /// Each shape has its own body and drawn position. Only the pair matching ImageShape is
        /// ever written, and the body stays null until CreateShapes runs.
        /// </summary>
        Body CircleBody;
        Vector2 CircleCurrSpritePos;

        Body TriangleBody;
        Vector2 TriangleCurrSpritePos;

        Body InvertTriangleBody;
        Vector2 InvertTriangleCurrSpritePos;

        Body RectangleBody;
        Vector2 RectangleCurrSpritePos;

        Body SquareBody;
        Vector2 SquareCurrSpritePos;

        /// <summary>
        /// Friction shared by every fixture. All fixtures also use restitution 0.2, with density 1
        /// for circle, triangle and square and 2 for inverted triangle and rectangle.
        /// </summary>
        float frictionBetweenPlayer = 0.4f;

        /// <summary>
        /// While no body exists, this switches OnDraw to the translucent color at full scale; it is
        /// set by the opacity methods and cleared by SetPosition.
        /// </summary>
        bool b_playerOpacity;
        Color transparentColor;
        /// <summary>
        /// Shape code fixed at construction; unlike iBodyShape it drives placement and drawing
        /// before any body exists.
        /// </summary>
        int ImageShape;

        /// <summary>
        /// The touch handlers move the image and create the body only while this is false.
        /// </summary>
        bool b_ImageTouch;

        /// <summary>
        /// True when the image's Y is over 150 pixels; OnDraw then draws the bodiless image at full
        /// scale instead of the reduced preview size.
        /// </summary>
        bool b_ResizeImage;

        #endregion

        #region Initialization

        /// <summary>
        /// imgLocation is a content asset name loaded through the screen. Only the image is placed
        /// here; no body is created until SetBodyPos.
        /// </summary>
        public Player(GamePlayScreen curGamePlayScreen, string imgLocation, Vector2 imgPos, int BodyShape)
        {
            _refGamePlayScreen = curGamePlayScreen;
            // The world is fetched once and kept, so bodies are created in and destroyed from this
            // same world.
            mWorld = _refGamePlayScreen.getWorld();
            bodyImage = _refGamePlayScreen.Load<Texture2D>(imgLocation);

            SpritePos = imgPos;
            ImageShape = BodyShape;
            CreateImageOnly();
        }
        #endregion  
        #region Create player Texture
        /// <summary>
        /// Copies SpritePos into the drawn position of the chosen shape only; an unknown code
        /// leaves every position at zero.
        /// </summary>
        public void CreateImageOnly()
        {
            switch (ImageShape)
            {
                 case 1:
                    CircleCurrSpritePos = SpritePos;
                    break;
                 case 2:
                    TriangleCurrSpritePos = SpritePos;
                    break;
                 case 3:
                    InvertTriangleCurrSpritePos = SpritePos;
                    break;
                 case 4:
                    RectangleCurrSpritePos = SpritePos;
                    break;
                 case 5:
                    SquareCurrSpritePos = SpritePos;
                    break;
             }
        }
        #endregion 
        #region Create Body
        /// <summary>
        /// Builds one dynamic body at SpritePos, converted to meters, with a single fixture sized
        /// from the texture. It is reached through SetBodyPos when the image is released.
        /// </summary>
        public void CreateShapes()
        {
            // OnUpdate switches on iBodyShape, so until this runs it stays 0 and OnUpdate
            // does nothing. That keeps it from reading a body that does not exist yet.
            iBodyShape = ImageShape;
            switch (iBodyShape)
            {
                 // The radius is half the texture height in meters. The halving is integer
                 // division done before dividing by 32, so a 64-pixel and a 65-pixel image both
                 // get a 1-meter radius.
                 case 1:
                    //CircleBody
                    BodyDef CircledynamicBodyDef = new BodyDef();
                    //Body can be dynamic or static, dynamic bodies can move others do not
                    CircledynamicBodyDef.type = BodyType.Dynamic;
                    //set the starting position of the body in meters 
                    CircledynamicBodyDef.position = new Vector2(SpritePos.X / PTM_RATIO, SpritePos.Y / PTM_RATIO);

                    //create a shape to attach to a fixture
                    CircleShape Circle = new CircleShape();
                    //set the radius of the shape
                    Circle._radius = (bodyImage.Height / 2) / PTM_RATIO;
                     
                    //Create the body and place it into the box2d world
                    CircleBody = mWorld.CreateBody(CircledynamicBodyDef);
                    // User data lets any code that holds only the body reach this Player, whose
                    // ToString returns "Player".
                    CircleBody.SetUserData(this);

                    FixtureDef fixtureDef = new FixtureDef();
                    fixtureDef.density = 1.0f;
                    fixtureDef.shape = Circle;
                    fixtureDef.friction = frictionBetweenPlayer;
                    fixtureDef.restitution = 0.2f;

                    // The fixture def only describes the fixture; nothing collides until
                    // CreateFixture attaches it to the body.
                    CircleBody.CreateFixture(fixtureDef); 

                     break;
                 case 2:

                     //Triangle
                     BodyDef TriangledynamicBody = new BodyDef();
                     TriangledynamicBody.type = BodyType.Dynamic;
                     TriangledynamicBody.position = new Vector2(SpritePos.X / PTM_RATIO, SpritePos.Y / PTM_RATIO);

                     TriangleBody = mWorld.CreateBody(TriangledynamicBody);
                     TriangleBody.SetUserData(this);

                     PolygonShape Triangle = new PolygonShape();
                     // Half width and half height in meters. For example, a 96 by 64 image gives
                     // 1.5 by 1, and SetDrawDynamicTriangle builds the polygon from them.
                     Triangle.SetDrawDynamicTriangle((bodyImage.Width / 2) / PTM_RATIO, (bodyImage.Height / 2) / PTM_RATIO);

                     FixtureDef TrianglefixtureDef = new FixtureDef();
                     TrianglefixtureDef.density = 1.0f;
                     TrianglefixtureDef.shape = Triangle;
                     TrianglefixtureDef.friction = frictionBetweenPlayer;
                     TrianglefixtureDef.restitution = 0.2f;

                     TriangleBody.CreateFixture(TrianglefixtureDef); 
                     break;
                 case 3:
                     BodyDef InvertTriangledynamicBody = new BodyDef();
                     InvertTriangledynamicBody.type = BodyType.Dynamic;
                     InvertTriangledynamicBody.position = new Vector2(SpritePos.X / PTM_RATIO, SpritePos.Y / PTM_RATIO);

                     InvertTriangleBody = mWorld.CreateBody(InvertTriangledynamicBody);
                     InvertTriangleBody.SetUserData(this);

                     PolygonShape InvertTriangle = new PolygonShape();
                     // Same half extents as the triangle, but built by SetDrawInvertTriangle, with
                     // density 2 instead of 1.
                     InvertTriangle.SetDrawInvertTriangle((bodyImage.Width / 2) / PTM_RATIO, (bodyImage.Height / 2) / PTM_RATIO);

                     FixtureDef InvertTrianglefixtureDef = new FixtureDef();
                     InvertTrianglefixtureDef.density = 2.0f;
                     InvertTrianglefixtureDef.shape = InvertTriangle;
                     InvertTrianglefixtureDef.friction = frictionBetweenPlayer;
                     InvertTrianglefixtureDef.restitution = 0.2f;

                     InvertTriangleBody.CreateFixture(InvertTrianglefixtureDef); 
                     break;
                 case 4:
                     //Rectangle
                     BodyDef RectangledynamicBody = new BodyDef();
                     RectangledynamicBody.type = BodyType.Dynamic;
                     RectangledynamicBody.position = new Vector2(SpritePos.X / PTM_RATIO, SpritePos.Y / PTM_RATIO);

                     RectangleBody = mWorld.CreateBody(RectangledynamicBody);
                     RectangleBody.SetUserData(this);

                     PolygonShape Rectangle = new PolygonShape();
                     // SetAsBox takes half extents, so the box covers the full texture size in
                     // meters, such as 128 by 64 pixels giving 4 by 2 meters.
                     Rectangle.SetAsBox((bodyImage.Width / 2) / PTM_RATIO, (bodyImage.Height / 2) / PTM_RATIO);

                     FixtureDef RecfixtureDef = new FixtureDef();
                     RecfixtureDef.density = 2.0f;
                     RecfixtureDef.shape = Rectangle;
                     RecfixtureDef.friction = frictionBetweenPlayer;
                     RecfixtureDef.restitution = 0.2f;

                     RectangleBody.CreateFixture(RecfixtureDef);
                     break;
                 case 5:
                     //Square
                     BodyDef dynamicBodyDef = new BodyDef();
                     dynamicBodyDef.type = BodyType.Dynamic;
                     dynamicBodyDef.position = new Vector2(SpritePos.X / PTM_RATIO, SpritePos.Y / PTM_RATIO);

                     SquareBody = mWorld.CreateBody(dynamicBodyDef);
                     SquareBody.SetUserData(this);

                     PolygonShape bodyPolygon = new PolygonShape();
                     // Built the same way as the rectangle box; only the density differs, 1 here
                     // against 2.
                     bodyPolygon.SetAsBox((bodyImage.Width / 2) / PTM_RATIO, (bodyImage.Height / 2) / PTM_RATIO);

                     FixtureDef fixtureSquareDef = new FixtureDef();
                     fixtureSquareDef.density = 1.0f;
                     fixtureSquareDef.shape = bodyPolygon;
                     fixtureSquareDef.friction = frictionBetweenPlayer;
                     fixtureSquareDef.restitution = 0.2f;

                     SquareBody.CreateFixture(fixtureSquareDef);
                     break;
             }
        }
        #endregion 
        #region calculation for update (Rotation) and Draw Sprites
        /// <summary>
        /// Runs every frame but acts only after CreateShapes has set iBodyShape. It copies the
        /// simulated position into the drawn position, so the sprite follows the physics.
        /// </summary>
        public void OnUpdate(GameTime gameTime)
        {
            switch (iBodyShape)
            {
                 case 1:
                    // The body position is in meters; a body at (10, 5.5) draws at (320, 176)
                    // pixels.
                    Vector2 CircleVector2 = CircleBody.GetPosition();
                    CircleCurrSpritePos = new Vector2(
                     CircleVector2.X * PTM_RATIO, CircleVector2.Y * PTM_RATIO);
                    CircleBody.Rotation = CircleBody.GetAngle();
                    break;
                 case 2:
                    Vector2 TriangleVector2 = TriangleBody.GetPosition();
                    TriangleCurrSpritePos = new Vector2(
                     TriangleVector2.X * PTM_RATIO, TriangleVector2.Y * PTM_RATIO);
                    TriangleBody.Rotation = TriangleBody.GetAngle();
                    break;
                 case 3:
                    Vector2 InvertTriangleVector2 = InvertTriangleBody.GetPosition();
                    InvertTriangleCurrSpritePos = new Vector2(
                     InvertTriangleVector2.X * PTM_RATIO, InvertTriangleVector2.Y * PTM_RATIO);
                    InvertTriangleBody.Rotation = InvertTriangleBody.GetAngle();
                    break;
                 case 4:
                    Vector2 RectangleVector2 = RectangleBody.GetPosition();
                    RectangleCurrSpritePos = new Vector2(
                     RectangleVector2.X * PTM_RATIO, RectangleVector2.Y * PTM_RATIO);
                    RectangleBody.Rotation = RectangleBody.GetAngle();
                    break;
                 case 5:
                    Vector2 SquareVector2 = SquareBody.GetPosition();
                    SquareCurrSpritePos = new Vector2(
                     SquareVector2.X * PTM_RATIO, SquareVector2.Y * PTM_RATIO);
                    SquareBody.Rotation = SquareBody.GetAngle();
                    break;
             }
        }
        /// <summary>
        /// Draws the texture centered on its middle at the current drawn position. With a body, it
        /// uses the body's angle at full scale. Without one, it draws unrotated: at reduced scale
        /// by default, at full scale once b_ResizeImage is set, and in translucent black while
        /// b_playerOpacity is set.
        /// </summary>
        public void OnDraw(GameTime gameTime)
        {
           
            // The transition alpha goes into all four color channels, so the sprite fades in and
            // out with the screen's transition.
            float alpha = _refGamePlayScreen.TransitionAlpha;
            // Black at 128 out of 255 alpha, used for the bodiless image while b_playerOpacity is
            // set.
            transparentColor = new Color(0, 0, 0, 128);
            switch (ImageShape)
            {
                 case 1:
                    // Once the body is null, the else-if branches cover every combination of the
                    // two flags, so one of them always draws.
                    if (CircleBody != null)
                    {
                        _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, CircleCurrSpritePos,
                        null, new Color(alpha, alpha, alpha, alpha), CircleBody.GetAngle(), new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), 
                        1.0f, SpriteEffects.None, 0.0f);
                    }
                    else if (CircleBody == null && !b_ResizeImage && !b_playerOpacity)
                    {
                        // The half-scale preview: a 64 by 64 texture draws as 32 by 32 pixels.
                        _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, CircleCurrSpritePos,
                        null, new Color(alpha, alpha, alpha, alpha), 0f, new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), new Vector2(0.5f, 0.5f), 
                        SpriteEffects.None, 0.0f);
                    }
                    else if (CircleBody == null && !b_playerOpacity && b_ResizeImage)
                    {
                        _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, CircleCurrSpritePos,
                        null, new Color(alpha, alpha, alpha, alpha), 0f, new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), 1.0f, 
                        SpriteEffects.None, 0.0f);
                    }
                    else if (CircleBody == null && b_playerOpacity)
                    {
                        // The opacity branch is checked last but wins over b_ResizeImage, because
                        // the branches above it require b_playerOpacity to be false.
                        _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, CircleCurrSpritePos,
                        null, transparentColor, 0f, new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                    }
                     break;
                 case 2:
                     if (TriangleBody != null)
                     {
                         _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, TriangleCurrSpritePos,
                         null, new Color(alpha, alpha, alpha, alpha), TriangleBody.GetAngle(), new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), 
                         1.0f, SpriteEffects.None, 0.0f);
                     }
                     else if (TriangleBody == null && !b_ResizeImage && !b_playerOpacity)
                     {
                         _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, TriangleCurrSpritePos,
                         null, new Color(alpha, alpha, alpha, alpha), 0f, new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), new Vector2(0.5f, 0.5f), 
                         SpriteEffects.None, 0.0f);
                     }
                     else if (TriangleBody == null && !b_playerOpacity && b_ResizeImage)
                     {
                         _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, TriangleCurrSpritePos,
                         null, new Color(alpha, alpha, alpha, alpha), 0f, new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), 1.0f, 
                         SpriteEffects.None, 0.0f);
                     }
                     else if (TriangleBody == null && b_playerOpacity)
                     {
                         _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, TriangleCurrSpritePos,
                         null, transparentColor, 0f, new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                     }
                     break;
                 case 3:
                    if (InvertTriangleBody != null)
                    {
                        _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, InvertTriangleCurrSpritePos,
                        null, new Color(alpha, alpha, alpha, alpha), InvertTriangleBody.GetAngle(), new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), 
                        1.0f, SpriteEffects.None, 0.0f);
                    }
                    else if (InvertTriangleBody == null && !b_ResizeImage && !b_playerOpacity)
                    {
                        _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, InvertTriangleCurrSpritePos,
                        null, new Color(alpha, alpha, alpha, alpha), 0f, new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), new Vector2(0.5f, 0.5f), 
                        SpriteEffects.None, 0.0f);
                    }
                    else if (InvertTriangleBody == null && !b_playerOpacity && b_ResizeImage)
                    {
                        _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, InvertTriangleCurrSpritePos,
                        null, new Color(alpha, alpha, alpha, alpha), 0f, new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), 1.0f, 
                        SpriteEffects.None, 0.0f);
                    }
                    else if (InvertTriangleBody == null && b_playerOpacity)
                    {
                        _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, InvertTriangleCurrSpritePos,
                        null, transparentColor, 0f, new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                    }
                     break;
                 case 4:
                    if (RectangleBody != null)
                    {
                        _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, RectangleCurrSpritePos,
                        null, new Color(alpha, alpha, alpha, alpha), RectangleBody.GetAngle(), new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), 
                        1.0f, SpriteEffects.None, 0.0f);
                    }
                    else if (RectangleBody == null && !b_ResizeImage && !b_playerOpacity)
                    {
                        // The rectangle preview is squeezed more horizontally than vertically: a
                        // 128 by 64 texture draws about 38 by 32 pixels.
                        _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, RectangleCurrSpritePos,
                        null, new Color(alpha, alpha, alpha, alpha), 0f, new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), new Vector2(0.3f, 0.5f), 
                        SpriteEffects.None, 0.0f);
                    }
                    else if (RectangleBody == null && b_ResizeImage && !b_playerOpacity)
                    {
                        _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, RectangleCurrSpritePos,
                        null, new Color(alpha, alpha, alpha, alpha), 0f, new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), 1.0f, 
                        SpriteEffects.None, 0.0f);
                    }
                    else if (RectangleBody == null && b_playerOpacity)
                    {
                        _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, RectangleCurrSpritePos,
                        null, transparentColor, 0f, new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                    }
                     break;
                 case 5:
                     if (SquareBody != null)
                     {
                         _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, SquareCurrSpritePos,
                         null, new Color(alpha, alpha, alpha, alpha), SquareBody.GetAngle(), new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), 
                         1.0f, SpriteEffects.None, 0.0f);
                     }
                     else if (SquareBody == null && !b_ResizeImage && !b_playerOpacity)
                     {
                         _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, SquareCurrSpritePos,
                         null, new Color(alpha, alpha, alpha, alpha), 0f, new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), new Vector2(0.5f, 0.5f), 
                         SpriteEffects.None, 0.0f);
                     }
                     else if (SquareBody == null && !b_playerOpacity && b_ResizeImage)
                     {
                         _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, SquareCurrSpritePos,
                         null, new Color(alpha, alpha, alpha, alpha), 0f, new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), 1.0f, 
                         SpriteEffects.None, 0.0f);
                     }
                     else if (SquareBody == null && b_playerOpacity)
                     {
                         _refGamePlayScreen.ScreenManager.SpriteBatch.Draw(bodyImage, SquareCurrSpritePos,
                         null, transparentColor, 0f, new Vector2(bodyImage.Width / 2, bodyImage.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                     }
                     break;
             }
        }
        #endregion 

        #region opacity methods

        /// <summary>
        /// Switches the bodiless image to the translucent color until playerOpacityDark,
        /// setb_playerOpacity(false) or SetPosition clears it.
        /// </summary>
        public void playerOpacityLight()
        {
            b_playerOpacity = true;
        }

        public void playerOpacityDark()
        {
            b_playerOpacity = false;
        }

        /// <summary>
        /// Sets the same flag as the two methods above, from a value.
        /// </summary>
        public void setb_playerOpacity(bool playerOpacity)
        {
            b_playerOpacity = playerOpacity;
        }

        #endregion

        //Get and Set position , used to keep player within boundries
        public Vector2 Position()
        {
            return SpritePos;
        }

        /// <summary>
        /// Changes only the spawn position; the drawn position and any existing body are
        /// unaffected.
        /// </summary>
        public void setSpritePos(Vector2 pos)
        {
            SpritePos = pos;
        }
        /// <summary>
        /// Player position set method.
        /// Resets the image size and opacity flags to their defaults before placing the image.
        /// </summary>
        /// <param name="position"></param>
        public void SetPosition(Vector2 position)
        {
            //Resetin the default values
            b_ResizeImage = false;
            b_playerOpacity = false;

            // The image grows past a fixed line: Y of 200 gives full scale, Y of 100 keeps the
            // reduced preview, and Y of exactly 150 stays reduced.
            switch (ImageShape)
            {
                 case 1:
                    CircleCurrSpritePos = position;

                    if (CircleCurrSpritePos.Y > 150)
                    {
                        b_ResizeImage = true;
                    }
                    else 
                    {
                        b_ResizeImage = false;
                    }

                    break;
                 case 2:
                    TriangleCurrSpritePos = position;

                    if (TriangleCurrSpritePos.Y > 150)
                    {
                        b_ResizeImage = true;
                    }
                    else 
                    {
                        b_ResizeImage = false;
                    }
                    break;
                 case 3:
                    InvertTriangleCurrSpritePos = position;

                    if (InvertTriangleCurrSpritePos.Y > 150)
                    {
                        b_ResizeImage = true;
                    }
                    else 
                    {
                        b_ResizeImage = false;
                    }

                    break;
                 case 4:
                    RectangleCurrSpritePos = position;

                    if (RectangleCurrSpritePos.Y > 150)
                    {
                        b_ResizeImage = true;
                    }
                    else 
                    {
                        b_ResizeImage = false;
                    }

                    break;
                 case 5:
                    SquareCurrSpritePos = position;

                    if (SquareCurrSpritePos.Y > 150)
                    {
                        b_ResizeImage = true;
                    }
                    else 
                    {
                        b_ResizeImage = false;
                    }

                    break;
             }
        }
        #region Touch Control for player
        public void OnTouchBegan(Vector2 location)
        {

        }
        /// <summary>
        /// Moves only the drawn image, using the same Y over 150 rule as SetPosition. SpritePos and
        /// any body are left alone, so the body is placed from the point passed to OnTouchEnded
        /// instead.
        /// </summary>
        public void OnTouchMove(Vector2 location)
        {
            if (!b_ImageTouch)
            {
                switch (ImageShape)
                {
                     case 1:
                        CircleCurrSpritePos = location;
                        if (CircleCurrSpritePos.Y > 150)
                        {
                            b_ResizeImage = true;
                        }
                        else
                        {
                            b_ResizeImage = false;
                        }


                         break;
                     case 2:
                        TriangleCurrSpritePos = location;
                        if (TriangleCurrSpritePos.Y > 150)
                        {
                            b_ResizeImage = true;
                        }
                        else 
                        {
                            b_ResizeImage = false;
                        }
                         break;
                     case 3:
                        InvertTriangleCurrSpritePos = location;
                        if (InvertTriangleCurrSpritePos.Y > 150)
                        {
                            b_ResizeImage = true;
                        }
                        else 
                        {
                            b_ResizeImage = false;
                        }
                         break;
                     case 4:
                        RectangleCurrSpritePos = location;
                        if (RectangleCurrSpritePos.Y > 150)
                        {
                            b_ResizeImage = true;
                        }
                        else 
                        {
                            b_ResizeImage = false;
                        }
                         break;
                     case 5:
                        SquareCurrSpritePos = location;
                        if (SquareCurrSpritePos.Y > 150)
                        {
                            b_ResizeImage = true;
                        }
                        else 
                        {
                            b_ResizeImage = false;
                        }
                         break;
                 }
            }

        }

        /// <summary>
        /// On release, the body is built at the release location. The flag steps after it leave
        /// b_ImageTouch false when the method returns.
        /// </summary>
        public void OnTouchEnded(Vector2 location)
        {
            if (!b_ImageTouch)
            {
                SetBodyPos(location);
            }
            if (!b_ImageTouch)
            {
                b_ImageTouch = true;
            }
            if (b_ImageTouch == true)
            {
                b_ImageTouch = false;
            }
        }
        #endregion

        #region Destroy Player
        /// <summary>
        /// Removes every created body from the world and drops the texture reference. ImageShape
        /// and the drawn positions are kept.
        /// </summary>
        public void DestroyPlayer()
        {
            if (CircleBody!=null)
                mWorld.DestroyBody(CircleBody);
            if (TriangleBody!=null)
                mWorld.DestroyBody(TriangleBody);
            if (InvertTriangleBody!=null)
            mWorld.DestroyBody(InvertTriangleBody);
            if (RectangleBody!=null)
            mWorld.DestroyBody(RectangleBody);
            if (SquareBody!=null)
            mWorld.DestroyBody(SquareBody);

            if (bodyImage != null)
            {
                bodyImage = null;
            }
        }
        #endregion

        /// <summary>
        /// Stores the release point as the spawn position and builds the body there, with
        /// ImageShape choosing the shape.
        /// </summary>
        public void SetBodyPos(Vector2 location)
        {
            SpritePos = location;
            CreateShapes();
        }

        public override string ToString()
        {
            return "Player";
        }

        //called whenver contact is made with ground
        public void Collision()
        {
            // Forwards ground contact to the gameplay screen; the player keeps no collision state
            // of its own.
            _refGamePlayScreen.CollisionWithGround();
        }
    }
}
