/*
 * Holds a player's position, heading, movement intent, life and score, and moves it each frame.
 * update moves x and y forward by go along heading xy and sideways by goTurn, saving the previous
 * position so backupRestore can undo the step. shot asks the play session who was hit, subLife
 * takes a life, and kill spawns 256 BloodDrop components.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace WindowsGame20110420
{
    abstract public class Player
    {
        public float x, y;
        public float z = 0.5f;

        /// <summary>
        /// Clamped to [0, π] in update.
        /// </summary>
        public float lz = (float)(Math.PI/2.0);
        public float xy;

        public int goTurn = 0;
        public int go = 2;

        public double dietime = 0.0;
        public uint life = 2;
        public double lastHitTime = 0;

        public int score = 0;
        
        private float lastX, lastY;
        

        abstract public Model getModel();
        public virtual float getSpeed()
        {
            return 1.0f;
        }

        public virtual void update(GameTime gameTime)
        {
            if(life <= 0)
            {
                return;
            }

            lastX = x;
            lastY = y;

            // Distance this frame is speed times elapsed milliseconds over 1000; at 16 ms, speed 1
            // and go 2, the step is 0.032 units.
            float speed = getSpeed()*gameTime.ElapsedGameTime.Milliseconds*0.001f;

            if(go != 0 && goTurn != 0)
            {
                // Moving forward and sideways together scales speed by 0.7, close to 1/√2.
                speed *= 0.7f;
            }
            

            // Heading xy is measured from +y towards +x: xy = 0 moves along +y, and π/2 along +x;
            // goTurn = 1 at xy = 0 moves along +x.
            x += go * speed * (float)Math.Sin(xy);
            y += go * speed * (float)Math.Cos(xy);

            x += goTurn * speed * (float)Math.Cos(xy);
            y -= goTurn * speed * (float)Math.Sin(xy);

            if(lz < 0)
            {
                lz = 0;
            }

            if(Math.PI < lz)
            {
                lz = MathHelper.Pi;
            }
        }

        public void backupRestore()
        {
            this.x = this.lastX;
            this.y = this.lastY;
        }

        public void subLife(Player killer)
        {
            // life is unsigned, so this guard stops a hit at zero from wrapping it to a huge
            // value.
            if (0 < life)
            {
                this.life--;

                if(this.life <= 0)
                {
                    this.kill(killer);
                }

                this.lastHitTime = Game1.gameTime.TotalGameTime.TotalMilliseconds;
            }
        }

        public int getX()
        {
            return (int)Math.Floor(this.x);
        }

        public int getY()
        {
            return (int)Math.Floor(this.y);
        }

        public int getZ()
        {
            return (int)Math.Floor(this.z);
        }

        public void kill(Player killer)
        {
            this.life = 0;
            this.dietime = Game1.gameTime.TotalGameTime.TotalMilliseconds;

            for(int i=0; i < 256; i++)
            {
                Program.game.Components.Add(new BloodDrop(this, killer));
            }
        }

        public void shot()
        {
            Player hitted = Program.game.play.getPlayerShotedBy(this);
            if(hitted != null)
            {
                hitted.subLife(this);

                // Score counts only the hit that brings life to zero.
                if(hitted.life == 0)
                {
                    score++;
                }
            }
        }
    }
}
