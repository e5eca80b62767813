/*
 * Shows a full-screen card with a square image, a caption along the bottom and a "Press Space to
 * continue" hint in the top-right corner. Update polls the keyboard and acts only on the frame
 * where Space goes from up to down. On that frame it asks the game's arcade stage manager for the
 * next stage and activates it.
 */
namespace WindowsGame20110420
{
     using Microsoft.Xna.Framework;
     using Microsoft.Xna.Framework.Graphics;
     using Microsoft.Xna.Framework.Input;

    internal class ComponentArcadeImage : DrawableGameComponent
    {
        Texture2D tex;
        string str;
        private KeyboardState lastKeyboardState;
        public ComponentArcadeImage(Game1 game, Texture2D texture, string text) : base(game)
        {
            tex = texture;
            str = text;
            // Seeding the previous state here means a Space key already held when the card appears
            // does not count as a new press.
            lastKeyboardState = Keyboard.GetState();
        }
        public override void Update(GameTime gameTime)
        {
            KeyboardState currentKeyboardState = Keyboard.GetState();

            if (currentKeyboardState.IsKeyDown(Keys.Space) &&
                lastKeyboardState.IsKeyDown(Keys.Space) == false)
            {
                // Returns before saving the current state and before base.Update runs.
                Program.game.arcadeStageManager.Next().active();
                return;
            }
            else
                lastKeyboardState = currentKeyboardState;

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            Game.GraphicsDevice.Clear(Color.Black);
            Game1 g = Game as Game1;
            SpriteBatch batch = new SpriteBatch(Game.GraphicsDevice);
            batch.Begin();
            Rectangle r = new Rectangle(0, 0, g.GraphicsDevice.Viewport.Width, g.GraphicsDevice.Viewport.Height);
            // Reserves a 30 px strip for the caption and centres a square image above it. For an
            // 800x600 viewport the height becomes 570, X becomes (800-570)/2 = 115 and the width
            // becomes 570.
            r.Height -= 30;
            r.X = (r.Width - r.Height) / 2;
            r.Width = r.Height;
            batch.Draw(tex, r, Color.White);
            batch.DrawString(g.font, str, new Vector2(g.GraphicsDevice.Viewport.Width / 2 - g.font.MeasureString(str).X / 2, g.GraphicsDevice.Viewport.Height - 30), Color.Gray);
            string hint = "Press Space";
            batch.DrawString(g.font, hint, new Vector2(g.GraphicsDevice.Viewport.Width - g.font.MeasureString(hint).X - 10, 0), Color.Gray);
            hint = "to continue";
            batch.DrawString(g.font, hint, new Vector2(g.GraphicsDevice.Viewport.Width - g.font.MeasureString(hint).X - 10, g.font.MeasureString(hint).Y), Color.Gray);
            batch.End();
            batch.Dispose();
            // Called after the batch has ended, because SpriteBatch changes the device's blend,
            // depth and sampler states.
            Common.restore3Dsupport();
            base.Draw(gameTime);
        }
    }
}
