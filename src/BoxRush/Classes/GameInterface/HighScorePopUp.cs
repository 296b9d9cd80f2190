/*
 * Shows a popup with a window image, one selectable option and a label holding the high score read
 * from the in-game menu. The constructor only stores names and positions. LoadContent builds the
 * entries, looks up the option's callback by name on the menu's runtime type, and fills the label.
 * Selecting the option invokes that method on the menu.
 */
using System;
using GameStateManagement;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Box2D.XNA;
using Microsoft.Xna.Framework;
using BoxRush.Classes.MenuScreens;
using Box2D.XNA.BoxRush.Framework;

namespace BoxRush.Classes.GameInterface
{
    class HighScorePopUp : MenuScreen
    {
        #region Fields
        MenuEntry PopUpWindow;
        MenuEntry m_Option1;
        InGameMenuScreen _refGameMenu;
        System.Reflection.MethodInfo callback1;
        string mWindowImage;
        string mStrOption1;
        Vector2 mWindowPos;
        Vector2 mOption1Pos;
        string mCallBack1;
        Vector2 ScorelabelPos = new Vector2(330,220);
        MenuEntry mScoreLabel;
        UserProfileData data;
        #endregion



        #region Constructors
        public HighScorePopUp(InGameMenuScreen refMenu,string windowImage, string m_StrOption1,Vector2 WindowPos, Vector2 Option1Pos, string CallBack1)
            : base(String.Empty)
        {
            _refGameMenu = refMenu;
            mWindowImage = windowImage;
            mStrOption1 = m_StrOption1;
            

            mWindowPos = WindowPos;
            mOption1Pos = Option1Pos;
            mCallBack1 = CallBack1;
      

        }

        #endregion

        #region Overriden Methods
        /// <summary>
        /// Sets up the menu content
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();
            data = new UserProfileData();
            PopUpWindow = new MenuEntry(mWindowImage,mWindowImage, this);
            PopUpWindow.Position = mWindowPos;
            MenuEntries.Add(PopUpWindow);

            m_Option1 = new MenuEntry(mStrOption1, mStrOption1, this);
            m_Option1.Position = mOption1Pos;
            // mCallBack1 must name a public method of the menu's type that takes no arguments,
            // since the handler invokes it with a null argument list.
            callback1 = _refGameMenu.GetType().GetMethod(mCallBack1);
            m_Option1.Selected += OnOption1Selected;
            MenuEntries.Add(m_Option1);

            mScoreLabel = new MenuEntry("", Color.Black);
            mScoreLabel.Position =ScorelabelPos;
            MenuEntries.Add(mScoreLabel);
            // Runs only after the label is created and added, because CurrentScore writes into
            // mScoreLabel; before LoadContent that field is still null.
            CurrentScore();

            IsPopup = true;
        }

        #endregion




        #region Event Handlers
        void OnOption1Selected(object obj, EventArgs e)
        {
            callback1.Invoke(_refGameMenu,null);
        }

        public void CurrentScore()
        {
            int score = _refGameMenu.getHighScore();
            // Appending an empty string turns the int into its text, so a score of 1250 shows as
            // "1250".
            mScoreLabel.Text = score + "";
        }
        #endregion
    }



}
