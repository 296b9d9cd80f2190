namespace Box2D.XNA.BoxRush.Framework
{
    public class DestructionListener : IDestructionListener
    {
        public PhysicsHelper test;

        #region IDestructionListener Members

        public void SayGoodbye(Fixture fixture)
        {

        }

        /// <summary>
        /// Box2D calls this when a joint is destroyed implicitly, such as along with its body. test
        /// must be set before that happens.
        /// </summary>
        public void SayGoodbye(Joint joint)
        {
            // A destroyed mouse joint is only cleared here. All other joints go to JointDestroyed.
            if(test._mouseJoint == joint)
            {
                test._mouseJoint = null;
            }
            else
            {
                test.JointDestroyed(joint);
            }
        }

        #endregion
    }
}
