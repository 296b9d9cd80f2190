/*
 * Counts component updates and turns them into a frame rate each time the summed game time reaches
 * one second, then starts a fresh span.
 */
using System;
using Microsoft.Xna.Framework;

namespace BoxRush.Classes.GameInterface
{
    /// <summary>
    /// Measures frames per second from its updates, over spans of one second.
    /// </summary>
    public class FpsCounter : GameComponent
    {
        int frames;
        TimeSpan elapsed = TimeSpan.Zero;

        public float Fps { get; private set; }

        public FpsCounter(Game game)
            : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            frames++;
            elapsed += gameTime.ElapsedGameTime;

            if (elapsed >= TimeSpan.FromSeconds(1))
            {
                // Dividing by the measured span corrects for overshoot: 61 updates over 1.0167 s
                // give about 60.0.
                Fps = frames / (float)elapsed.TotalSeconds;
                frames = 0;
                elapsed = TimeSpan.Zero;
            }
            base.Update(gameTime);
        }
    }
}
