using Microsoft.Xna.Framework;

namespace Box2D.XNA.BoxRush.Framework
{
    /// <summary>
    /// An event trace that the game registers at start.
    /// </summary>
    public interface IEventTrace
    {
    }

    public class EventTrace : IEventTrace
    {
        public EventTrace(Game game)
        {
        }
    }

    public static class TraceEvents
    {
        static IEventTrace _trace;

        public static void Register(IEventTrace trace)
        {
            _trace = trace;
        }
    }
}
