/*
 * Arcade mode is driven through the shared TestGame helpers, on one Game1 that each test builds
 * again with start(). From the main menu, Enter opens the picture screen reading "Level 1", and
 * Space enters that level. The tests check four things: levels advance once the score reaches a
 * target, the third stage is a single PlayerRydzyk, a death offers a replay or a return to the
 * menu, and a loss in the same frame as a win still ends the game.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static WindowsGame20110420.Tests.TestGame;

namespace WindowsGame20110420.Tests
{
    public class ArcadeTests
    {
        /// <summary>
        /// From the menu's Arcade through the picture into level 1.
        /// </summary>
        static Game1 arcade()
        {
            Game1 game = start();
            press(Keys.Enter);
            Assert.Equal("Level 1", field(screen<ComponentArcadeImage>(), "str"));
            press(Keys.Space);
            return game;
        }

        [Fact]
        public void LevelsFollowTheirPicturesAndTheLastEndsInScoreEntry()
        {
            Game1 game = arcade();
            screen<ComponentPlay2d>();
            screen<ComponentMiniMap>();
            // Level 1 is expected to build its generator with a limit of 20 enemies.
            Assert.Equal(20u, field(screen<EnemysGenerator>(), "max_enemys"));
            // The score each level needs, read by level - 1, so level 3 needs only 1.
            uint[] targets = { 20, 30, 1 };
            for (int level = 1; level <= 3; level++)
            {
                ComponentPlay play = screen<ComponentPlay>();
                // The score is set one short of the target and held for five frames, so only the
                // increment below crosses it.
                play.playerOne.score = (int)targets[level - 1] - 1;
                frames(5);
                play.playerOne.score++;
                // After 170 frames the same play must still run, but within 15 more the next
                // picture or score entry must replace it.
                frames(170);
                Assert.Same(play, screen<ComponentPlay>());
                frames(15);
                if (level < 3)
                {
                    Assert.Equal("Level " + (level + 1), field(screen<ComponentArcadeImage>(), "str"));
                    press(Keys.Space);
                }
            }
            screen<ComponentTopListAdd>();
        }

        [Fact]
        public void LevelThreeIsPlayerRydzykAlone()
        {
            Game1 game = start();
            // A fresh manager is put in so the stage count starts from the beginning; five Next
            // calls reach the stage this test treats as level three.
            game.arcadeStageManager = new ArcadeStageManager();
            for (int stage = 0; stage < 5; stage++)
                game.arcadeStageManager.Next();
            game.arcadeStageManager.Current.active();
            frames(60);
            Assert.Empty(game.Components.OfType<EnemysGenerator>());
            // Skip(1) passes over playerOne, so exactly one other player must exist: a
            // PlayerRydzyk with 50 life.
            Assert.Equal(50u, Assert.IsType<PlayerRydzyk>(Assert.Single(game.play.players.Skip(1))).life);
        }

        /// <summary>
        /// The label is taken as right-aligned on the bottom edge of the 800 by 480 screen,
        /// rightOffset pixels in from the right; "No" with offset 30 and width w spans x from 770 -
        /// w to 770.
        /// </summary>
        static Rectangle label(Game1 game, string text, float rightOffset)
        {
            Vector2 size = game.font.MeasureString(text);
            return new Rectangle((int)(800 - size.X - rightOffset), (int)(480 - size.Y), (int)size.X, (int)size.Y);
        }

        [Fact]
        public void DyingShowsTheEndWhereYesReplaysTheLevelAndNoGoesToTheMenu()
        {
            Game1 game = arcade();
            ComponentPlay first = game.play;
            first.playerOne.life = 0;
            // Enter held since play does not choose on the end screen.
            WindowInput.KeyDown(Keys.Enter);
            frames(65);
            WindowInput.KeyUp(Keys.Enter);
            Assert.Equal("You Die", field(screen<ComponentTheEnd>(), "why"));

            // The chosen label is dark red, the other black.
            Rectangle yes = label(game, "Yes", game.font.MeasureString("No ").X + 60), no = label(game, "No", 30);
            // Left is expected to choose Yes (drawn dark red, so no black in its box) and Right to
            // choose No.
            press(Keys.Left);
            Assert.False(drawn(yes, System.Drawing.Color.Black));
            Assert.True(drawn(no, System.Drawing.Color.Black));
            press(Keys.Right);
            Assert.True(drawn(yes, System.Drawing.Color.Black));
            Assert.False(drawn(no, System.Drawing.Color.Black));
            // Yes must start a new play with playerOne back at 5 life.
            press(Keys.Left, Keys.Enter);
            Assert.NotSame(first, screen<ComponentPlay>());
            Assert.Equal(5u, game.play.playerOne.life);

            game.play.playerOne.life = 0;
            frames(65);
            // A second death goes back to the end screen, where No returns to the main menu.
            press(Keys.Right, Keys.Enter);
            screen<ComponentMenuMain>();
        }

        [Fact]
        public void AWinCannotOverrideAnEarlierLoss()
        {
            Game1 game = arcade();
            game.play.playerOne.life = 0;
            // Life 0 and the level-1 target of 20 are set in the same frame, and the end screen
            // must still win over the next picture.
            game.play.playerOne.score = 20;
            frames(200);
            screen<ComponentTheEnd>();
        }
    }
}
