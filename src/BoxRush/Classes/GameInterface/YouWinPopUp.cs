/*
 * Shows a pop-up with a window image, one option and a score label on top of an InGameMenuScreen.
 * The option's handler is a method of that screen found by name through reflection. When the
 * option is chosen, that method is invoked with no arguments. The score label is filled from
 * LevelCompleteScoreCount when content loads.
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
    class YouWinPopUp : MenuScreen
    {
        #region Variables

        MenuEntry PopUpWindow;

        MenuEntry m_Option1;
        InGameMenuScreen _refGameMenu;

        MethodInfo callback1;
        #endregion
        string mWindowImage;
        string mStrOption1;
        Vector2 mWindowPos;
        Vector2 mOption1Pos;
        string mCallBack1;

        MenuEntry mScoreLabel;
        /// <summary>
        /// The label position is fixed and does not follow the window position passed in.
        /// </summary>
        Vector2 ScorelabelPos = new Vector2(395, 240);

        public YouWinPopUp(InGameMenuScreen refMenu,
                                    string windowImage,
                                    string m_StrOption1,
                                    Vector2 WindowPos,
                                    Vector2 Option1Pos,
                                    string CallBack1
            )
            : base("")
        {
            _refGameMenu = refMenu;
            mWindowImage = windowImage;
            mStrOption1 = m_StrOption1;
            mWindowPos = WindowPos;
            mOption1Pos = Option1Pos;
            mCallBack1 = CallBack1;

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
            // GetMethod finds only a public method with this name. The method must take no
            // parameters, because OnOption1Selected invokes it with a null argument list.
            callback1 = _refGameMenu.GetType().GetMethod(mCallBack1);
            m_Option1.Selected += OnOption1Selected;
            MenuEntries.Add(m_Option1);

            mScoreLabel = new MenuEntry("", Color.Black);
            mScoreLabel.Position = ScorelabelPos;
            MenuEntries.Add(mScoreLabel);
            // This has to follow the creation of mScoreLabel, because CurrentScore writes its
            // Text.
            CurrentScore();
            // Marking the screen as a pop-up keeps the game screen underneath from transitioning
            // off while this is shown.
            IsPopup = true;
        }

        #endregion LoadContent


        #region Events

        //OnOption1Selected
        private void OnOption1Selected(object obj, EventArgs e)
        {
            callback1.Invoke(_refGameMenu, null);
        }
        /// <summary>
        /// This can be called again to refresh the label, but only after LoadContent has created
        /// it.
        /// </summary>
        public void CurrentScore()
        {
            int _score = _refGameMenu.LevelCompleteScoreCount();
            mScoreLabel.Text = "" + _score;
        }

        #endregion
    }
}
