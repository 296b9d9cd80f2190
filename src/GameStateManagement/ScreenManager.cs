using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStateManagement
{
    /// <summary>
    /// The screen manager is a component which manages one or more GameScreen
    /// instances. It maintains a stack of screens, calls their Update and Draw
    /// methods at the appropriate times, and routes input to the topmost screen
    /// that is not paused.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        List<GameScreen> screens = new List<GameScreen>();

        InputState input = new InputState();

        SpriteBatch spriteBatch;
        SpriteFont font;

        bool isInitialized;

        /// <summary>
        /// A default SpriteBatch shared by all the screens.
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        /// <summary>
        /// A default font shared by all the screens.
        /// </summary>
        public SpriteFont Font
        {
            get { return font; }
        }

        /// <summary>
        /// Constructs a new screen manager component.
        /// </summary>
        public ScreenManager(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Load your graphics content, then that of the screens added before now.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = Game.Content.Load<SpriteFont>("font");
            isInitialized = true;

            foreach (GameScreen screen in GetScreens())
            {
                screen.LoadContent();
            }
        }

        /// <summary>
        /// Allows each screen to run logic. Screens are added and exited while this
        /// runs, so it works on a copy of the list.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            input.Update();

            bool otherScreenHasFocus = false;
            bool coveredByOtherScreen = false;

            GameScreen[] screensToUpdate = GetScreens();

            for (int i = screensToUpdate.Length - 1; i >= 0; i--)
            {
                GameScreen screen = screensToUpdate[i];

                // A screen exited earlier in this frame, or paused by a popup, is left alone.
                if (!screens.Contains(screen) || screen.ScreenState == ScreenState.Pause)
                    continue;

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (!otherScreenHasFocus)
                {
                    screen.HandleInput(input);
                    otherScreenHasFocus = true;
                }

                if (!screen.IsPopup)
                    coveredByOtherScreen = true;
            }
        }

        /// <summary>
        /// Tells each screen to draw itself, from the bottom up.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in GetScreens())
            {
                screen.Draw(gameTime);
            }
        }

        /// <summary>
        /// Adds a new screen to the screen manager and loads its content, at once or,
        /// before the manager has its own content, when the manager loads.
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ScreenManager = this;

            if (isInitialized)
            {
                screen.LoadContent();
            }

            screens.Add(screen);

            TouchPanel.EnabledGestures = screen.EnabledGestures;
        }

        /// <summary>
        /// Removes a screen from the screen manager at once.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            if (!screens.Remove(screen))
                return;

            if (isInitialized)
            {
                screen.UnloadContent();
            }

            if (screens.Count > 0)
            {
                TouchPanel.EnabledGestures = screens[screens.Count - 1].EnabledGestures;
            }
        }

        /// <summary>
        /// Expose an array holding all the screens. We return a copy rather
        /// than the real master list, because screens should only ever be added
        /// or removed using the AddScreen and RemoveScreen methods.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }
    }
}
