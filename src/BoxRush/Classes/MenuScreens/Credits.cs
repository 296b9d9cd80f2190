using System;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement;

namespace BoxRush.Classes.MenuScreens
{
    /// <summary>
    /// Credits page: a full-screen background image plus one button that returns to the main menu.
    /// </summary>
    class Credits : MenuScreen
    {
        private Texture2D m_Background;
        private MenuEntry backButton;
        bool b_BackgroundMusic;
        public Credits() : base(string.Empty)
        {
            
        }

        /// <summary>
        /// Load graphics content for the game
        /// </summary>
        public override void LoadContent()
        {
            b_BackgroundMusic = true;
            m_Background = Load<Texture2D>("Content/BackGround/credits");

            // Off and on textures show the unselected and selected states of the button.
            backButton = new MenuEntry("Content/Buttons/menuOff","Content/Buttons/menuOn", this);
            backButton.Position = new Vector2(680.0f, 30.0f);
            backButton.Selected += OnBackSelected;
            MenuEntries.Add(backButton);
            base.LoadContent();
        }
        /// <summary>
        /// Event handler for when the back menu entry is selected.
        /// </summary>
        public void OnBackSelected(object sender, EventArgs e)
        {
            BoxRush.Classes.GameInterface.AudioManager.PlaySound("Content/Sound/click");

            // The main menu is added before this screen starts exiting, so the stack is never left
            // without a screen.
            ScreenManager.AddScreen(new MainMenuScreen(), null);
            ExitScreen();
        }
        /// <summary>
        /// Updates the state of the screen.
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="otherScreenHasFocus"></param>
        /// <param name="coveredByOtherScreen"></param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,bool coveredByOtherScreen)
        {
            #region update another screen

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            #endregion
        }
        /// <summary>
        /// Draws the background and the menu entries.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            //Normal pass to draw in this secreen
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            // Every channel is scaled by TransitionAlpha, so the background fades along with the
            // screen's transition.
            spriteBatch.Draw(m_Background, new Vector2(0.0f, 0.0f), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha));

            spriteBatch.End();
            // Called after End so the menu entries are drawn over the background.
            base.Draw(gameTime);
        }
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            if (input.IsPauseGame(null))
            {
                // Pause, which is the phone's Back button, closes every screen and reopens the
                // main menu. The null argument accepts input from any player.
                Exit();
            }
            base.HandleInput(input);
        }
        private void Exit()
        {
            // Tell all the screens to exit.
            foreach (GameScreen screen in ScreenManager.GetScreens())
            {
                screen.ExitScreen();
                
            }
            ScreenManager.AddScreen(new MainMenuScreen(), null);
            
        }


    }
}
