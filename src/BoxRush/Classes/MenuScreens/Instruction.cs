using System;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement;

namespace BoxRush.Classes.MenuScreens
{
    /// <summary>
    /// Instructions page: the instructions image is itself a menu entry, with a close button that
    /// returns to the main menu.
    /// </summary>
    class Instruction : MenuScreen
    {
        private MenuEntry m_Background;
        private MenuEntry backButton;
        bool b_BackgroundMusic;
        public Instruction()
            : base(string.Empty)
        {

        }

        /// <summary>
        /// Load graphics content for the game
        /// </summary>
        public override void LoadContent()
        {
            b_BackgroundMusic = true;
            // The same texture is used for both states, so the image looks the same whether or not
            // it is selected.
            m_Background = new MenuEntry("Content/BackGround/Instructions","Content/BackGround/Instructions",this);
            m_Background.Position = new Vector2(0.0f, 0.0f);
            // Added before the close button so it is drawn underneath it.
            MenuEntries.Add(m_Background);

            backButton = new MenuEntry("Content/Buttons/closeOff", "Content/Buttons/closeOn", this);
            backButton.Position = new Vector2(680.0f, 0.0f);
            backButton.Selected += OnBackSelected;
            MenuEntries.Add(backButton);
            
        }
        /// <summary>
        /// Event handler for when the back menu entry is selected.
        /// </summary>
        public void OnBackSelected(object sender, EventArgs e)
        {
            BoxRush.Classes.GameInterface.AudioManager.PlaySound("Content/Sound/click");

            // The main menu is added before this screen exits, so the stack is never empty.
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
        /// Draws the menu entries.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            //Normal pass to draw in this secreen
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            spriteBatch.End();
            base.Draw(gameTime);
        }
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            if (input.IsPauseGame(null))
            {
                // Pause, the phone's Back button, closes every screen and reopens the main menu.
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
