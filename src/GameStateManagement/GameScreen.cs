using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStateManagement
{
    /// <summary>
    /// A screen is a single layer that has update and draw logic, and which
    /// can be combined with other layers to build up a complex menu system.
    /// Screens show at once and leave at once, with no transition.
    /// </summary>
    public abstract class GameScreen
    {
        /// <summary>
        /// A popup sits over other screens without covering them.
        /// </summary>
        public bool IsPopup
        {
            get { return isPopup; }
            protected set { isPopup = value; }
        }

        bool isPopup = false;

        /// <summary>
        /// Gets or sets the screen state. Popups pause the game screen beneath them.
        /// </summary>
        public ScreenState ScreenState
        {
            get { return screenState; }
            set { screenState = value; }
        }

        ScreenState screenState = ScreenState.Active;

        /// <summary>
        /// Screens have no transition time, so a screen is always fully shown.
        /// </summary>
        public float TransitionAlpha
        {
            get { return 1f; }
        }

        /// <summary>
        /// Gets the manager that this screen belongs to.
        /// </summary>
        public ScreenManager ScreenManager
        {
            get { return screenManager; }
            internal set { screenManager = value; }
        }

        ScreenManager screenManager;

        /// <summary>
        /// The gestures the screen is interested in; the screen manager hands those of
        /// the top screen to the TouchPanel.
        /// </summary>
        public GestureType EnabledGestures
        {
            get { return enabledGestures; }
            protected set { enabledGestures = value; }
        }

        GestureType enabledGestures = GestureType.None;

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public virtual void LoadContent() { }

        /// <summary>
        /// Unload content for the screen.
        /// </summary>
        public virtual void UnloadContent() { }

        /// <summary>
        /// Allows the screen to run logic, such as updating the physics world. This is
        /// called only while the screen is not paused.
        /// </summary>
        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) { }

        /// <summary>
        /// Allows the screen to handle user input. This is only called for the topmost
        /// screen that is not paused.
        /// </summary>
        public virtual void HandleInput(InputState input) { }

        /// <summary>
        /// This is called when the screen should draw itself.
        /// </summary>
        public virtual void Draw(GameTime gameTime) { }

        /// <summary>
        /// Takes the screen off the screen manager at once.
        /// </summary>
        public void ExitScreen()
        {
            ScreenManager.RemoveScreen(this);
        }

        /// <summary>
        /// Loads an asset through the game's content manager.
        /// </summary>
        public T Load<T>(string assetName)
        {
            return ScreenManager.Game.Content.Load<T>(assetName);
        }
    }
}
