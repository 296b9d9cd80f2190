using System;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using BoxRush.Classes.GameInterface;
using BoxRush.Classes.MenuScreens.DataTables;

namespace BoxRush.Classes.MenuScreens
{
    /// <summary>
    /// The main menu screen of the game.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        #region Fields

        #region Buttons
        MenuEntry mPlayButton;
        MenuEntry mInstruction;
        MenuEntry mHighScore;
        MenuEntry mCredit;


        DataTableScreen datatablescreen;
        private Vector2 PlayButtonPos = Vector2.Zero;

        #endregion

        #region Textures

        Texture2D m_Background;
        Texture2D mBar;

        MenuEntry mSoundButton;

        Texture2D mplayCircle;
        float rotation;
        #endregion

        int count;

        bool b_mainbgSound;
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public MainMenuScreen()
            : base(string.Empty)
        {
           
        }


        /// <summary>
        /// Loads graphics content for this screen and sets up the menu entries.
        /// </summary>
        public override void LoadContent()
        {
            rotation = 0;
            // PlayButtonPos anchors the layout: play, instructions, credits and the three circles
            // are offsets from it, so moving it moves the whole group. For example, play sits at
            // (600, 155) and credits at (560, 360).
            PlayButtonPos = new Vector2(600, 110);
            count = 0;
            m_Background = Load<Texture2D>("Content/BackGround/mainscreen");
            mBar = Load<Texture2D>("Content/BackGround/bar");

            mplayCircle = Load<Texture2D>("Content/BackGround/circle");


            mPlayButton = new MenuEntry("Content/Buttons/playDown", "Content/Buttons/playUp", this);
            mPlayButton.Position = new Vector2(PlayButtonPos.X, PlayButtonPos.Y + 45);
            mPlayButton.Selected += OnPlaySelected;
            MenuEntries.Add(mPlayButton);


            mInstruction = new MenuEntry("Content/Buttons/instructionsDown", "Content/Buttons/instructionsUp", this);
            mInstruction.Position = new Vector2(PlayButtonPos.X - 180, PlayButtonPos.Y + 155);
            mInstruction.Selected += OnInstructionSelected;
            MenuEntries.Add(mInstruction);

            mHighScore = new MenuEntry("Content/Buttons/high_scores_off", "Content/Buttons/high_scores_on", this);
            mHighScore.Position = new Vector2(PlayButtonPos.X - 160, PlayButtonPos.Y + 170 );
            mHighScore.Selected += OnHighScoreSelected;

            mCredit = new MenuEntry("Content/Buttons/creditsDown", "Content/Buttons/creditsUp", this);
            mCredit.Position = new Vector2(PlayButtonPos.X - 40, PlayButtonPos.Y + 250);
            mCredit.Selected += OnCreditSelected;
            MenuEntries.Add(mCredit);



            // The sound flag picks which texture pair is shown first, so the button matches the
            // current setting. The game's background track is stopped before the menu track
            // starts, so the two never overlap.
            if (AudioManager.soundEffects)
            {
                mSoundButton = new MenuEntry("Content/Buttons/MainSoundOn", "Content/Buttons/MainSoundOff", this);
                AudioManager.StopSound("Content/Sound/background");
                AudioManager.PlaySound("Content/Sound/mainbg", true);
            }
            else
            {
                mSoundButton = new MenuEntry("Content/Buttons/MainSoundOff", "Content/Buttons/MainSoundOn", this);
                AudioManager.StopSounds();
            }
            mSoundButton.Position = new Vector2(70, 300);
            mSoundButton.Selected += OnSoundSelected;
            MenuEntries.Add(mSoundButton);

            base.LoadContent();
        }

        /// <summary>
        /// Event handler for when the Sound menu entry is selected.
        /// </summary>
        public void OnSoundSelected(object sender, EventArgs e)
        {
            // The flag still holds the old value below: off means the player is turning sound on,
            // so the menu track starts; on means turning it off, so everything stops.
            AudioManager.PlaySound("Content/Sound/click");

            if (!AudioManager.soundEffects)
            {
                AudioManager.PlaySound("Content/Sound/mainbg", true);
            }
            else
            {
                AudioManager.StopSounds();
            }
            AudioManager.soundEffects = !AudioManager.soundEffects;
            mSoundButton.SetSelectedTexture();
        }

        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        public void OnPlaySelected(object sender, EventArgs e)
        {
            // The level list is added before this screen exits, so the screen stack is never
            // empty.
            ScreenManager.AddScreen(new LevelSelectionScreen(), null);
            ExitScreen();
        }

