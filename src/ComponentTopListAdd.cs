/*
 * Shows the score of the finished game and lets the player type a nickname, which is then saved as
 * a top-list record or dropped. Update compares the keyboard against the previous frame's state so
 * each key acts once per press. It handles at most one key per frame, in the order of its else-if
 * chain. Enter inserts the record and replaces every game component with the top list, while
 * Escape replaces them with the main menu. Draw only renders the score and the nickname with a
 * blinking cursor, then restores 3D render state.
 */
using System;
using System.Collections.Generic;

using System.Data.Common;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame20110420
{
    class ComponentTopListAdd : DrawableGameComponent
    {
        /// <summary>
        /// Read at construction, so a key still held from the previous screen, such as Enter, does
        /// not count as a new press on the first frame.
        /// </summary>
        KeyboardState keyPrevState = Keyboard.GetState();
        /// <summary>
        /// Static and shared by all instances. Each new entry screen starts with the last name
        /// saved, or with the placeholder if none was saved yet in this process.
        /// </summary>
        private static string lastUsername = "unknown";
        private string username = ComponentTopListAdd.lastUsername;
        /// <summary>
        /// Arena id written into the record.
        /// </summary>
        private int area_id;

        public ComponentTopListAdd(Game1 game, int area_id):base(game)
        {
            this.area_id = area_id;
        }

        public override void Update(GameTime gameTime)
        {
            Game1 self = (Game1)this.Game;

            // The score is read from player one of the current play on each update and inserted as
            // text.
            string score = self.play.playerOne.score.ToString();
            KeyboardState keyCurrState = Keyboard.GetState();
            // A press counts only on the frame the key goes down. Holding it does not repeat.
            if (keyCurrState.IsKeyDown(Keys.Enter)
                && false == keyPrevState.IsKeyDown(Keys.Enter))
            {
                // Single quotes in the name and the date text are doubled so each stays one SQL
                // string literal. The date is stored in the invariant culture, which the top list
                // reads it back with.
                Db.I.exec("INSERT INTO records ( username, score, a_time, area_id ) VALUES ('" + username.Replace("'", "''") + "', '" + score + "', '" + DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace("'", "''") + "', '" + area_id.ToString() + "' )").Dispose();
                // The name is remembered only on save, not when leaving with Escape.
                lastUsername = username;
                // Clearing every component ends this screen, leaving the new top list as the only
                // component.
                this.Game.Components.Clear();
                this.Game.Components.Add(new ComponentTopList(self));
            }else if(keyCurrState.IsKeyDown(Keys.Escape)
                && false == keyPrevState.IsKeyDown(Keys.Escape))
            {
                this.Game.Components.Clear();
                // Escape goes to the main menu and discards the typed name without writing a
                // record.
                this.Game.Components.Add(new ComponentMenuMain(self));
            }
            else if (keyCurrState.IsKeyDown(Keys.Back)
                && false == keyPrevState.IsKeyDown(Keys.Back))
            {
                // Backspace on an empty name does nothing.
                if(0 < username.Length)
                    username = username.Substring(0, username.Length - 1);
            }
            else if (keyCurrState.IsKeyDown(Keys.A)
                && false == keyPrevState.IsKeyDown(Keys.A))
            {
                // Only letters A to Z are accepted, always as capitals. If several keys go down on
                // the same frame, only the first in this chain is taken and the others are lost,
                // because keyPrevState is updated below.
                username += "A";
            }
            else if (keyCurrState.IsKeyDown(Keys.B)
                && false == keyPrevState.IsKeyDown(Keys.B))
            {
                username += "B";
            }
            else if (keyCurrState.IsKeyDown(Keys.C)
                && false == keyPrevState.IsKeyDown(Keys.C))
            {
                username += "C";
            }
            else if(keyCurrState.IsKeyDown(Keys.D)
                && false == keyPrevState.IsKeyDown(Keys.D))
            {
                username += "D";
            }
            else if(keyCurrState.IsKeyDown(Keys.E)
                && false == keyPrevState.IsKeyDown(Keys.E))
            {
                username += "E";
            }
            else if(keyCurrState.IsKeyDown(Keys.F)
                && false == keyPrevState.IsKeyDown(Keys.F))
            {
                username += "F";
            }
            else if(keyCurrState.IsKeyDown(Keys.G)
                && false == keyPrevState.IsKeyDown(Keys.G))
            {
                username += "G";
            }
            else if(keyCurrState.IsKeyDown(Keys.H)
                && false == keyPrevState.IsKeyDown(Keys.H))
            {
                username += "H";
            }
            else if(keyCurrState.IsKeyDown(Keys.I)
                && false == keyPrevState.IsKeyDown(Keys.I))
            {
                username += "I";
            }
            else if(keyCurrState.IsKeyDown(Keys.J)
                && false == keyPrevState.IsKeyDown(Keys.J))
            {
                username += "J";
            }
            else if(keyCurrState.IsKeyDown(Keys.K)
                && false == keyPrevState.IsKeyDown(Keys.K))
            {
                username += "K";
            }
            else if (keyCurrState.IsKeyDown(Keys.L)
                && false == keyPrevState.IsKeyDown(Keys.L))
            {
                username += "L";
            }
            else if (keyCurrState.IsKeyDown(Keys.M)
                && false == keyPrevState.IsKeyDown(Keys.M))
            {
                username += "M";
            }
            else if (keyCurrState.IsKeyDown(Keys.N)
                && false == keyPrevState.IsKeyDown(Keys.N))
            {
                username += "N";
            }
            else if (keyCurrState.IsKeyDown(Keys.O)
                && false == keyPrevState.IsKeyDown(Keys.O))
            {
                username += "O";
            }
            else if (keyCurrState.IsKeyDown(Keys.P)
                && false == keyPrevState.IsKeyDown(Keys.P))
            {
                username += "P";
            }
            else if (keyCurrState.IsKeyDown(Keys.R)
                && false == keyPrevState.IsKeyDown(Keys.R))
            {
                username += "R";
            }
            else if (keyCurrState.IsKeyDown(Keys.S)
                && false == keyPrevState.IsKeyDown(Keys.S))
            {
                username += "S";
            }
            else if (keyCurrState.IsKeyDown(Keys.T)
                && false == keyPrevState.IsKeyDown(Keys.T))
            {
                username += "T";
            }
            else if (keyCurrState.IsKeyDown(Keys.Q)
                && false == keyPrevState.IsKeyDown(Keys.Q))
            {
                username += "Q";
            }
            else if (keyCurrState.IsKeyDown(Keys.U)
                && false == keyPrevState.IsKeyDown(Keys.U))
            {
                username += "U";
            }
            else if (keyCurrState.IsKeyDown(Keys.V)
                && false == keyPrevState.IsKeyDown(Keys.V))
            {
                username += "V";
            }
            else if (keyCurrState.IsKeyDown(Keys.W)
                && false == keyPrevState.IsKeyDown(Keys.W))
            {
                username += "W";
            }
            else if (keyCurrState.IsKeyDown(Keys.X)
                && false == keyPrevState.IsKeyDown(Keys.X))
            {
                username += "X";
            }
            else if (keyCurrState.IsKeyDown(Keys.Y)
                && false == keyPrevState.IsKeyDown(Keys.Y))
            {
                username += "Y";
            }
            else if (keyCurrState.IsKeyDown(Keys.Z)
                && false == keyPrevState.IsKeyDown(Keys.Z))
            {
                username += "Z";
            }

            // Stored after handling so the next frame can tell new presses from held keys.
            keyPrevState = keyCurrState;

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            Game1 self = (Game1)this.Game;

            // A sprite batch is created and disposed within each Draw call.
            SpriteBatch mSpriteBatch = new SpriteBatch(this.Game.GraphicsDevice);

            this.Game.GraphicsDevice.Clear(Color.Black);

            mSpriteBatch.Begin();

            string text = "Top List";
            // The title is centred with x = width/2 - text width/2. For example, on an 800-wide
            // viewport with text 120 wide, x = 400 - 60 = 340.
            mSpriteBatch.DrawString(Program.game.font, text, new Vector2(self.GraphicsDevice.Viewport.Width / 2 - self.font.MeasureString(text).X / 2, 60), Color.Gray);

            text = "Your result: " + self.play.playerOne.score.ToString();
            mSpriteBatch.DrawString(Program.game.font, text, new Vector2(10, 100), Color.Gray);
            
            text = "Your nick: "+username;
            // Milliseconds is the 0 to 999 part of the total time, so the underscore shows for the
            // first 250 ms of each half second.
            if (gameTime.TotalGameTime.Milliseconds % 500 < 250)
            {
                text += "_";
            }

            mSpriteBatch.DrawString(Program.game.font, text, new Vector2(10, 120), Color.Gray);

            mSpriteBatch.End();
            mSpriteBatch.Dispose();

            //restore 3D support
            Common.restore3Dsupport();

            base.Draw(gameTime);
        }
    

    }
}
