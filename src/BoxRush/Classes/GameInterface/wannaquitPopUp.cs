/*
 * Shows a two-choice pop-up (a window image plus two options and a score label) over an
 * InGameMenuScreen. Each option's handler is a method of that screen looked up by name with
 * reflection in LoadContent and invoked with no arguments when the option is selected. The score
 * label shows LevelCompleteScoreCount at load time.
 */
using System;
using System.IO.IsolatedStorage;
using System.Reflection;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using GameStateManagement;


using BoxRush.Classes;
using BoxRush.Classes.GameInterface;
using BoxRush.Classes.MenuScreens;


namespace BoxRush.Classes.GameInterface
{
    class wannaquitPopUp : MenuScreen
    {
        #region Variables

        MenuEntry PopUpWindow;

        MenuEntry m_Option1;
        MenuEntry m_Option2;
        InGameMenuScreen _refGameMenu;

        MethodInfo callback1;
        MethodInfo callback2;
        #endregion
        string mWindowImage;
        string mStrOption1;
        string mStrOption2;
        Vector2 mWindowPos;
        Vector2 mOption1Pos;
        Vector2 mOption2Pos;
        string mCallBack1;
        string mCallBack2;

        MenuEntry mScoreLabel;
        /// <summary>
        /// The label sits at a fixed spot whatever window position is passed in.
        /// </summary>
        Vector2 ScorelabelPos = new Vector2(395, 240);

        /// <summary>
        /// The constructor only stores its arguments. Textures, entries and callbacks are built in
        /// LoadContent, so the names are not resolved until the screen is loaded.
        /// </summary>
        public wannaquitPopUp( InGameMenuScreen refMenu,
                                    string windowImage,
                                    string m_StrOption1,
                                    string m_StrOption2,
                                    Vector2 WindowPos,
                                    Vector2 Option1Pos,
                                    Vector2 Option2Pos,
                                    string CallBack1,
                                    string CallBack2
            )
            : base("")
        {
            _refGameMenu = refMenu;
            mWindowImage = windowImage;
            mStrOption1 = m_StrOption1;
            mStrOption2 = m_StrOption2;
            mWindowPos = WindowPos;
            mOption1Pos = Option1Pos;
            mOption2Pos = Option2Pos;
            mCallBack1 = CallBack1;
            mCallBack2 = CallBack2;

        }
        #region LoadContent

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();


            PopUpWindow = new MenuEntry(mWindowImage,
                                              mWindowImage,
                                              this);
            PopUpWindow.Position = mWindowPos;
            MenuEntries.Add(PopUpWindow);

            m_Option1 = new MenuEntry(mStrOption1,
                                     mStrOption1,
                                     this);
            m_Option1.Position = mOption1Pos;
            // The named method must be public on the InGameMenuScreen's runtime type and take no
            // parameters, since it is later invoked with a null argument list.
            callback1 = _refGameMenu.GetType().GetMethod(mCallBack1);
            m_Option1.Selected += OnOption1Selected;
            MenuEntries.Add(m_Option1);

            m_Option2 = new MenuEntry(mStrOption2,
                                     mStrOption2,
                                     this);
            m_Option2.Position = mOption2Pos;
            // The second callback follows the same rule, and the two names may point to the same
            // method.
            callback2 = _refGameMenu.GetType().GetMethod(mCallBack2);
            m_Option2.Selected += OnOption2Selected;
            MenuEntries.Add(m_Option2);

            // The label starts empty; CurrentScore fills it in once it has been added.
            mScoreLabel = new MenuEntry("", Color.Black);
            mScoreLabel.Position = ScorelabelPos;
            MenuEntries.Add(mScoreLabel);
            // CurrentScore reads the level score from the game screen each time it is called.
            CurrentScore();
            // As a pop-up, this screen leaves the game screen beneath it on display.
            IsPopup = true;
        }

        #endregion LoadContent


        #region Events

        //OnOption1Selected
        private void OnOption1Selected(object obj, EventArgs e)
        {
            // The game screen instance is the target, so the callback acts on that screen's own
            // state.
            callback1.Invoke(_refGameMenu, null);
        }
        //OnOption2Selected
        private void OnOption2Selected(object obj, EventArgs e)
        {
            // Selecting the second option runs its callback the same way as the first.
            callback2.Invoke(_refGameMenu, null);
        }
        public void CurrentScore()
        {
            // The integer score is turned into text by concatenation with an empty string.
            int _score = _refGameMenu.LevelCompleteScoreCount();
            mScoreLabel.Text = "" + _score;
        }

        #endregion
    }
}
