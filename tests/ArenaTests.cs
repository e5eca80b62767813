/*
 * Arena parsing and geometry are tested by writing a small <Arena> XML to a temporary file and
 * loading it with the Content of a freshly started game. The tests check how each block tag is
 * read, what lies outside the listed blocks, the line-of-sight test between two points, and random
 * door and start positions. A play-level test then shows a player being kept off a forbidden
 * block.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;
using static WindowsGame20110420.Tests.TestGame;

namespace WindowsGame20110420.Tests
{
    public class ArenaTests
    {
        static Arena read(string blocks)
        {
            string path = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(path, "<Arena>" + blocks + "</Arena>");
            // start() builds a new Program.game, so the Arena loads with that game's content
            // manager.
            return new Arena(start().Content, path);
        }

        [Fact]
        public void EachTagIsRead()
        {
            Arena arena = read("<bloodbath/><Block><x>2</x><y>2</y><wall/></Block>"
                + "<Block><x>3</x><y>3</y><wall/><z>0.5</z></Block>"
                + "<Block><x>4</x><y>4</y><forbidden/><door/><start/><gift/><modelsRotZ>90</modelsRotZ><textureHeight>3</textureHeight><model>gift</model></Block>");
            Assert.True(arena.blood_bath);
            // The shipped level 1 has no bloodbath tag.
            Assert.False(new Arena(Program.game.Content, "data/level1.xml").blood_bath);

            // An unlisted border block is a wall that nothing is forbidden to cross.
            Assert.True(arena.isWall(-10, 0));
            Assert.False(arena.getBlock(-10, 0).is_forbidden);
            // An unlisted border block reads as floor height 2, the same as a listed wall without
            // z at (2, 2); an explicit z of 0.5 replaces it, and an unlisted inner block is 0.
            Assert.Equal(2f, arena.getFloorHeight(-10, 0));

            Assert.True(arena.getBlock(2, 2).is_forbidden);
            Assert.Equal(2f, arena.getFloorHeight(2, 2));
            Assert.Equal(0.5f, arena.getFloorHeight(3, 3));
            Assert.Equal(0f, arena.getFloorHeight(1, 1));

            // Fractional coordinates name the block they fall in, so (4.5, 4.9) is block (4, 4).
            ArenaBlock block = arena.getBlock(4.5f, 4.9f);
            Assert.True(block.is_forbidden && block.is_door && block.is_start && block.is_for_gift && !block.is_wall);
            // modelsRotZ is written in degrees, and 90 must come back as pi/2 radians, compared to
            // five decimal places.
            Assert.Equal((float)Math.PI / 2, block.modelsRotZ, 5);
            Assert.Equal(3f, block.textureHeight);
            Assert.Single(block.models);
            // (-0.5, -0.5) must land in block (-1, -1); coordinates are floored, not truncated
            // toward 0, which would give block (0, 0).
            Assert.Same(arena.getBlock(-1, -1), arena.getBlock(-0.5f, -0.5f));
        }

        [Fact]
        public void AWallBlocksTheWayAndOpenFloorDoesNot()
        {
            Arena arena = read("<Block><x>0</x><y>2</y><wall/></Block><Block><x>5</x><y>0</y><wall/></Block>");
            Assert.True(arena.is_clear_way_between(new Vector3(0.5f, 0.5f, 0), new Vector3(3.5f, 4.5f, 0)));
            // The line stays in row 0 between y 0.5 and 0.7 and ends at x 3.5, before the wall
            // block at (5, 0), which spans x 5 to 6.
            Assert.True(arena.is_clear_way_between(new Vector3(-2.5f, 0.5f, 0), new Vector3(3.5f, 0.7f, 0)));
            // Straight up x = 0.5 passes through the wall block (0, 2), which covers y 2 to 3; the
            // next check crosses it going the other way.
            Assert.False(arena.is_clear_way_between(new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, 4.5f, 0)));
            Assert.False(arena.is_clear_way_between(new Vector3(0.6f, 4.5f, 0), new Vector3(0.4f, -1.5f, 0)));
            Assert.False(arena.is_clear_way_between(new Vector3(-3.5f, 2.5f, 0), new Vector3(3.5f, 2.5f, 0)));
            // One x and one y crossing, through the wall between the ends' blocks.
            Assert.False(arena.is_clear_way_between(new Vector3(1.8f, 2.5f, 0), new Vector3(0.5f, 1.8f, 0)));
            // Along the grid line x = 5, above the wall at (5, 0).
            Assert.True(arena.is_clear_way_between(new Vector3(5, 2.5f, 0), new Vector3(5, 3.5f, 0)));
        }

        [Fact]
        public void RandomDoorsAndStartsAreOnlyTheirBlocks()
        {
            Arena arena = read("<Block><x>-3</x><y>1</y><door/></Block><Block><x>4</x><y>-2</y><door/></Block>"
                + "<Block><x>2</x><y>5</y><start/></Block>");
            // Fifty draws are expected to produce both doors, each at its block's centre at z 0:
            // block (-3, 1) gives (-2.5, 1.5).
            Vector3[] doors = Enumerable.Range(0, 50).Select(i => arena.getRandomDoor()).ToArray();
            Assert.Equal(new[] { new Vector3(-2.5f, 1.5f, 0), new Vector3(4.5f, -1.5f, 0) },
                doors.Distinct().OrderBy(door => door.X));
            Assert.Equal(new Vector3(2.5f, 5.5f, 0), arena.getRandomStartPosition());
            // An arena with no doors gives the zero vector.
            Assert.Equal(new Vector3(0, 0, 0), read("").getRandomDoor());
        }

        [Fact]
        public void APlayerIsPushedBackFromAForbiddenSide()
        {
            // Block (5, 5) is a pillar: a player at x = 4.9 beside it is kept at 4.8.
            ComponentPlay play = level();
            play.playerOne.x = 4.9f;
            play.playerOne.y = 5.5f;
            frames(1);
            // Checked to four decimal places, so a slight push beyond 4.8 would fail.
            Assert.Equal(4.8f, play.playerOne.x, 4);
            Assert.Equal(5.5f, play.playerOne.y, 4);
        }
    }
}
