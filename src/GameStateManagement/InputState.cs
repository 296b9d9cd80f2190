using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStateManagement
{
    /// <summary>
    /// Helper for reading input from keyboard, gamepad, mouse and touch input. This class
    /// tracks both the current and previous state of the input devices, so that it can
    /// tell a new press from a held one. A left mouse click, pressed then released, gives
    /// a Tap gesture at the point of release.
    /// </summary>
    public class InputState
    {
        public KeyboardState CurrentKeyboardState;
        public GamePadState CurrentGamePadState;
        public MouseState CurrentMouseState;

        public KeyboardState LastKeyboardState;
        public GamePadState LastGamePadState;
        public MouseState LastMouseState;

        public readonly List<GestureSample> Gestures = new List<GestureSample>();

        /// <summary>
        /// Reads the latest state of the keyboard, gamepad, mouse and touch gestures.
        /// </summary>
        public void Update()
        {
            LastKeyboardState = CurrentKeyboardState;
            LastGamePadState = CurrentGamePadState;
            LastMouseState = CurrentMouseState;

            CurrentKeyboardState = Keyboard.GetState();
            CurrentGamePadState = GamePad.GetState(PlayerIndex.One);
            CurrentMouseState = Mouse.GetState();

            Gestures.Clear();
            while (TouchPanel.IsGestureAvailable)
            {
                Gestures.Add(TouchPanel.ReadGesture());
            }

            if (CurrentMouseState.LeftButton == ButtonState.Released &&
                LastMouseState.LeftButton == ButtonState.Pressed)
            {
                Vector2 position = new Vector2(CurrentMouseState.X, CurrentMouseState.Y);
                Gestures.Add(new GestureSample(GestureType.Tap, TimeSpan.Zero, position,
                                               Vector2.Zero, Vector2.Zero, Vector2.Zero));
            }
        }

        /// <summary>
        /// Checks for a "pause the game" input action: a new press of Escape or of the
        /// gamepad's Back button. The controlling player is not used; any player counts.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            return (CurrentKeyboardState.IsKeyDown(Keys.Escape) && LastKeyboardState.IsKeyUp(Keys.Escape)) ||
                   (CurrentGamePadState.IsButtonDown(Buttons.Back) && LastGamePadState.IsButtonUp(Buttons.Back));
        }
    }
}
