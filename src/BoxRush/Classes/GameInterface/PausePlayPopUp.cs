/*
 * Shows a pop-up menu screen with a window image and two option entries, each tied to a method on
 * an InGameMenuScreen that is chosen by name. The constructor only stores the texts, positions and
 * method names. LoadContent builds the entries and looks the methods up by reflection. Selecting
 * an option then invokes its method on the stored menu with no arguments.
 */
using System;
using GameStateManagement;
using Microsoft.Xna.Framework;
using System.Reflection;
using BoxRush.Classes.MenuScreens;

namespace BoxRush.Classes.GameInterface
{
    class PausePlayPopUp : MenuScreen
    {

        MenuEntry PopUpWindow;
        MenuEntry m_Option1, m_Option2;
        InGameMenuScreen _refGameMenu;
        MethodInfo callback1, callback2;
        string mWindowImage;
        string mStrOption1, mStrOption2;
        Vector2 mWindowPos, mOption1Pos, mOption2Pos;
        string mCallBack1, mCallBack2;
        
        public PausePlayPopUp(InGameMenuScreen refMenu,string windowImage,string m_StrOption1, string m_StrOption2, Vector2 WindowPos, Vector2 Option1Pos, Vector2 Option2Pos, string CallBack1,string CallBack2)
            : base(string.Empty)
        {
            _refGameMenu = refMenu;
            mWindowImage = windowImage;
            mStrOption1 = m_StrOption1;
            mStrOption2 = m_StrOption2;
            mWindowPos=WindowPos;
            mOption1Pos=Option1Pos;
            mOption2Pos=Option2Pos;
            mCallBack1=CallBack1;
            mCallBack2=CallBack2;
        }
        public override void LoadContent()
        {
            base.LoadContent();
            PopUpWindow = new MenuEntry(mWindowImage, mWindowImage, this);
            PopUpWindow.Position = mWindowPos;
            MenuEntries.Add(PopUpWindow);

            m_Option1 = new MenuEntry(mStrOption1, mStrOption1, this);
            m_Option1.Position = mOption1Pos;
            // GetMethod(string) finds only a public method with exactly this name, and the
            // callback is later invoked with null arguments, so the named method must take no
            // parameters.
            callback1 = _refGameMenu.GetType().GetMethod(mCallBack1);
            m_Option1.Selected += OnOption1Selected;
            MenuEntries.Add(m_Option1);
            
            m_Option2 = new MenuEntry(mStrOption2, mStrOption2, this);
            m_Option2.Position = mOption2Pos;
            callback2 = _refGameMenu.GetType().GetMethod(mCallBack2);
            m_Option2.Selected += OnOption2Selected;
            MenuEntries.Add(m_Option2);

            IsPopup = true;
        }

        void OnOption1Selected(object obj, EventArgs e)
        {
              // The lookup result from LoadContent is used here, so an option can only fire after
              // LoadContent has run.
              callback1.Invoke(_refGameMenu, null);
        }

        void OnOption2Selected(object obj, EventArgs e)
        {
              callback2.Invoke(_refGameMenu, null);
        }
    }
}
