/*
 * Draws a top-down map of the arena and the players in a screen corner, shown or hidden with the M
 * key. Update compares the keyboard with the state saved from the previous frame, so holding M
 * flips visibility once per press. Draw paints one 10-pixel square per cell from minX to maxX,
 * coloured by the wall and forbidden flags, then a 4-pixel marker per player.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame20110420
{
    class ComponentMiniMap : Microsoft.Xna.Framework.DrawableGameComponent
    {
        KeyboardState pks;

        public ComponentMiniMap(Game1 game)
            : base(game)
        {
            this.pks = Microsoft.Xna.Framework.Input.Keyboard.GetState();
            // Components with a higher DrawOrder are drawn later, so the map lands on top of
            // components with lower values.
            this.DrawOrder = 600;
        }


        public override void Update(GameTime gameTime)
        {
            KeyboardState ks = Keyboard.GetState();

            if(ks.IsKeyDown(Keys.M) && !pks.IsKeyDown(Keys.M))
            {
                // With Visible false the framework stops calling Draw, but Update still runs, so M
                // can bring the map back.
                Visible = !Visible;
            }

            pks = ks;
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            Arena arena = Program.game.play.arena;
            SpriteBatch spritebatch = new SpriteBatch(this.Game.GraphicsDevice);

            spritebatch.Begin();

            for(int x=arena.minX(); x <= arena.maxX(); x++)
            {
                for(int y=arena.minY(); y<=arena.maxY(); y++)
                {
                    Color c = Color.Gray;
                    ArenaBlock block = arena.getBlock(x, y);

                    if(block.is_wall)
                    {
                        c = Color.DarkGreen;
                    }
                    else if(block.is_forbidden)
                    {
                        c = Color.Green;
                    }
                    else
                    {
                        c = Color.LightGreen;
                    }

                    Vector2 xy = realXY2mapXY(x, y);
                    // realXY2mapXY flips y, so the returned point is the cell's bottom-left
                    // corner; moving the top up 10 pixels makes the square cover the cell.
                    spritebatch.Draw(this.Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("white"), new Rectangle((int)Math.Floor(xy.X), (int)Math.Floor(xy.Y)-10, 10, 10), c);
                }
            }

            foreach(Player player in Program.game.play.players)
            {
                Color playerC = Color.Red;

                // Dead players turn pink, but player one stays blue even when dead because that
                // check comes last.
                if(player.life <= 0)
                {
                    playerC = Color.Pink;
                }

                if (player == Program.game.play.playerOne)
                {
                    playerC = Color.Blue;
                }

                Vector2 xy = realXY2mapXY(player.x, player.y);
                spritebatch.Draw(this.Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("white"), new Rectangle((int)Math.Floor(xy.X)-2, (int)Math.Floor(xy.Y)-2, 4, 4), playerC);
            }
            

            spritebatch.End();
            spritebatch.Dispose();

            Common.restore3Dsupport();
            base.Draw(gameTime);
        }

        private Vector2 realXY2mapXY(int x, int y)
        {
            return realXY2mapXY((float)x, (float)y);
        }

        private Vector2 realXY2mapXY(float x, float y)
        {
            // Ten pixels per unit, origin offset 110 from the left and bottom: with a
            // 600-pixel-high scissor rectangle, cell (0,0) maps to (110, 490) and (-10,-10) to
            // (10, 590).
            return new Vector2(110 + x*10.0f, this.Game.GraphicsDevice.ScissorRectangle.Height-110 - y*10.0f);
        }       
    }
}