        /// <summary>
        /// Event handler for when the Instructions menu entry is selected.
        /// </summary>
        public void OnInstructionSelected(object sender, EventArgs e)
        {
            // b_mainbgSound is only set here and in the other handlers; nothing in this class
            // reads it.
            b_mainbgSound = true;
            AudioManager.PlaySound("Content/Sound/click");
            ScreenManager.AddScreen(new Instruction(), null);
            ExitScreen();
        }

        /// <summary>
        /// Event handler for when the high score menu entry is selected.
        /// </summary>
        public void OnHighScoreSelected(object sender, EventArgs e)
        {
            b_mainbgSound = true;
            AudioManager.PlaySound("Content/Sound/click");
        }

        /// <summary>
        /// Event handler for when the Credits menu entry is selected.
        /// </summary>
        public void OnCreditSelected(object sender, EventArgs e)
        {
            b_mainbgSound = true;
            AudioManager.PlaySound("Content/Sound/click");
            ScreenManager.AddScreen(new Credits(), null);
            ExitScreen();
        }

        #endregion

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
           
            // Rotation starts only after more than 50 updates, so the circles stay still for a
            // moment after the menu opens.
            count++;

            if (count > 50)
            {
                // The rotation counts degrees, one each update, and is reset once it passes 360.
                // Draw turns it into the radians that SpriteBatch.Draw takes.
                rotation+=1;
                if (rotation > 360)
                {
                    rotation = 0;
                }
            }
        }

        #region Draw

        /// <summary>
        /// Draws the main menu screen.
        /// </summary>
        public override void  Draw(GameTime gameTime)
        {
            // Draw the background
            SpriteBatch batch = ScreenManager.SpriteBatch;
            batch.Begin();
            // TransitionAlpha goes into all four channels, so the background and bar fade with
            // screen transitions. The circles use Color.White and do not fade.
            batch.Draw(m_Background, new Vector2(0, 0), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha));
            batch.Draw(mBar, new Vector2(0, 440), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha));
                 
            // The origin is the texture centre, so each circle spins around its own middle instead
            // of its top-left corner.
            batch.Draw(mplayCircle, new Vector2(PlayButtonPos.X - 50, PlayButtonPos.Y + 70), null, Color.White, MathHelper.ToRadians(rotation), new Vector2(mplayCircle.Width / 2, mplayCircle.Height / 2), 1, SpriteEffects.None, 0);
            batch.Draw(mplayCircle, new Vector2(PlayButtonPos.X + 120, PlayButtonPos.Y + 170), null, Color.White, MathHelper.ToRadians(rotation), new Vector2(mplayCircle.Width / 2, mplayCircle.Height / 2), 1, SpriteEffects.None, 0);
            batch.Draw(mplayCircle, new Vector2(PlayButtonPos.X - 80, PlayButtonPos.Y + 280), null, Color.White, MathHelper.ToRadians(rotation), new Vector2(mplayCircle.Width / 2, mplayCircle.Height / 2), 1, SpriteEffects.None, 0);

            // The batch is ended before base.Draw, so the menu entries are drawn after the
            // background, and on top of it.
            batch.End();
            base.Draw(gameTime);
        }
        #endregion

        #region Handle Input

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");



            // The pause input (the phone's Back button) on the main menu closes the whole game
            // rather than going back.
            if (input.IsPauseGame(null))
            {
                    Exit();
            }
            base.HandleInput(input);
        }

        #endregion
        /// <summary>
        /// Closes this screen and exits the game.
        /// </summary>
        private void Exit()
        {
            // This screen is removed first, then the game is asked to exit.
            ExitScreen();

            ScreenManager.Game.Exit();
        }

    }
}
