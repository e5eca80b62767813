/*
 * Gameplay is tested on arcade level 1 without its enemy generator, from TestGame.level(), with
 * hunters and thieves added by hand. Keys and the mouse are fed through WindowInput and the game
 * is stepped a frame at a time, so every expected amount is per 60 frames. The tests cover
 * movement speed and walls, mouse look, shooting through and behind walls, enemy generation,
 * hunter and thief behaviour, gifts, sinking bodies and blood, the minimap and the overlay. Each
 * position is read back from playerOne, the hunters and play.gifts.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static WindowsGame20110420.Tests.TestGame;

namespace WindowsGame20110420.Tests
{
    public class PlayTests
    {
        /// <summary>
        /// Holds the keys for a second and returns how far playerOne went along x and y.
        /// </summary>
        static Vector2 walk(ComponentPlay play, params Keys[] keys)
        {
            // Each walk continues from where the last one ended, so only the difference is
            // returned.
            float x = play.playerOne.x, y = play.playerOne.y;
            foreach (Keys key in keys)
                WindowInput.KeyDown(key);
            frames(60);
            foreach (Keys key in keys)
                WindowInput.KeyUp(key);
            return new Vector2(play.playerOne.x - x, play.playerOne.y - y);
        }

        static PlayerHunter hunterAt(ComponentPlay play, float x, float y)
        {
            PlayerHunter hunter = new PlayerHunter();
            // The hunter is added before it is placed, so it is positioned by direct field writes
            // after addPlayer.
            play.addPlayer(hunter);
            hunter.x = x;
            hunter.y = y;
            return hunter;
        }

        [Fact]
        public void KeysMoveForwardBackAndSidewaysAndShiftIsSlower()
        {
            // playerOne starts at the centre of block (0, 0) facing +y.
            ComponentPlay play = level();
            Assert.Equal(new Vector2(0.5f, 0.5f), new Vector2(play.playerOne.x, play.playerOne.y));
            // About 2 units in 60 frames: E forward along +y, D back, F to +x and S to -x; with
            // LeftShift the same second gives about 1 unit.
            Assert.InRange(walk(play, Keys.E).Y, 1.9f, 2f);
            Assert.InRange(walk(play, Keys.D).Y, -2f, -1.9f);
            Assert.InRange(walk(play, Keys.F).X, 1.9f, 2f);
            Assert.InRange(walk(play, Keys.S).X, -2f, -1.9f);
            Assert.InRange(walk(play, Keys.E, Keys.LeftShift).Y, 0.9f, 1f);
        }

        [Fact]
        public void AWallStopsPlayerOne()
        {
            // The border ring at y = 10 is listed as walls, so forbidden.
            ComponentPlay play = level();
            for (int second = 0; second < 6; second++)
                walk(play, Keys.E);
            // Six seconds at about 2 units a second would pass y 10, but the player must be held
            // 0.2 short of the wall block, as at 4.8 beside block 5.
            Assert.Equal(9.8f, play.playerOne.y, 3);
        }

        [Fact]
        public void TheMouseTurnsAndTiltsAndIsCentredAgain()
        {
            ComponentPlay play = level();
            float lz = play.playerOne.lz;
            // Moved 50 pixels right and 20 up from the centre of the 800 by 480 window.
            WindowInput.MouseMove(400 + 50, 240 - 20);
            frames(1);
            // xy grows by 0.5 for 50 pixels and lz by 0.2 for 20, so 0.01 per pixel on each axis.
            Assert.Equal(0.5f, play.playerOne.xy, 4);
            Assert.Equal(lz + 0.2f, play.playerOne.lz, 4);
            // The cursor must be back at the centre after the frame.
            Assert.Equal(new[] { 400, 240 }, new[] { Mouse.GetState().X, Mouse.GetState().Y });
        }

        [Fact]
        public void AKillAddsScoreAndThrowsBloodThatGoesAway()
        {
            ComponentPlay play = level();
            // The hunter stands 4 units straight ahead of playerOne, which faces +y, so a click at
            // the screen centre aims at it.
            PlayerHunter hunter = hunterAt(play, 0.5f, 4.5f);
            click(400, 240);
            // One shot takes one life, leaving 1; the hunter starts with 2, as the wall test below
            // also expects.
            Assert.Equal(1u, hunter.life);
            Assert.Equal(0, play.playerOne.score);
            click(400, 240);
            Assert.Equal(0u, hunter.life);
            Assert.Equal(1, play.playerOne.score);
            Assert.Equal(256, Program.game.Components.OfType<BloodDrop>().Count());
            // All 256 drops must be gone within 600 frames.
            Assert.True(until(() => !Program.game.Components.OfType<BloodDrop>().Any(), 600));
        }

        [Fact]
        public void AShotMissesBehindAWall()
        {
            // The pillar at (-5, 5) and (-5, 6) stands between playerOne and the hunter.
            ComponentPlay play = level();
            play.playerOne.x = -6.5f;
            play.playerOne.y = 5.5f;
            // Turned a quarter turn from +y, so the hunter at x -3.5 on the same row is straight
            // ahead.
            play.playerOne.xy = (float)Math.PI / 2;
            frames(1);
            PlayerHunter hunter = hunterAt(play, -3.5f, 5.5f);
            click(400, 240);
            // The shot must do no harm, leaving the hunter at its starting 2.
            Assert.Equal(2u, hunter.life);
        }

        [Fact]
        public void RightClickAddsTenHuntersAtDoors()
        {
            ComponentPlay play = level();
            // false makes it a right click.
            click(400, 240, false);
            Assert.Equal(10, play.players.OfType<PlayerHunter>().Count());
            // Every added hunter must be at y 0.5, to one decimal place.
            Assert.All(play.players.Skip(1), hunter => Assert.Equal(0.5f, hunter.y, 1));
        }

        [Fact]
        public void EnemysGeneratorStopsAtItsLimitAndZeroMeansNone()
        {
            ComponentPlay play = level();
            Program.game.Components.Add(new EnemysGenerator(Program.game, 3));
            frames(1200);
            // Only the three generated enemies may be added after 1200 frames; Count - 1 leaves
            // out playerOne.
            Assert.Equal(3, play.players.Count - 1);
            Assert.All(play.players.Skip(1), enemy => Assert.True(enemy is PlayerHunter || enemy is PlayerThief));

            play = level();
            // The high life keeps playerOne alive while enemies keep coming.
            play.playerOne.life = 1000;
            Program.game.Components.Add(new EnemysGenerator(Program.game));
            // More than 4 players means at least four enemies, beyond the earlier limit of three,
            // from a generator given no limit.
            Assert.True(until(() => play.players.Count > 4, 1200));
        }

        [Fact]
        public void AHunterClosesInHitsAndBacksOff()
        {
            ComponentPlay play = level();
            PlayerHunter hunter = hunterAt(play, 0.5f, 3.5f);
            // Starting from 3 units ahead, the hunter must land one hit from 5 life down to 4
            // within 200 frames.
            Assert.True(until(() => play.playerOne.life < 5, 200));
            Assert.Equal(4u, play.playerOne.life);
            float distance = hunter.y - play.playerOne.y;
            // It hits within 0.8 and steps back in the same frame.
            Assert.InRange(distance, 0.78f, 0.82f);
            frames(30);
            // Thirty frames later it must have moved more than 0.4 further away without hitting
            // again.
            Assert.True(hunter.y - play.playerOne.y > distance + 0.4f);
            Assert.Equal(4u, play.playerOne.life);
        }

        [Fact]
        public void AThiefCarriesAGiftToADoorAndTheLevelIsLost()
        {
            ComponentPlay play = level();
            PlayerThief thief = new PlayerThief();
            play.addPlayer(thief);
            // A thief alone must take a gift to a door and end the level within 3000 frames.
            Assert.True(until(() => Program.game.Components.OfType<ComponentTheEnd>().Any(), 3000));
            Assert.Equal("Gift have been stolen", field(screen<ComponentTheEnd>(), "why"));
            Assert.Contains(play.gifts, gift => gift.owner == thief);
        }

        [Fact]
        public void ADeadCarrierDropsTheGiftWhereItFell()
        {
            ComponentPlay play = level();
            PlayerThief thief = new PlayerThief();
            play.addPlayer(thief);
            Assert.True(until(() => play.gifts.Any(gift => gift.owner == thief), 2000));
            // Ten more frames so the thief carries the gift before it dies.
            frames(10);
            thief.kill(play.playerOne);
            Gift carried = play.gifts.Single(gift => gift.owner == thief);
            Vector3 fell = carried.position;
            frames(30);
            // The dropped gift keeps its x and y for 30 frames and lies at z 0.1.
            Assert.Equal(new Vector2(fell.X, fell.Y), new Vector2(carried.position.X, carried.position.Y));
            Assert.Equal(0.1f, carried.position.Z, 4);
        }

        [Fact]
        public void ABodySinksToTheBloodAndInABloodbathRaisesIt()
        {
            // Block (1, 1) is 0.01 high; a body there sinks to the blood at 0 and raises it by 0.01.
            string path = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(path, "<Arena><bloodbath/><Block><x>0</x><y>0</y><start/></Block>"
                + "<Block><x>0</x><y>5</y><door/></Block><Block><x>1</x><y>1</y><z>0.01</z></Block></Arena>");
            Game1 game = start();
            // The play is built straight from the file and made the only component, without an
            // arcade stage.
            game.play = new ComponentPlay(game, path);
            game.Components.Clear();
            game.Components.Add(game.play);
            PlayerHunter hunter = hunterAt(game.play, 1.5f, 1.5f);
            frames(1);
            // The hunter stands 0.5 above the floor of its block: 0.01 + 0.5.
            Assert.Equal(0.51f, hunter.z, 4);
            hunter.kill(game.play.playerOne);
            frames(30);
            // After 30 frames the body is still sinking, between the floor and the blood.
            Assert.InRange(hunter.z, 0.501f, 0.509f);
            frames(40);
            Assert.Equal(0.5f, hunter.z, 4);
            // blood_level is private and read by reflection.
            Assert.Equal(0.01f, (float)field(game.play, "blood_level"), 4);
        }

        [Fact]
        public void MShowsAndHidesTheMap()
        {
            level();
            ComponentMiniMap map = screen<ComponentMiniMap>();
            press(Keys.M);
            Assert.False(map.Visible);
            // With the map hidden, no light green may show in the area at (110, 300).
            Assert.False(drawn(new Rectangle(110, 300, 10, 10), System.Drawing.Color.LightGreen));
            press(Keys.M);
            Assert.True(map.Visible);
            Assert.True(drawn(new Rectangle(110, 300, 10, 10), System.Drawing.Color.LightGreen));
        }

        [Fact]
        public void TheOverlayFlashesOnAHitAndShowsLifeAndScore()
        {
            ComponentPlay play = level();
            frames(20);
            Rectangle corner = new Rectangle(780, 100, 10, 10);
            // With no hit, the top-right corner at (780, 100) shows CornflowerBlue, red is drawn
            // somewhere in the top-left area and white in the 10 pixels around the screen centre.
            Assert.True(drawn(corner, System.Drawing.Color.CornflowerBlue));
            Assert.True(drawn(new Rectangle(10, 10, 80, 40), System.Drawing.Color.Red));
            Assert.True(drawn(new Rectangle(395, 235, 10, 10), System.Drawing.Color.White));

            // A hit from a hunter placed at (5, 5) turns the corner white on the next frame, and
            // it is blue again 20 frames later.
            play.playerOne.subLife(hunterAt(play, 5, 5));
            frames(1);
            Assert.True(drawn(corner, System.Drawing.Color.White));
            frames(20);
            Assert.True(drawn(corner, System.Drawing.Color.CornflowerBlue));
        }
    }
}
