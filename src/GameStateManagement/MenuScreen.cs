using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStateManagement
{
    /// <summary>
    /// Base class for screens that contain a menu of options. An entry is selected
    /// by a tap inside its rectangle.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        List<MenuEntry> menuEntries = new List<MenuEntry>();

        /// <summary>
        /// Gets the list of menu entries, so derived classes can add
        /// or change the menu contents.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        /// <summary>
        /// Constructor. Menu screens want Tap gestures.
        /// </summary>
        public MenuScreen(string menuTitle)
        {
            EnabledGestures = GestureType.Tap;
        }

        /// <summary>
        /// Selects every entry whose rectangle holds a tap.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            foreach (GestureSample gesture in input.Gestures)
            {
                if (gesture.GestureType != GestureType.Tap)
                    continue;

                Point tapLocation = new Point((int)gesture.Position.X, (int)gesture.Position.Y);

                // Handlers change the entries and the screens, so work on a copy.
                foreach (MenuEntry menuEntry in menuEntries.ToArray())
                {
                    Rectangle bounds = new Rectangle((int)menuEntry.Position.X, (int)menuEntry.Position.Y,
                                                     menuEntry.GetWidth(this), menuEntry.GetHeight(this));

                    if (bounds.Contains(tapLocation))
                    {
                        menuEntry.OnSelectEntry(PlayerIndex.One);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the menu entries.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            foreach (MenuEntry menuEntry in menuEntries)
            {
                menuEntry.Update(this, false, gameTime);
            }
        }

        /// <summary>
        /// Draws the menu entries.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            foreach (MenuEntry menuEntry in menuEntries)
            {
                menuEntry.Draw(this, false, gameTime);
            }

            spriteBatch.End();
        }
    }
}
