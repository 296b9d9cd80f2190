/*
 * Boots the game: the MainGame constructor asks for an 800×480 full-screen landscape back buffer
 * at 30 frames per second, enables tap and flick gestures, and adds an FPS counter and a screen
 * manager as components, opening with a loading screen. XNA then calls Initialize, which runs
 * LoadContent through base.Initialize before creating the event trace. LoadContent rewrites the
 * stored profile, loads the font and sound effects, gives the graphics device, sprite batch and
 * font to DebugDraw, and sets the colour effect's projection through Resize. Update and Draw
 * mostly hand control to the registered components, so the screens do the per-frame work.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Box2D.XNA.BoxRush.Framework;
using BoxRush.Classes.GameInterface;
using BoxRush.Classes.MenuScreens;
#endregion
namespace Box2D.XNA.BoxRush
{
    /// <summary>
    /// The main class.
    /// </summary>
    public class MainGame : Microsoft.Xna.Framework.Game
    {
        #region Standard XNA

    
        /// <summary>
        /// Back-buffer size in pixels; also the starting values of the width and height fields used
        /// by Resize and Restart.
        /// </summary>
        private const int m_BackBufferWidth = 800;
        private const int m_BackBufferHeight = 480;
        /// <summary>
        /// Frames per second; the constructor's TargetElapsedTime of 333333 ticks matches this
        /// value of 30.
        /// </summary>
        private static int m_TargetFrameRate = 30;

        private GraphicsDeviceManager graphics;
        private Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch;
        private Microsoft.Xna.Framework.Graphics.SpriteFont spriteFont;

        /// <summary>
        /// Holds the stack of screens; once added to Components, base.Update and base.Draw drive it
        /// each frame.
        /// </summary>
        GameStateManagement.ScreenManager mScreenManager;


        public static float BackBufferWidth { get { return m_BackBufferWidth; } }
        public static float BackBufferHeight { get { return m_BackBufferHeight; } }
        /// <summary>
        /// The getter returns seconds per frame, not frames: with 30 stored it gives 1/30 ≈ 0.0333.
        /// The setter stores the value truncated to an int, so setting 29.9 stores 29 and the
        /// getter then returns 1/29.
        /// </summary>
        public static float TargetFrameRate {
            get { return 1.0f/m_TargetFrameRate;}
            set { m_TargetFrameRate = (int)value; }
        }


        //Profile Data;

        UserProfileData data;


        #endregion

        #region Test


        IEventTrace et;

        #endregion Test
        #region Visual
        /// <summary>
        /// Vertex-coloured effect whose projection is set in Resize and whose first pass is applied
        /// at the start of every Draw.
        /// </summary>
        private Microsoft.Xna.Framework.Graphics.BasicEffect simpleColorEffect;
        #endregion Visual
        #region Input
        Microsoft.Xna.Framework.Input.KeyboardState oldState;
        Microsoft.Xna.Framework.Input.GamePadState oldGamePad;
        #endregion Input
        #region Settings
        /// <summary>
        /// Physics settings whose pause and singleStep flags are changed by Pause and SingleStep.
        /// </summary>
        PhySettings settings = new PhySettings();
        #endregion Settings
        #region Camera
        int width = m_BackBufferWidth;
        int height = m_BackBufferHeight;
        private float settingsHz = 60.0f;
        /// <summary>
        /// Scales the visible extents in Resize; with viewCenter (12.5, 7.5), an 800×480 viewport
        /// shows world x from 0 to 25 and y from 0 to 15.
        /// </summary>
        private float viewZoom = 0.3f;
        Vector2 viewCenter = new Vector2(12.5f, 7.5f);
        #endregion Camera

        public MainGame()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            graphics.IsFullScreen = true;

            graphics.PreferredBackBufferHeight = m_BackBufferHeight;
            graphics.PreferredBackBufferWidth = m_BackBufferWidth;

            FpsCounter fpsCounter = new FpsCounter(this);
            base.Components.Add(fpsCounter);
            fpsCounter.Enabled = true;

            // One tick is 100 ns, so 333333 ticks is about 33.3 ms per fixed-step frame, i.e. 30
            // frames per second.
            TargetElapsedTime = TimeSpan.FromTicks(333333);
            graphics.SupportedOrientations = DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight;
            // Commits the back-buffer size, full-screen flag and orientations set above.
            graphics.ApplyChanges();
            
            //Needs to be done to deal with available gestures and our gestures;
            Microsoft.Xna.Framework.Input.Touch.TouchPanel.EnabledGestures =
            (Microsoft.Xna.Framework.Input.Touch.GestureType.Tap |
            Microsoft.Xna.Framework.Input.Touch.GestureType.Flick);


            //Create Screens Object
            mScreenManager = new GameStateManagement.ScreenManager(this);
            // Components get Update and Draw through the base calls in this class, so the screen
            // manager runs without being called directly.
            this.Components.Add(mScreenManager);
            //Add Loading Screen
            mScreenManager.AddScreen(new LoadingScreen(), null);
           
            

            //Initialize Audio;
            AudioManager.Initialize(this); //Init the Audio

        }


        protected override void Initialize()
        {
            // base.Initialize initializes the components and calls LoadContent, so graphics and
            // sounds are already loaded when the event trace is created below.
            base.Initialize();

            //Create EventTrace;
            et = new EventTrace(this);
            TraceEvents.Register(et);

        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {

            // A profile with FirstTimeLaunch set to 1 is written to isolated storage on every
            // content load.
            data = new UserProfileData();
            data.FirstTimeLaunch = 1;
            data.WriteProfileDataToIsolatedStorage();

            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new Microsoft.Xna.Framework.Graphics.SpriteBatch(GraphicsDevice);
            // Loaded relative to Content.RootDirectory; Content.Load throws if the asset is
            // missing.
            spriteFont = Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("font");


            simpleColorEffect = new Microsoft.Xna.Framework.Graphics.BasicEffect(GraphicsDevice);
            simpleColorEffect.VertexColorEnabled = true;
                        

            //Loading Sound Effects
            AudioManager.Initialize(this);
            AudioManager.LoadSound("Content/Sound/click");
            AudioManager.LoadSound("Content/Sound/levelcomplete");
            AudioManager.LoadSound("Content/Sound/background");
            AudioManager.LoadSound("Content/Sound/gameover");
            AudioManager.LoadSound("Content/Sound/mainbg");
            AudioManager.LoadSound("Content/Sound/touch");
            AudioManager.LoadSound("Content/Sound/321go");


            // Init debug drawing.
            DebugDraw._device = GraphicsDevice;
            // DebugDraw takes its device, batch and font through static fields, so it cannot draw
            // before LoadContent has set them.
            DebugDraw._batch = spriteBatch;
            DebugDraw._font = spriteFont;



            oldState = Microsoft.Xna.Framework.Input.Keyboard.GetState();
            oldGamePad = Microsoft.Xna.Framework.Input.GamePad.GetState(Microsoft.Xna.Framework.PlayerIndex.One);

            // Uses the actual back-buffer size, which may differ from the preferred 800×480 if the
            // device chose another mode.
            Resize(GraphicsDevice.PresentationParameters.BackBufferWidth, GraphicsDevice.PresentationParameters.BackBufferHeight);
        }

        protected override void UnloadContent()
        {
        }

        /// <summary> 
        /// The mehod will handle re-sizing window of graphics device; 
        /// </summary> 
        private void Resize(int w, int h)
        {
            // Stored so Restart can rebuild the same projection later.
            width = w;
            height = h;

            int screenWidth = GraphicsDevice.Viewport.Width;
            int screenHeight = GraphicsDevice.Viewport.Height;
            int screenX = GraphicsDevice.Viewport.X;
            int screenY = GraphicsDevice.Viewport.Y;

            // For an 800×480 viewport the ratio is 1.667, so extents start at (41.67, 25) and
            // become (12.5, 7.5) after the 0.3 zoom.
            float ratio = (float)screenWidth / screenHeight;
            Vector2 extents = new Vector2(ratio * 25.0f, 25.0f);
                        
            extents *= viewZoom;
            Vector2 lower = viewCenter - extents;
            Vector2 upper = viewCenter + extents;

            // lower.Y is the bottom and upper.Y the top, so world y grows upward; the -1 to 1
            // depth range is enough for flat 2D drawing.
            simpleColorEffect.Projection = Microsoft.Xna.Framework.Matrix.CreateOrthographicOffCenter(lower.X, upper.X, lower.Y, upper.Y, -1.0f, 1.0f);
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(Microsoft.Xna.Framework.GameTime gameTime)
        {
            GraphicsDevice.Clear(Microsoft.Xna.Framework.Color.CornflowerBlue);

            // Applying the pass sets this effect's projection on the device before the components
            // draw.
            simpleColorEffect.Techniques[0].Passes[0].Apply();

            // Draws the components, including the screen manager, on top of the cleared
            // background.
            base.Draw(gameTime);
        }

        protected override void OnDeactivated(object sender, EventArgs args)
        {
            base.OnDeactivated(sender, args);
        }

        private void Restart()
        {
            Resize(width, height);
        }

        private void Pause()
        {
            // Toggles between 0 and 1; any nonzero value becomes 0.
            settings.pause = (settings.pause > 0U) ? 0U : 1U;
        }

        private void SingleStep()
        {
            // Leaves the simulation paused while flagging a single step.
            settings.pause = 1;
            settings.singleStep = 1;
        }

        static void Main()
        {
            // Run blocks until the game exits.
            new MainGame().Run();
        }
    }
}
