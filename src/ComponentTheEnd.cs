/*
 * Shows a full-screen red end screen with a message and, while continue_option holds, a Continue ?
 * prompt with No and Yes choices. Keys arrive through the OnKeyDown hook of
 * MyDrawableGameComponent, so each press acts once. Left selects Yes and Right selects No. Enter
 * or Space either calls active() on the current arcade stage or returns to the main menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame20110420
{
    class ComponentTheEnd : MyDrawableGameComponent
    {
        /// <summary>
        /// Starts false, so No is selected and Enter goes to the main menu unless Left was pressed
        /// first.
        /// </summary>
        bool do_continue = false;

        private string why = "";
        bool continue_option = true;

        Color col = Color.Red;
        
        public ComponentTheEnd(Game game, string why)
            : base(game as Game1)
        {
            this.col = Color.Red;            
            this.why = why;
        }

        public override void OnKeyDown(Keys key)
        {
            switch(key)
            {
                case Keys.Enter:
                case Keys.Space:
                    if (this.do_continue)
                    {
                        Program.game.arcadeStageManager.Current.active();
                    }
                    else
                    {
                        Program.game.startMainMenu();
                    }
                    break;
                case Keys.Right:
                    this.do_continue = false;
                    break;
                case Keys.Left:
                    this.do_continue = true;
                    break;
                case Keys.Up:
                    break;
            }

            base.OnKeyDown(key);
        }

        public override void Draw(GameTime gameTime)
        {
            Game1 game = this.Game as Game1;
            
            game.GraphicsDevice.Clear(this.col);

            SpriteBatch spritebatch = new SpriteBatch(this.Game.GraphicsDevice);
            spritebatch.Begin();
            // The message is centred horizontally, with its top edge at half the viewport height.
            spritebatch.DrawString(Program.game.font, why, new Vector2(game.GraphicsDevice.Viewport.Width/2 - game.font.MeasureString(why).X/2.0f, game.GraphicsDevice.Viewport.Height/2), Color.Black);


            Color selected = Color.DarkRed;
            Color unselected = Color.Black;

            if(continue_option)
            {
                string str = "Continue ?";
                spritebatch.DrawString(Program.game.font, str, new Vector2(game.GraphicsDevice.Viewport.Width - game.font.MeasureString(str).X-30, game.GraphicsDevice.Viewport.Height - 2*game.font.MeasureString(str).Y), unselected);

                str = "No";
                spritebatch.DrawString(Program.game.font, str, new Vector2(game.GraphicsDevice.Viewport.Width - game.font.MeasureString(str).X-30, game.GraphicsDevice.Viewport.Height - 1*game.font.MeasureString(str).Y), (!this.do_continue)?selected:unselected);

                str = "Yes";
                // Yes is offset from the right edge by the width of "No " plus 60 pixels, so it
                // sits left of No, matching Left selecting it.
                spritebatch.DrawString(Program.game.font, str, new Vector2(game.GraphicsDevice.Viewport.Width - game.font.MeasureString(str).X - game.font.MeasureString("No ").X-60, game.GraphicsDevice.Viewport.Height - 1*game.font.MeasureString(str).Y), (this.do_continue) ? selected : unselected);

            }
            spritebatch.End();
            spritebatch.Dispose();

            base.Draw(gameTime);
        }
    }
}
