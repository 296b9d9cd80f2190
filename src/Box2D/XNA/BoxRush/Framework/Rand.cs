using System;

namespace Box2D.XNA.BoxRush.Framework
{
    public class Rand
    {
        public static int RAND_LIMIT = 32767;
        /// <summary>
        /// The fixed seed makes every run produce the same sequence.
        /// </summary>
        public static Random rand = new Random(787295981);

        /// <summary>
        /// Random number in range [-1,1]
        /// </summary>
        /// <returns></returns>
        public static float RandomFloat()
        {
            // Maps NextDouble's [0,1) onto [-1,1), e.g. 0.25 becomes -0.5.
            float r = (float)(rand.NextDouble() * 2.0 - 1.0);
            return r;
        }

        /// <summary>
        /// Random floating point number in range [lo, hi]
        /// </summary>
        /// <param name="lo"></param>
        /// <param name="hi"></param>
        /// <returns></returns>
        public static float RandomFloat(float lo, float hi)
        {
            float r = (float)rand.NextDouble();
            // Scales [0,1) onto lo..hi: lo=2, hi=6, r=0.5 gives 4.
            r = (hi - lo) * r + lo;
            return r;
        }
    }
}
