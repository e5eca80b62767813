/*
 * These xUnit tests drive the game through the TestGame helpers. The helpers start the game,
 * advance frames, press keys, read or set fields by name, fetch the active screen and check drawn
 * rectangles. Each test goes through scoreEntry, which empties the records table and opens the
 * score entry screen with a chosen score. The test then presses keys and checks which screen
 * follows, what the records table holds and which top-list rows are drawn.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static WindowsGame20110420.Tests.TestGame;

namespace WindowsGame20110420.Tests
{
    public class TopListTests
    {
        /// <summary>
        /// Score entry after level 3 with the given score, on an empty top list.
        /// </summary>
        static ComponentTopListAdd scoreEntry(int score)
        {
            Game1 game = start();
            // Clearing records makes every test start from an empty top list, so row and record
            // counts are exact.
            Db.I.exec("DELETE FROM records").Dispose();
            new ArcadeStatePlay(3).active();
            // One frame lets the play state take effect before the player's score is written.
            frames(1);
            game.play.playerOne.score = score;
            new ArcadeStateTopListAdd().active();
            frames(1);
            return screen<ComponentTopListAdd>();
        }

        /// <summary>
        /// Whether the top list drew a row at the index (rows are 25 px apart from y = 50).
        /// </summary>
        static bool row(int index)
        {
            // For example, index 2 checks the 100×20 box at (10, 100), in either of the two
            // colours.
            return drawn(new Rectangle(10, 50 + index * 25, 100, 20), System.Drawing.Color.Gray)
                || drawn(new Rectangle(10, 50 + index * 25, 100, 20), System.Drawing.Color.DarkGoldenrod);
        }

        [Fact]
        public void EnterSavesTheTypedNickAndTheTopListShowsIt()
        {
            // Under a culture whose dates the invariant culture reads otherwise, or not at all.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The time check below parses a_time with the invariant culture, so it only passes if
            // the stored time is readable that way even when the current culture is German.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                string last = (string)field(scoreEntry(7), "lastUsername");
                // A, B, Backspace and C leave "AC" appended to the prefilled last nick, and Enter
                // saves it.
                press(Keys.A, Keys.B, Keys.Back, Keys.C, Keys.Enter);
                screen<ComponentTopList>();
                frames(1);
                Assert.True(row(0));
                Assert.False(row(1));

                Dictionary<string, string> record = Assert.Single(Db.I.getAll("SELECT * FROM records"));
                Assert.Equal(last + "AC", record["username"]);
                Assert.Equal("7", record["score"]);
                Assert.Equal(Db.arcadeAreaId.ToString(), record["area_id"]);
                Assert.True((DateTime.Now - DateTime.Parse(record["a_time"], CultureInfo.InvariantCulture)).TotalMinutes < 1);
                // A new entry screen prefills username with the nick saved last.
                Assert.Equal(last + "AC", field(scoreEntry(0), "username"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void EscapeLeavesWithoutSaving()
        {
            scoreEntry(3);
            press(Keys.Escape);
            screen<ComponentMenuMain>();
            Assert.Empty(Db.I.getAll("SELECT * FROM records"));
        }

        [Fact]
        public void BackspaceOnAnEmptyNickDoesNothingAndAQuoteIsSavedAsTyped()
        {
            ComponentTopListAdd entry = scoreEntry(1);
            setField(entry, "username", "");
            press(Keys.Back);
            Assert.Equal("", field(entry, "username"));

            setField(entry, "username", "O'Neil");
            press(Keys.Enter);
            // The apostrophe reaches the database unchanged.
            Assert.Equal("O'Neil", Assert.Single(Db.I.getAll("SELECT * FROM records"))["username"]);
        }

        [Fact]
        public void TopListFiltersByAreaAndAnyOtherKeyGoesBack()
        {
            scoreEntry(5);
            press(Keys.Enter);
            Game1 game = Program.game;
            game.Components.Clear();
            game.Components.Add(new ComponentTopListAdd(game, 2));
            // This saves a second record, so the list opens with two rows.
            press(Keys.Enter);
            frames(1);
            Assert.True(row(1));

            ComponentTopList list = screen<ComponentTopList>();
            // Left sets currentArea to -1, and two Rights then set it to 0, where only one of the
            // two records shows.
            press(Keys.Left);
            Assert.Equal(-1, field(list, "currentArea"));
            press(Keys.Right, Keys.Right);
            Assert.Equal(0, field(list, "currentArea"));
            Assert.True(row(0));
            Assert.False(row(1));

            press(Keys.Space);
            screen<ComponentMenuMain>();
        }

        [Fact]
        public void AnEmptyTopListShowsJustTheTitle()
        {
            scoreEntry(0);
            // Escape returns to the main menu, and Down then Enter is expected to open the top
            // list.
            press(Keys.Escape, Keys.Down, Keys.Enter);
            screen<ComponentTopList>();
            Assert.True(drawn(new Rectangle(300, 10, 200, 20), System.Drawing.Color.Gray));
            Assert.False(row(0));
        }
    }
}
