/*
 * Event arguments that carry the PlayerIndex of the player who raised an event. The value is set
 * in the constructor and only read afterwards.
 */
using Microsoft.Xna.Framework;
using System;

namespace GameStateManagement
{
    class PlayerIndexEventArgs : EventArgs
    {
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        PlayerIndex playerIndex;
        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }
}
