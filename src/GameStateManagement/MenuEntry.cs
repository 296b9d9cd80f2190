using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#region Using Statements
using System;

#endregion


namespace GameStateManagement
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that is raised when
    /// the menu entry is selected.
    /// </summary>
    internal class MenuEntry
    {
       
        /// <summary>
        /// Used only when the entry has no texture; the text constructor leaves all three textures
        /// null.
        /// </summary>
        string text;
        /// <summary>
        /// Tracks a fading selection effect on the entry.
        /// </summary>
        /// <remarks>
        /// The entries transition out of the selection effect when they are deselected.
        /// </remarks>
        float selectionFade;

        /// <summary>
        /// The position at which the entry is drawn. This is set by the MenuScreen
        /// each frame in Update.
        /// </summary>
        Vector2 position;
        /// <summary>
        /// Normal texture of the menu entry
        /// </summary>
        private Texture2D m_texNormal;
        /// <summary>
        /// Texture when the menu entry is selected.
        /// </summary>
        private Texture2D m_texSelected;

        /// <summary>
        /// Texture of the menu entry on the screen
        /// </summary>
        private Texture2D m_texActive;

        private SpriteBatch spriteBatch;

        private Color m_color;

        private int tag;




        /// <summary>
        /// Gets or sets the text of this menu entry.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Gets or sets the position at which to draw this menu entry.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        // selected
        public event EventHandler<PlayerIndexEventArgs> Selected;

        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            // The selected image stays active after this until SetDeSelectedTexture or
            // UpDateTexture puts the normal one back. For a text entry both are null, so it keeps
            // drawing text.
            m_texActive = m_texSelected;
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        /// <summary>
        /// Scale passed to DrawString, so 0.8 draws text at 80% of the font's size. It has no
        /// effect on image entries.
        /// </summary>
        private float mFontSize = 0.8f;

        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public MenuEntry(string text, Color color )
        {
            this.text = text;
            m_color = color;
        }

        public int Tag
        {
            get { return tag; }

            set { tag = value;  }
        }




        /// <summary>
        /// Constructor for Single player menu entries
        /// </summary>
        /// <param name="filenameNormal">Texture displayed normally</param>
        /// <param name="filenameOnSelected">Texture displayed on selection</param>
        public MenuEntry(string filenameNormal, string filenameOnSelected,GameScreen screen)
        {
            m_texNormal = screen.Load<Texture2D>(filenameNormal);
            m_texSelected = screen.Load<Texture2D>(filenameOnSelected);
             m_texActive = m_texNormal;
            // m_color tints only text; images are drawn with the colour built in Draw.
            m_color = Color.White;
        }

        /// <summary>
        /// Makes "normal" texture as "selected" and vice versa
        /// </summary>
        public void SetSelectedTexture()
        {
            // Swaps the two images and shows the new normal one, which is the former selected
            // image. Calling it twice restores the original pair.
            Texture2D temp = m_texNormal;
            m_texNormal = m_texSelected;
            m_texSelected = temp;
            m_texActive = m_texNormal;
        }
        public void UpDateTexture()
        {
            m_texActive = m_texNormal;
        }
        public void SetDeSelectedTexture()
        {
            m_texActive = m_texNormal;
        }

        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            isSelected = false;
            // When the menu selection changes, entries gradually fade between
            // their selected and deselected appearance, rather than instantly
            // popping to the new state.
          float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;
           
            // fadeSpeed is 4 per second, so a full fade between 0 and 1 takes 0.25 s; a 1/60 s
            // frame moves it by about 0.067. The clamps keep selectionFade within 0 to 1.
            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }
        /// <summary>
        /// For setting the font .
        /// </summary>
        /// <param name="size"></param>
        public void setFont( float size)
        {
            mFontSize = size;
        }

        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// 
        /// </summary>
        public virtual void Draw(MenuScreen screen, bool isSelected,
                                 GameTime gameTime)
        {
            isSelected = false;
            Color color = Color.White;

            // Multiplying a Color by 0.9 scales all four channels, alpha included, so White
            // becomes about (230,230,230,230). This colour is used only for image entries.
            color = new Color(color.R, color.G, color.B) * 0.9f;
            // Draw text, centered on the middle of each line.
            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.Font;
            // The origin makes position the vertical middle of a text line. Images are drawn with
            // position as their top-left corner.
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);

            // An image entry never draws its text, even if Text is set.
            if (m_texActive != null)
            {
                spriteBatch.Draw(m_texActive, position, color);
                return;
            }
            spriteBatch.DrawString(font, text, position, m_color,0.0f,
                               origin,mFontSize, SpriteEffects.None, 0.0f);
        }

        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            // Height follows the active image, so it can change when the selected image differs in
            // size from the normal one.
            if (m_texActive != null)
                return m_texActive.Height;
            
            return screen.ScreenManager.Font.LineSpacing;
        }
        /// <summary>
        /// The width of the menu entry
        /// </summary>
        /// <param name="screen"></param>
        /// <returns></returns>
        public virtual int GetWidth(MenuScreen screen)
        {
       
            // Text width is measured at full size; mFontSize is not applied here.
            if (m_texActive != null)
                return m_texActive.Width;

            return (int)screen.ScreenManager.Font.MeasureString(Text).X;
        }
    }
}
