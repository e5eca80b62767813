/*
 * An enemy that walks towards player one and, within 0.8 units, shoots and then backs away for
 * 1000 ms. During the push-back period it keeps its heading and go = -1, and the base update moves
 * it.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace WindowsGame20110420
{
    class PlayerHunter : PlayerEnemy    
    {
        Model model;

        double pushBackFor = 0;

        public PlayerHunter()
        {
            this.model = Program.game.Content.Load<Microsoft.Xna.Framework.Graphics.Model>("priest");
        }

        public override void update(GameTime gameTime)
        {
            // pushBackFor counts down in milliseconds; no steering happens until it runs out.
            if(0 < pushBackFor)
            {
               pushBackFor -= gameTime.ElapsedGameTime.TotalMilliseconds; 
            }
            else if(0 < life)
            {
                go = 1;
                double dx = Program.game.play.playerOne.x - x;
                double dy = Program.game.play.playerOne.y - y;
                double a;
                double d = Math.Sqrt(dx * dx + dy * dy);

                if(d < 0.8)
                {
                    shot();
                    // The heading below still points at player one, so go = -1 moves directly
                    // away.
                    go = -1;
                    pushBackFor = 1000;
                }

                dx /= d;
                dy /= d;

                a = Math.Asin(dx);

                if (dy < 0)
                {
                    a = Math.PI - a;
                }

                xy = (float)a;
            }
            
            base.update(gameTime);
        }

        override public Model getModel()
        {
            return this.model;
        }
    }
}
