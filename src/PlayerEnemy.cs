/*
 * Base for computer-controlled players; goAfterTarget points the heading at a target, sets go to 1
 * and returns the distance.
 */
using System;

namespace WindowsGame20110420
{
    abstract public class PlayerEnemy : Player
    {
        public PlayerEnemy()
        {
        }

        protected double goAfterTarget(float tx, float ty)
        {
            double dx = tx - x;
            double dy = ty - y;

            double d = Math.Sqrt(dx*dx + dy*dy);

            go = 1;
            dx /= d;
            dy /= d;
            // Asin of the unit dx gives a heading from +y; when the target is behind (dy < 0) it
            // is mirrored, e.g. straight down gives π.
            double a = Math.Asin(dx);
            if(dy < 0)
            {
                a = Math.PI - a;
            }
            xy = (float)a;

            return d;
        }
    }
}
