/*
 * Shows the level-complete popup: a window image, three selectable options and a label with a
 * score the in-game menu reports. The constructor stores image names, option texts, positions and
 * callback method names. LoadContent creates the entries, resolves each callback name by
 * reflection on the menu's runtime type, and fills the score label. Each option's Selected event
 * goes to its own handler, which calls the matching method on the menu.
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
    class levelcompletePopUp : MenuScreen
    {
        #region Fields
        MenuEntry PopUpWindow;
        MenuEntry m_Option1;
        MenuEntry m_Option2;
        MenuEntry m_Option3;
        InGameMenuScreen _refGameMenu;
        System.Reflection.MethodInfo callback1;
        System.Reflection.MethodInfo callback2;
        System.Reflection.MethodInfo callback3;
        string mWindowImage;
        string mStrOption1;
        string mStrOption2;
        string mStrOption3;
        Vector2 mWindowPos;
        Vector2 mOption1Pos;
        Vector2 mOption2Pos;
        Vector2 mOption3Pos;
        string mCallBack1;
        string mCallBack2;
        string mCallBack3;
        Vector2 ScorelabelPos = new Vector2(395,240);
        MenuEntry mScoreLabel;
        #endregion



        #region Constructors
        /// <summary>
        /// Option N is described by three arguments taken together: m_StrOptionN as its entry text,
        /// OptionNPos as its position and CallBackN as the name of the menu method run when it is
        /// chosen.
        /// </summary>
        public levelcompletePopUp(InGameMenuScreen refMenu,string windowImage, string m_StrOption1, string m_StrOption2, string m_StrOption3,
            Vector2 WindowPos, Vector2 Option1Pos, Vector2 Option2Pos, Vector2 Option3Pos, string CallBack1, string CallBack2, string CallBack3)
            : base(String.Empty)
        {
            _refGameMenu = refMenu;
            mWindowImage = windowImage;
            mStrOption1 = m_StrOption1;
            mStrOption2 = m_StrOption2;
            mStrOption3 = m_StrOption3;

            mWindowPos = WindowPos;
            mOption1Pos = Option1Pos;
            mOption2Pos = Option2Pos;
            mOption3Pos = Option3Pos;
            mCallBack1 = CallBack1;
            mCallBack2 = CallBack2;
            mCallBack3 = CallBack3;

        }

        #endregion

        #region Overriden Methods
        /// <summary>
        /// Sets up the menu content
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            PopUpWindow = new MenuEntry(mWindowImage,mWindowImage, this);
            PopUpWindow.Position = mWindowPos;
            MenuEntries.Add(PopUpWindow);

            m_Option1 = new MenuEntry(mStrOption1, mStrOption1, this);
            m_Option1.Position = mOption1Pos;
            // The lookup uses the menu's runtime type, so a method declared on a subclass of
            // InGameMenuScreen is found too; the name must match a public method exactly,
            // including case.
            callback1 = _refGameMenu.GetType().GetMethod(mCallBack1);
            m_Option1.Selected += OnOption1Selected;
            MenuEntries.Add(m_Option1);

            m_Option2 = new MenuEntry(mStrOption2, mStrOption2,this);
            m_Option2.Position = mOption2Pos;
            callback2 = _refGameMenu.GetType().GetMethod(mCallBack2);
            m_Option2.Selected += OnOption2Selected;
            MenuEntries.Add(m_Option2);

            m_Option3 = new MenuEntry(mStrOption3,mStrOption3,this);
            m_Option3.Position = mOption3Pos;
            callback3 = _refGameMenu.GetType().GetMethod(mCallBack3);
            m_Option3.Selected += OnOption3Selected;
            MenuEntries.Add(m_Option3);


            // The label starts empty and CurrentScore fills it, so the label must exist before
            // that call.
            mScoreLabel = new MenuEntry("", Color.Black);
            mScoreLabel.Position =ScorelabelPos;
            MenuEntries.Add(mScoreLabel);
            CurrentScore();

            // Marks this screen as a popup so the screen manager treats it as an overlay on the
            // screen beneath it rather than a full replacement.
            IsPopup = true;
        }

        #endregion




        #region Event Handlers
        void OnOption1Selected(object obj, EventArgs e)
        {
            // Invoked with a null argument list, so the callback must take no parameters; any
            // return value is discarded.
            callback1.Invoke(_refGameMenu,null);
        }

        void OnOption2Selected(object obj, EventArgs e)
        {
            callback2.Invoke(_refGameMenu,null);
        }

        void OnOption3Selected(object obj, EventArgs e)
        {
            callback3.Invoke(_refGameMenu,null);
        }

        public void CurrentScore()
        {
            // Unlike the high-score popup, which reads getHighScore, this label reads
            // LevelCompleteScoreCount; calling CurrentScore again after LoadContent refreshes the
            // text.
            int score = _refGameMenu.LevelCompleteScoreCount();
            mScoreLabel.Text = score + "";
        }
        #endregion
    }



}
