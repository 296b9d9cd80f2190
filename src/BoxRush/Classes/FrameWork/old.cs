/*
 * A game component that adds nothing of its own: Initialize and Update only call the base
 * versions, so adding it to a game changes no behaviour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace BoxRush.Classes.FrameWork
{
    public class old : Microsoft.Xna.Framework.GameComponent
    {
        public old(Microsoft.Xna.Framework.Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
