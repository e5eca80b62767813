/*
 * Watches a play session for end conditions and switches to the end screen after a short delay.
 * While the game runs, Update declares a loss when player one's life is zero or any gift stands on
 * a door block. endGameWin and endGameLost record the outcome once and start a 3- or 1-second
 * countdown. When the countdown runs out, Update replaces all game components with a
 * ComponentTheEnd carrying the message.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace WindowsGame20110420
{
    class GameMode : Microsoft.Xna.Framework.DrawableGameComponent
    {
        /// <summary>
        /// The first endGameWin or endGameLost call decides the outcome; later calls are ignored
        /// while this is set.
        /// </summary>
        private bool endGame = false;
        private bool win = false;
        string whyLost = "";

        double timeToEndScreen = 0;

        public GameMode(Game1 game)
            : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            Game1 game = Game as Game1;
            
            if (this.endGame) 
            {
                if (0 < this.timeToEndScreen)
                {
                    this.timeToEndScreen -= gameTime.ElapsedGameTime.TotalSeconds;
                }
                else
                {
                    // Components.Clear in the handlers removes this component too, so the handler
                    // runs once.
                    if (this.win)
                    {
                        this.onEndGameWin();
                    }
                    else
                    {
                        this.onEndGameLost(this.whyLost);
                    }
                }
            }
            else
            {
                if(game.play.playerOne.life == 0)
                {
                    this.endGameLost("You Die");
                    // Returning skips base.Update for this frame.
                    return;
                }

                foreach(Gift gift in game.play.gifts)
                {
                    // The gift's position is floored to the block it stands on.
                    if(game.play.arena.getBlock(gift.position.X, gift.position.Y).is_door)
                    {
                        this.endGameLost("Gift have been stolen");
                        return;
                    }
                }

            }
            
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            Game1 game = this.Game as Game1;

            if(endGame && win)
            {
                SpriteBatch spritebatch = new SpriteBatch(this.Game.GraphicsDevice);
                spritebatch.Begin();

                string str = "Level Complited";

                spritebatch.DrawString(
                    game.font, str,
                        new Vector2(
                            this.Game.GraphicsDevice.Viewport.Width / 2 - game.font.MeasureString(str).X / 2.0f,
                            this.Game.GraphicsDevice.Viewport.Height / 4 - game.font.MeasureString(str).Y / 2.0f),
                    Color.Black);

                spritebatch.End();
                spritebatch.Dispose();
            }
            
            // Called every frame, even when nothing was drawn here.
            Common.restore3Dsupport();

            base.Draw(gameTime);
        }

        public void endGameWin()
        {
            if (!endGame)
            {
                endGame = true;
                win = true;
                timeToEndScreen = 3.0;
            }
        }

        public void endGameLost(string why)
        {
            if (!endGame)
            {
                endGame = true;
                win = false;
                timeToEndScreen = 1.0;
                whyLost = why;
            }
        }


        protected virtual void onEndGameWin()
        {
            this.Game.Components.Clear();
            this.Game.Components.Add(new ComponentTheEnd(this.Game, "You win"));
        }

        protected virtual void onEndGameLost(string why)
        {
            this.Game.Components.Clear();
            this.Game.Components.Add(new ComponentTheEnd(this.Game, why));
        }

    }
}
