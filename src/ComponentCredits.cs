/*
 * Scrolls a fixed list of text lines up the screen at 100 px per second, with one line every 40
 * px, each centred horizontally. The field t collects elapsed seconds in Update, and Draw uses it
 * to place the lines. The game returns to the main menu when the last line has scrolled past the
 * top, or at once when Escape is pressed.
 */
namespace WindowsGame20110420
{
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    internal class ComponentCredits : MyDrawableGameComponent
    {
        List<string> lines = new List<string>();
        /// <summary>
        /// Seconds since the component was created. Both the end test in Update and the y positions
        /// in Draw are derived from it.
        /// </summary>
        double t = 0;

        public ComponentCredits(Game1 game) : base(game)
        {
            lines.Add("Design by:");
            lines.Add("Lovely Hanibal");
            lines.Add("Lovely Hanibal");

            // Empty strings are blank 40 px rows that separate the sections.
            lines.Add("");

            lines.Add("Code by:");
            lines.Add("Lovely Hanibal");
            lines.Add("Lovely Hanibal");
            lines.Add("Lovely Hanibal");

            lines.Add("");

            lines.Add("Graphics by:");
            lines.Add("Lovely Hanibal");
            lines.Add("Lovely Hanibal");
            lines.Add("Lovely Hanibal");

            lines.Add("");

            lines.Add("Beta test by:");
            lines.Add("Lovely Hanibal");
            lines.Add("Lovely Hanibal");
            lines.Add("Lovely Hanibal");
            lines.Add("Lovely Hanibal");

            lines.Add("");

            lines.Add("Music by:");
            lines.Add("Was there any music ?");

            lines.Add("");

            lines.Add("Level design by:");
            lines.Add("Lovely Hanibal");
            lines.Add("Lovely Hanibal");

            lines.Add("");

            lines.Add("Specjal effects by:");
            lines.Add("Lovely Hanibal");
            lines.Add("Lovely Hanibal");

            lines.Add("");

            lines.Add("Specjal thanks to:");
            lines.Add("Everybody who watch it.");

            lines.Add("");
            lines.Add("THE END");
        }
        public override void Update(GameTime gameTime)
        {
            Game1 g = Game as Game1;

            t += gameTime.ElapsedGameTime.TotalSeconds;

            // The last line is drawn at y = height + 40*Count - 100*t, so this fires once its top
            // passes the top edge. With 35 lines and a 600 px viewport: 600 + 1400 = 2000, which
            // gives t > 20 s.
            if (g.GraphicsDevice.Viewport.Height + 40 * lines.Count - 100 * t < 0)
                g.startMainMenu();

            base.Update(gameTime);
        }
        public override void OnKeyDown(Keys key)
        {
            // Escape skips the rest of the scroll.
            if (key == Keys.Escape)
                (Game as Game1).startMainMenu();
            base.OnKeyDown(key);
        }
        public override void Draw(GameTime gameTime)
        {
            Game.GraphicsDevice.Clear(Color.Black);
            Game1 g = Game as Game1;
            SpriteBatch batch = new SpriteBatch(Game.GraphicsDevice);
            int off = 0;

            batch.Begin();
            foreach (string l in lines)
            {
                // The offset is added before drawing, so even the first line starts 40 px below
                // the bottom edge and scrolls in from off-screen.
                off += 40;
                batch.DrawString(g.font, l, new Vector2(g.GraphicsDevice.Viewport.Width / 2 - g.font.MeasureString(l).X / 2, g.GraphicsDevice.Viewport.Height - (float)(100 * t) + off), Color.Gray);
            }
            batch.End();
            batch.Dispose();
            
            Common.restore3Dsupport();
            base.Draw(gameTime);
        }
    }
}
