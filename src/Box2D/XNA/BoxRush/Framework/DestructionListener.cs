namespace Box2D.XNA.BoxRush.Framework
{
    public class DestructionListener : IDestructionListener
    {
        public PhysicsHelper physicsHelper;

        #region IDestructionListener Members

        public void SayGoodbye(Fixture fixture)
        {

        }

        /// <summary>
        /// Box2D calls this when a joint is destroyed implicitly, such as along with its body.
        /// physicsHelper must be set before that happens.
        /// </summary>
        public void SayGoodbye(Joint joint)
        {
            // A destroyed mouse joint is only cleared here. All other joints go to JointDestroyed.
            if(physicsHelper._mouseJoint == joint)
            {
                physicsHelper._mouseJoint = null;
            }
            else
            {
                physicsHelper.JointDestroyed(joint);
            }
        }

        #endregion
    }
}
