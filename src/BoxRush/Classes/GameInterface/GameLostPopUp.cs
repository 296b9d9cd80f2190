/*
 * Shows an end-of-level popup with a background image, two option entries and the level score, and
 * sends each option to a method on the in-game menu chosen by name. The constructor only stores
 * its arguments. LoadContent builds the entries, looks up both method names by reflection and
 * reads the score. Selecting an option then invokes the matching method on that menu.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Box2D.XNA;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement;
using Microsoft.Xna.Framework.Input.Touch;
using System.Reflection;
using BoxRush.Classes.MenuScreens;
using BoxRush.Classes.GameInterface;

namespace BoxRush.Classes.GameInterface
{
    class GameLostPopUp : MenuScreen
    {
        private MenuEntry PopUpWindow;
        private MenuEntry m_Option1;
        private MenuEntry m_Option2;
        private MenuEntry mScoreLabel;

        private InGameMenuScreen _refGameMenu;

        /// <summary>
        /// Looked up in LoadContent from mCallBack1 and mCallBack2 against the menu's runtime type;
        /// GetMethod gives null when no public method has that name.
        /// </summary>
        private MethodInfo callback1;
        private MethodInfo callback2;

        private string mWindowImage;
        private string mStrOption1;
        private string mStrOption2;
        private Vector2 mWindowPos;
        private Vector2 mOption1Pos;
        private Vector2 mOption2Pos;
        private string mCallBack1;
        private string mCallBack2;

        /// <summary>
        /// Pixel position of the score text; unlike the other positions it is fixed here rather
        /// than passed to the constructor.
        /// </summary>
        Vector2 ScorelabelPos = new Vector2(395, 240);

        public GameLostPopUp(InGameMenuScreen refMenu, string windowImage, string m_StrOption1, string m_StrOption2, 
            Vector2 WindowPos, Vector2 Option1Pos, Vector2 Option2Pos, string CallBack1, string CallBack2):base(string.Empty)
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

        public override void LoadContent()
        {
            base.LoadContent();

            //Popup window
            PopUpWindow = new MenuEntry(mWindowImage, mWindowImage, this);
            PopUpWindow.Position = mWindowPos;
            MenuEntries.Add(PopUpWindow);

            //First option
            m_Option1 = new MenuEntry(mStrOption1, mStrOption1, this);
            m_Option1.Position = mOption1Pos;
            // The name must match a public method on the InGameMenuScreen instance's actual type,
            // and that method must take no parameters, because it is later invoked with null
            // arguments.
            callback1 = _refGameMenu.GetType().GetMethod(mCallBack1);
            m_Option1.Selected += OnOption1Selected;
            MenuEntries.Add(m_Option1);

            //Second option
            m_Option2 = new MenuEntry(mStrOption2, mStrOption2, this);
            m_Option2.Position = mOption2Pos;
            callback2 = _refGameMenu.GetType().GetMethod(mCallBack2);
            m_Option2.Selected += OnOption2Selected;
            MenuEntries.Add(m_Option2);

            //Score label
            mScoreLabel = new MenuEntry("", Color.Black);
            mScoreLabel.Position = ScorelabelPos;
            MenuEntries.Add(mScoreLabel);
            // Runs after mScoreLabel exists, so the label shows the score as it is at load time;
            // calling CurrentScore again refreshes it.
            CurrentScore();

            // Marks the screen as a popup, so screens beneath it are not transitioned off.
            IsPopup = true;

        }

        void OnOption1Selected(object obj, EventArgs e)
        {
            // Invokes on the menu passed to the constructor with no arguments.
            callback1.Invoke(_refGameMenu, null);
        }

        void OnOption2Selected(object obj, EventArgs e)
        {
            callback2.Invoke(_refGameMenu, null);
        }

        public void CurrentScore()
        {
            int Score = _refGameMenu.LevelCompleteScoreCount();
            // string.Concat with a single int gives its decimal text, so a score of 1250 becomes
            // "1250".
            mScoreLabel.Text = string.Concat(Score);
        }
    }
}
