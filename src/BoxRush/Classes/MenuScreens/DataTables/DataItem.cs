/*
 * Holds one row of strings and draws it over a background texture, placing each string at its own
 * horizontal offset from the row's position.
 */
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BoxRush.Classes.MenuScreens.DataTables
{
    class DataItem
    {
        public List<string> _data = new List<string>();

        public DataItem(List<string> data)
        {
            _data = data;
        }

        public void OnDraw(SpriteBatch spriteBatch, 
            Texture2D tex, SpriteFont font, 
            Vector2 pos, float offset1, float offset2, float offset3)
        {
            spriteBatch.Draw(tex, pos, new Color(1f, 1f, 1f, 1f));
            float offset = offset3;
            float deltaY = 0;
            // A zero offset2 lowers all the text by 20 pixels; for example, pos (100, 50) with
            // offset2 0 draws the strings at y 70.
            if (offset2 == 0) deltaY = 20;
            for (int i = 0; i < _data.Count; i++)
            {
                // The first string uses offset3, the second offset1, and the third and any later
                // strings offset2, all on one line; for example, pos.X 100 with offset3 10 puts
                // the first string at x 110.
                if (i == 1) offset = offset1;
                if (i == 2) offset = offset2;
                spriteBatch.DrawString(font, _data.ElementAt<string>(i),
                       new Vector2(pos.X + offset, pos.Y + deltaY), Color.Purple,
                       0f,
                       new Vector2(0.0f, 0.0f),
                       0.7f,
                       SpriteEffects.None, 0
                       );
                
            }
            
            
        }
    }
}
