/*
 * Spawns enemies into the play session at random intervals that shorten over time, up to an
 * optional cap. Each Update subtracts elapsed seconds from a countdown; once it goes negative and
 * the cap allows, it adds an enemy and draws the next delay.
 */
using System;
using Microsoft.Xna.Framework;

namespace WindowsGame20110420
{
    class EnemysGenerator : Microsoft.Xna.Framework.DrawableGameComponent
    {
        /// <summary>
        /// Zero means no cap.
        /// </summary>
        uint max_enemys = 0;
        uint enemys_num = 0;

        double maxEnemyTimeDaylay = 4;
        double timeToNextEnemy = 0.1f;

        public EnemysGenerator(Game1 game, uint max_enemys = 0)
            : base(game)
        {
            this.max_enemys = max_enemys;
        }

        public override void Update(GameTime gameTime)
        {
            timeToNextEnemy -= gameTime.ElapsedGameTime.TotalSeconds;

            if(timeToNextEnemy < 0)
            {
                if (max_enemys == 0 || enemys_num < max_enemys)
                {
                    timeToNextEnemy = Common.random.NextDouble() * maxEnemyTimeDaylay;
                    // The next delay is a random fraction of a maximum that shrinks 1% per spawn:
                    // 4, 3.96, 3.92, and about 1.46 seconds after 100 spawns.
                    maxEnemyTimeDaylay *= 0.99d;

                    Program.game.play.addPlayer(this.getRandomEnemy());
                    enemys_num++;
                }
            }


            base.Update(gameTime);
        }

        /// <summary>
        /// Picks a hunter or a thief from Common.random.Next(2).
        /// </summary>
        virtual protected Player getRandomEnemy()
        {
            switch(Common.random.Next(2))
            {
                case 0:
                    return new PlayerHunter();
                case 1:
                    return new PlayerThief();
                default:
                    throw new Exception("something is wrong with number of possible enemys");
            }
        }
    }
}
