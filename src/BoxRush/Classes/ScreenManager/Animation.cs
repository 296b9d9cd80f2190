/*
 * Plays a frame-by-frame sprite animation from textures loaded under numbered asset names.
 * OnUpdateFrame moves a fractional frame counter forward by elapsed time while playing. Draw
 * renders the frame under that counter, centred on Position and turned by Rotation. Play, Pause
 * and Continue set the playing flag between updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BoxRush.Classes.ScreenManager
{
    enum eAnimationType { PlayOnce = 0, PlayOnceAndFade, Repeat, NumTypes };
    class Animation
    {
        #region members
        /// <summary>
        /// Frames per second; at 2, each frame stays for half a second.
        /// </summary>
        public float _speed = 2;

        private int m_iNumTextures;

        private List<Texture2D> m_arrTextures = new List<Texture2D>();
        private float m_fCurrentFrame;
        private Game _refGame;
        public eAnimationType _AnimationType;

        private bool m_bIsPlaying = true;
        private bool m_bAnimationComplete;

        private float m_fRotation;

        private Vector2 m_position = new Vector2(0, 0);
        #endregion

        #region property
        public Vector2 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }
        public float Rotation
        {
            get { return m_fRotation; }
            set { m_fRotation = value; }
        }
        #endregion

        #region functions
        public Animation(Game refGame, string filenamePrefix, int numframes, eAnimationType animType)
        {
            _refGame = refGame;
            // With no game, no frames are loaded and the type stays at its default, PlayOnce.
            if (_refGame == null) return;
            m_iNumTextures = numframes;
            // Asset names are the prefix followed by 1 up to numframes; for example, prefix "walk"
            // with 3 frames loads "walk1", "walk2" and "walk3".
            for (int i = 1; i <= m_iNumTextures; i++)
            {
                Texture2D tex = _refGame.Content.Load<Texture2D>(filenamePrefix + i);
                m_arrTextures.Add(tex);
            }
            _AnimationType = animType;
        }
        public bool isPlaying()
        {
            return m_bIsPlaying;
        }
        public bool isAnimationComplete() { return m_bAnimationComplete; }
        /// <summary>
        /// Restarts at frame 0, but the complete flag keeps its value, and while that flag is set
        /// OnUpdateFrame does not advance.
        /// </summary>
        public void Play()
        {
            m_bIsPlaying = true;
            m_fCurrentFrame = 0;
        }
        public void Continue()
        {
            m_bIsPlaying = true;
        }
        public void Pause()
        {
            m_bIsPlaying = false;
        }
        public void OnUpdateFrame(GameTime gametime)
        {
            if (m_bAnimationComplete || !m_bIsPlaying) return;
            // Milliseconds is the millisecond part of the elapsed time; for example, speed 2 over
            // a 16 ms update adds 2*16/1000 = 0.032 frames.
            m_fCurrentFrame += (_speed * gametime.ElapsedGameTime.Milliseconds / 1000);
            // With 4 frames, a counter of 4.01 has passed the last index 3.
            if ((int)m_fCurrentFrame >= m_arrTextures.Count)
            {
                switch (_AnimationType)
                {
                    case eAnimationType.PlayOnce:
                        // Clamps to the last frame so it stays on screen once play ends; with no
                        // frames it stays at 0, which Draw skips.
                        m_fCurrentFrame = Math.Max(m_arrTextures.Count - 1, 0);
                        m_bAnimationComplete = true; 
                        m_bIsPlaying = false; 
                        break;
                    // Drops any fraction past the end and starts again at the first frame.
                    case eAnimationType.Repeat:
                        m_fCurrentFrame = 0;
                        break;
                }
            }
        }
        public void Draw(SpriteBatch spriteBatch, GameTime gametime)
        {
            // Draws nothing while the counter is at or past the frame count, including when no
            // frames were loaded.
            if ((int)m_fCurrentFrame >= m_arrTextures.Count) return;
            float color = 1f;
            // Half the texture size as origin makes Position the frame's centre and the point
            // Rotation turns about; the white tint leaves texture colours unchanged.
            spriteBatch.Draw(m_arrTextures.ElementAt<Texture2D>((int)m_fCurrentFrame),
                m_position,
                null,
                new Color(color, color, color, color),
                m_fRotation,
              new Vector2(m_arrTextures.ElementAt<Texture2D>((int)m_fCurrentFrame).Width / 2,
                 m_arrTextures.ElementAt<Texture2D>((int)m_fCurrentFrame).Height / 2),
                1f,
                SpriteEffects.None,
                0f
                );
        }
        #endregion
    }
}
