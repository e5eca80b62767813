/*
 * Shows a high-score table of up to 20 records, either for all areas or for one area picked with
 * the arrow keys. The area list is read once in the constructor. Every Draw queries the records
 * again and writes username, time and score in three columns. Any key other than Left or Right
 * returns to the main menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Data;

namespace WindowsGame20110420
{
    class ComponentTopList : MyDrawableGameComponent 
    {
        private List<Dictionary<string, string>> areas;
        /// <summary>
        /// -1 means no area filter, so all records are shown; any other value is an index into
        /// areas.
        /// </summary>
        private int currentArea = -1;
        public ComponentTopList(Game1 game)
            : base(game)
        {
            areas = Db.I.getAll("SELECT * FROM areas");
        }

        public override void OnKeyDown(Keys key)
        {
            switch (key)
            {
                // Left stops at -1, so stepping left from the first area goes back to the
                // unfiltered list.
                case Keys.Left: if (-1 < currentArea) currentArea--; break;
                // Right stops at the last index; if areas is empty, currentArea stays -1.
                case Keys.Right: if (currentArea + 1 < areas.Count) currentArea++; break;
                // Up falls through to default, so every key except Left and Right leaves the
                // table.
                case Keys.Up:
                default:
                    Program.game.Components.Clear();
                    Program.game.Components.Add(new ComponentMenuMain(Game as Game1));
                    break;
            }
            base.OnKeyDown(key);
        }

        public override void Draw(GameTime gameTime)
        {
            Game1 game = Game as Game1;
            SpriteBatch spriteBatch = new SpriteBatch(Game.GraphicsDevice);

            Game.GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin();
            string txt = "Top List";
            if (0 <= currentArea) txt += " - " + areas[currentArea]["name"];
            spriteBatch.DrawString(Program.game.font, txt, new Vector2(game.GraphicsDevice.Viewport.Width / 2 - game.font.MeasureString(txt).X / 2, 10), Color.Gray);

            IDataReader reader;
            // Single quotes in the id are doubled so the value stays inside the SQL string
            // literal; a null id becomes an empty string.
            if (0 <= currentArea)
                reader = Db.I.exec("SELECT * FROM records WHERE area_id = '" + (areas[currentArea]["id"] ?? "").Replace("'", "''") + "' ORDER BY score DESC LIMIT 20");
            else reader = Db.I.exec("SELECT * FROM records ORDER BY score DESC LIMIT 20");
            int i = 0;
            while (reader.Read())
            {
                string username = reader.GetString(reader.GetOrdinal("username"));
                int score = reader.GetInt32(reader.GetOrdinal("score"));
                DateTime time = reader.GetDateTime(reader.GetOrdinal("a_time"));
                // Rows start at 50 and sit 25 pixels apart, so the third row (i = 2) is drawn at y
                // 100.
                int yPos = 50 + i * 25;
                Color color = Color.Gray;
                // Odd rows use a second colour to make alternate rows easier to tell apart.
                if (i % 2 == 1) color = Color.DarkGoldenrod;

                txt = username;
                spriteBatch.DrawString(Program.game.font, txt, new Vector2(10, yPos), color);

                txt = time.ToString();
                // The time is centred with x = width / 2 − text width / 2.
                spriteBatch.DrawString(Program.game.font, txt, new Vector2(game.GraphicsDevice.Viewport.Width / 2 - game.font.MeasureString(txt).X / 2, yPos), color);

                txt = score.ToString();
                // The score is right-aligned 10 pixels from the right edge.
                spriteBatch.DrawString(Program.game.font, txt, new Vector2(game.GraphicsDevice.Viewport.Width - game.font.MeasureString(txt).X - 10, yPos), color);
                i++;
            }
            reader.Dispose();

            spriteBatch.End();
            spriteBatch.Dispose();
            Common.restore3Dsupport();
            base.Draw(gameTime);
        }

    }
}
