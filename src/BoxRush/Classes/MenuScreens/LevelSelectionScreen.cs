/*
 * Shows a grid of level buttons over a background, using the unlocked count from UserProfileData
 * to decide which buttons are live, and sends the player on from there. Choosing an unlocked level
 * builds a GamePlayScreen and an InGameMenuScreen for that level number, links them to each other,
 * adds both to the screen manager and exits this screen. The menu button and the pause input both
 * exit every open screen and add a fresh MainMenuScreen. Drawing fades the background with the
 * screen transition before the base class draws the entries on top.
 */
using System;
using System.Collections.Generic;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BoxRush.Classes.MenuScreens.DataTables;
using BoxRush.Classes.GameInterface;

namespace BoxRush.Classes.MenuScreens
{
    class LevelSelectionScreen : MenuScreen
    {
        #region Fields
        List<LevelSelectionScreen> m_arrButton = new List<LevelSelectionScreen>();
        DataTableScreen tScreen;

        Texture2D mBackGround;
        private MenuEntry mMenuButton;
        private String i_currLevel;
        UserProfileData data;
        int Level;
        MenuEntry LevelButton;
        bool b_BackgroundMusic;

        #endregion

        #region Initialization
        public LevelSelectionScreen()
            : base("")
        {
        }


        public override void LoadContent()
        {
            data = new UserProfileData();
            #region Background
            mBackGround = Load<Texture2D>("Content/BackGround/levelBG");
            #endregion
            #region Menu Button

            mMenuButton = new MenuEntry("Content/LevelSelectionScreenImages/menuOff", "Content/LevelSelectionScreenImages/menuOn", this);
            mMenuButton.Position = new Vector2(710, 8);
            mMenuButton.Selected += OnMenuSelected;
            MenuEntries.Add(mMenuButton);

            #endregion

            #region Level Button
            // Builds 40 buttons in 5 rows of 8, where lvl is the 1-based level number: i=2, j=1
            // gives 3 + 8 = 11.
            for (int j = 0; j < 5; j++)
            {
                for (int i = 0; i < 8; i++)
                {

                    int lvl = (i+1) + (j * 8);
                    // Only levels up to numLevelsUnLocked get OnLevelSelected; locked buttons are
                    // still added but this screen attaches no Selected handler to them.
                    if (lvl <= data.numLevelsUnLocked)
                    {
                        LevelButton = new MenuEntry(string.Format("Content/newlevel/Unlocklvl{0}", lvl), string.Format("Content/newlevel/Unlocklvl{0}", lvl), this);
                        LevelButton.Selected += OnLevelSelected;
                        
                    }
                    else
                    {
                        LevelButton = new MenuEntry(string.Format("Content/newlevel/locklvl{0}", lvl), string.Format("Content/newlevel/locklvl{0}", lvl), this);
                    }                   
                    // Columns sit 90 px apart from x=50 and rows 75 px apart from y=80, so level
                    // 11 lands at (230, 155).
                    LevelButton.Position = new Vector2(50 + i * 90, j * 75 + 80);
                    // Tag holds the 0-based index, lvl - 1, which OnLevelSelected turns back into
                    // a level number.
                    LevelButton.Tag = i + j * 8;
                    MenuEntries.Add(LevelButton);
                } 
            }

            #endregion



            base.LoadContent();
        }

        #endregion

        #region Handle Input

        public void OnLevelSelected(object sender, EventArgs e)
        {
            b_BackgroundMusic = true;
            AudioManager.PlaySound("Content/Sound/click");
            
            MenuEntry l_pMenu = (MenuEntry)sender;
            // Tag 10 gives Level 11.
            Level = l_pMenu.Tag + 1;
            GamePlayScreen gpScreen = new GamePlayScreen(Level);
                    
            InGameMenuScreen InGamescreen = new InGameMenuScreen(Level);
            // The two screens are linked to each other before either is added, so both references
            // are set by the time they run.
            gpScreen.INGAMEMENUSCREEN = InGamescreen;
            InGamescreen.GAMEPLAYSCREEN = gpScreen;
            
            // The in-game menu is added after the gameplay screen, so it comes later in the
            // manager's screen list.
            ScreenManager.AddScreen(gpScreen, null);
            ScreenManager.AddScreen(InGamescreen, null);
            
            ExitScreen();
        }

        public void OnMenuSelected(object sender, EventArgs e)
        {
            AudioManager.PlaySound("Content/Sound/click");
             //Unload all existing screens
            foreach (GameScreen screen in ScreenManager.GetScreens())
            {
                screen.ExitScreen();

            }
            ScreenManager.AddScreen(new MainMenuScreen(), null);
        }

        #endregion
        #region Update and Draw
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch batch = ScreenManager.SpriteBatch;
            batch.Begin();
            // Using TransitionAlpha for all four color components fades the background in and out
            // with the screen transition.
            batch.Draw(mBackGround, new Vector2(0, 0), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha));
            batch.End();

            // The base draw runs after the background so the menu entries appear on top of it.
            base.Draw(gameTime);
        }
        #endregion

        public void SendDataTableRef(object datatablescreen)
        {
            // A value that is not a DataTableScreen makes this cast throw InvalidCastException.
            tScreen = (DataTableScreen)datatablescreen;
        }

        #region Handle Input
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Passing null checks pause input from any player.
            if (input.IsPauseGame(null))
            {
                Exit();
            }

            base.HandleInput(input);
        }

        private void Exit()
        {
            foreach (GameScreen screen in ScreenManager.GetScreens())
            {
                screen.ExitScreen();
            }

            ScreenManager.AddScreen(new MainMenuScreen(), null);
        }


        ~LevelSelectionScreen()
        {
           
        }
        #endregion
    }
}
