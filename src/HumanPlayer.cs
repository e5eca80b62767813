/*
 * A player with five lives whose getModel returns null.
 */
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame20110420
{
    class HumanPlayer : Player
    {        
        public HumanPlayer()
        {
            this.life = 5;
        }

        override public Model getModel()
        {
            return null;
        }
    }
}
