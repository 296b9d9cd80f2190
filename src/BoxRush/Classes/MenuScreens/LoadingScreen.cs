using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BoxRush.Classes.MenuScreens
{
    /// <summary>
    /// The loading screen for the game...this screen state ends and starts the Main menu screen....
    /// </summary>
    class LoadingScreen : GameStateManagement.MenuScreen
    {

        private Texture2D m_Background;
        /// <summary>
        /// Counts Update calls, not elapsed time, and is reset whenever content is loaded.
        /// </summary>
        int count ;

        /// <summary>
        /// Simply super constructor is called... can be scrapped...
        /// </summary>
        public LoadingScreen()
            : base(string.Empty)
        {

        }
        /// <summary>
        /// Resets the counter and laods the image content..
        /// </summary>
        public override void LoadContent()
        {
            count = 0;
            m_Background = Load<Texture2D>("Content/BackGround/LoadingImage");
            base.LoadContent();
        }
        /// <summary>
        /// Starts the main menu upon the loading time....
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="otherScreenHasFocus"></param>
        /// <param name="coveredByOtherScreen"></param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            count++;
            // Fires on the 100th update; at 30 updates per second that is about 3.3 s. The
            // equality test means it fires once, even if updates continue while the screen
            // transitions off.
            if (count == 100)
            {
                LoadMainScreen();
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        /// <summary>
        /// Simply displays the loading screen...
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            // TransitionAlpha goes into all four channels so the image fades in and out with the
            // screen.
            spriteBatch.Draw(m_Background, new Vector2(0, 0), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.End();
            base.Draw(gameTime);
        }
        /// <summary>
        /// Adds the main menu screen to the screen manager and makes itself inactive..
        /// </summary>
        public void LoadMainScreen()
        {
            // The menu is added first, then this screen transitions off.
            ScreenManager.AddScreen(new MainMenuScreen(), null);
            ExitScreen();
        }
        /// <summary>
        /// The stock exit event....
        /// </summary>
        /// <param name="input"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public override void HandleInput(GameStateManagement.InputState input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            // Passing null accepts the pause input from any player.
            if (input.IsPauseGame(null))
            {
                Exit();
            }

            base.HandleInput(input);
        }

        /// <summary>
        /// Exits the game when the back button is pressed..
        /// </summary>
        private void Exit()
        {
            // The screen is removed before the game itself is asked to exit.
            ExitScreen();
            ScreenManager.Game.Exit();
        }





    }
}
