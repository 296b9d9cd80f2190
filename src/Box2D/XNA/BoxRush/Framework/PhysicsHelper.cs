using Microsoft.Xna.Framework;

namespace Box2D.XNA.BoxRush.Framework
{
    /// <summary>
    /// Owns the physics world of one game screen. Positions are pixels / 32 in metres with
    /// y growing down the screen, so gravity points down at (0, 10).
    /// </summary>
    public class PhysicsHelper
    {
        World _world;
        DestructionListener _destructionListener;

        /// <summary>
        /// Cleared by the destruction listener when its body goes.
        /// </summary>
        public Joint _mouseJoint;

        public PhysicsHelper()
        {
            _world = new World(new Vector2(0.0f, 10.0f));

            _destructionListener = new DestructionListener();
            _destructionListener.physicsHelper = this;
            _world.DestructionListener = _destructionListener;
        }

        public World getWorld()
        {
            return _world;
        }

        /// <summary>
        /// Called for every joint, other than the mouse joint, that goes with a destroyed body.
        /// </summary>
        public void JointDestroyed(Joint joint)
        {
        }

        /// <summary>
        /// Advances the world by 1 / hz. While paused it advances only for a single step.
        /// </summary>
        public void Step(PhySettings settings)
        {
            float timeStep = settings.hz > 0.0f ? 1.0f / settings.hz : 0.0f;

            if (settings.pause > 0)
            {
                if (settings.singleStep > 0)
                {
                    settings.singleStep = 0;
                }
                else
                {
                    timeStep = 0.0f;
                }
            }

            _world.Step(timeStep, 8, 3);
        }
    }
}
