/*
 * Builds a grid of arena blocks from fixed defaults and an XML level file, then answers position
 * and line-of-sight queries on it. The constructor first gives every cell floor, wall and ceiling
 * textures and makes each cell whose x or y has magnitude 10 or more a wall. It then overlays
 * flags, heights, textures and models from each Block element. All lookups go through getBlock,
 * which shifts signed coordinates into array indexes; the door, start and gift queries scan the
 * whole array.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;


using System.Xml;

using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

namespace WindowsGame20110420
{
    public class Arena
    {
        /// <summary>
        /// The grid covers coordinates -11 to 11 on each axis, one beyond these values, so the
        /// array is 2*10+3 = 23 cells per side.
        /// </summary>
        const int max_size_x = 10;
        const int max_size_y = 10;

        private XmlDocument xmlDoc;

        /// <summary>
        /// Indexed as [max_size_x + x + 1, max_size_y + y + 1], so x = -11 maps to index 0 and x =
        /// 11 to index 22.
        /// </summary>
        private ArenaBlock[,] blocks;

        /// <summary>
        /// Set by the constructor when the level file has any bloodbath element under Arena; only
        /// its presence matters, not its content.
        /// </summary>
        public bool blood_bath = false;


        public Arena(ContentManager Content, string levelFilename)
        {
            Texture2D wall = Content.Load<Texture2D>("textures/wall2");
            Texture2D floor = Content.Load<Texture2D>("textures/floor");
            Texture2D ceiling = Content.Load<Texture2D>("textures/ceiling");

            this.blocks = new ArenaBlock[max_size_x * 2 + 3, max_size_y * 2 + 3];

            for (int x = -max_size_x - 1; x <= max_size_x + 1; x++)
            {
                for (int y = -max_size_y - 1; y <= max_size_y + 1; y++)
                {
                    ArenaBlock a = new ArenaBlock();
                    a.texture0 = floor;
                    a.texture1 = wall;
                    a.texture2 = wall;
                    a.texture3 = wall;
                    a.texture4 = wall;
                    a.texture5 = ceiling;

                    // Cells at ±10 and ±11 become walls, so the border is two cells thick and the
                    // bounds reported by minX and maxX are wall cells. The outer ring at ±11 lets
                    // is_clear_way_between read the neighbour at x - 1 when x is -10.
                    if (x <= -max_size_x || max_size_x <= x || y <= -max_size_y || max_size_y <= y)
                    {
                        a.is_wall = true;
                        a.z = getWallHeight();
                    }

                    this.blocks[max_size_x + x + 1, max_size_y + y + 1] = a;
                }
            }


            xmlDoc = new XmlDocument();
            xmlDoc.Load(levelFilename);

            if(0 < xmlDoc.SelectNodes("/Arena/bloodbath").Count)
            {
                blood_bath = true;
            }


            foreach (XmlNode node in xmlDoc.SelectNodes("/Arena/Block"))
            {
                // Each Block needs integer x and y children: a missing child or non-integer text
                // throws, and a coordinate outside -11..11 throws from getBlock. Only blocks named
                // in the file get their x and y recorded.
                int x = int.Parse(node["x"].InnerText);
                int y = int.Parse(node["y"].InnerText);

                ArenaBlock a = this.getBlock(x, y);
                a.x = x;
                a.y = y;


                // A wall child marks the block both wall and forbidden.
                if (0 < node.SelectNodes("wall").Count)
                {
                    a.is_wall = true;
                    a.is_forbidden = true;
                }

                // Walls get wall height here, including border cells the file lists without a wall
                // child; a z child is read later and overrides it.
                if (a.is_wall)
                {
                    a.z = getWallHeight();
                }

                if(0 < node.SelectNodes("door").Count)
                {
                    a.is_door = true;
                }

                if (0 < node.SelectNodes("start").Count)
                {
                    a.is_start = true;
                }

                if(0 < node.SelectNodes("gift").Count)
                {
                    a.is_for_gift = true;
                }

                if (0 < node.SelectNodes("forbidden").Count)
                {
                    a.is_forbidden = true;
                }

                if (0 < node.SelectNodes("z").Count)
                {
                    // Parsed with the invariant culture so a value such as 1.5 reads the same
                    // under any system locale.
                    a.z = Single.Parse(node["z"].InnerText, CultureInfo.InvariantCulture);
                }

                // A texture child sets all six faces; the single-face children read after it
                // override one face each. For face 0, textureF wins over texture0, and for face 5,
                // textureC wins over texture5, because they are read later.
                if (0 < node.SelectNodes("texture").Count)
                {
                    a.texture0 = Content.Load<Texture2D>("textures/" + node["texture"].InnerText);
                    a.texture1 = Content.Load<Texture2D>("textures/" + node["texture"].InnerText);
                    a.texture2 = Content.Load<Texture2D>("textures/" + node["texture"].InnerText);
                    a.texture3 = Content.Load<Texture2D>("textures/" + node["texture"].InnerText);
                    a.texture4 = Content.Load<Texture2D>("textures/" + node["texture"].InnerText);
                    a.texture5 = Content.Load<Texture2D>("textures/" + node["texture"].InnerText); 
                }

                if(0 < node.SelectNodes("texture0").Count)
                {
                    a.texture0 = Content.Load<Texture2D>("textures/" + node["texture0"].InnerText);
                }

                if(0 < node.SelectNodes("textureF").Count)
                {
                    a.texture0 = Content.Load<Texture2D>("textures/" + node["textureF"].InnerText);
                }

                if (0 < node.SelectNodes("texture1").Count)
                {
                    a.texture1 = Content.Load<Texture2D>("textures/" + node["texture1"].InnerText);    
                }

                if (0 < node.SelectNodes("texture2").Count)
                {
                    a.texture2 = Content.Load<Texture2D>("textures/" + node["texture2"].InnerText);
                }

                if (0 < node.SelectNodes("texture3").Count)
                {
                    a.texture3 = Content.Load<Texture2D>("textures/" + node["texture3"].InnerText);
                }

                if (0 < node.SelectNodes("texture4").Count)
                {
                    a.texture4 = Content.Load<Texture2D>("textures/" + node["texture4"].InnerText);
                }

                if (0 < node.SelectNodes("texture5").Count)
                {
                    a.texture5 = Content.Load<Texture2D>("textures/" + node["texture5"].InnerText);
                }

                if (0 < node.SelectNodes("textureC").Count)
                {
                    a.texture5 = Content.Load<Texture2D>("textures/" + node["textureC"].InnerText);
                }

                if (0 < node.SelectNodes("textureHeight").Count)
                {
                    a.textureHeight = Single.Parse(node["textureHeight"].InnerText, CultureInfo.InvariantCulture);
                }

                if (0 < node.SelectNodes("modelsRotZ").Count)
                {
                    // Degrees in the file become radians: 90 gives π*90/180 ≈ 1.5708.
                    a.modelsRotZ = (float)Math.PI*Single.Parse(node["modelsRotZ"].InnerText, CultureInfo.InvariantCulture)/180;
                }

                if (0 < node.SelectNodes("model").Count)
                {
                    // Each model child loads one model by its raw text, without the textures/
                    // prefix, and appends it, so a block can hold several models.
                    foreach(XmlNode modelNode in node.SelectNodes("model"))
                    {
                        a.models.Add(Content.Load<Microsoft.Xna.Framework.Graphics.Model>(modelNode.InnerText));
                    }
                }
            }
        }


        public int minX()
        {
            return -max_size_x;
        }

        public int maxX()
        {
            return max_size_x;
        }

        public int minY()
        {
            return -max_size_y;
        }

        public int maxY()
        {
            return max_size_y;
        }

        public float getWallHeight()
        {
            return 2.0f;
        }

        public bool isWall(int x, int y)
        {
            return getBlock(x, y).is_wall;
        }

        public float getFloorHeight(int x, int y)
        {
            ArenaBlock a = this.getBlock(x, y);

            return a.z;
        }


        /// <summary>
        /// No bounds check: coordinates outside -11..11 throw IndexOutOfRangeException.
        /// </summary>
        public ArenaBlock getBlock(int x, int y)
        {
            return this.blocks[max_size_x + x + 1, max_size_y + y + 1];
        }

        /// <summary>
        /// Math.Floor rather than a cast, so -0.5 maps to cell -1 instead of 0.
        /// </summary>
        public ArenaBlock getBlock(float x, float y)
        {
            int bx = (int)Math.Floor(x);
            int by = (int)Math.Floor(y);

            return this.getBlock(bx, by);
        }


        /// <summary>
        /// Counts door blocks, draws an index with Program.random.Next(count), then walks the array
        /// in the same order and returns that door as a cell-centre position at its floor height.
        /// Example: with three doors and a draw of 2, the first two are skipped and the third is
        /// returned. If no block matches, the origin is returned.
        /// </summary>
        public Vector3 getRandomDoor()
        {
            int doorsCount = 0;
            foreach(ArenaBlock block in this.blocks)
            {
                if(block.is_door) {++doorsCount;}
            }

            int randomBlockNumber = Program.random.Next(doorsCount);

            foreach (ArenaBlock block in this.blocks)
            {
                if (block.is_door)
                {
                    if(randomBlockNumber == 0)
                    {
                        return new Vector3() { X = block.x + 0.5f, Y = block.y + 0.5f, Z = block.z };
                    }
                    else
                    {
                        --randomBlockNumber;
                    }
                }
            }

            return new Vector3(0, 0, 0);
        }

        /// <summary>
        /// Same two-pass selection as getRandomDoor, over start blocks.
        /// </summary>
        public Vector3 getRandomStartPosition()
        {
            int startCount = 0;
            foreach (ArenaBlock block in this.blocks)
            {
                if (block.is_start) { ++startCount; }
            }

            int randomStartNumber = Program.random.Next(startCount);

            foreach (ArenaBlock block in this.blocks)
            {
                if (block.is_start)
                {
                    if (randomStartNumber == 0)
                    {
                        return new Vector3() { X = block.x + 0.5f, Y = block.y + 0.5f, Z = block.z };
                    }
                    else
                    {
                        --randomStartNumber;
                    }
                }
            }

            return new Vector3(0, 0, 0);
        }

        /// <summary>
        /// One cell-centre position per gift block at its floor height; the list is empty when no
        /// block is marked for gifts.
        /// </summary>
        public List<Vector3> getGiftStartLocations()
        {
            List<Vector3> vecs = new List<Vector3>();

            foreach (ArenaBlock block in this.blocks)
            {
                if (block.is_for_gift)
                {
                    Vector3 vec = new Vector3();
                    vec.X = block.x + 0.5f;
                    vec.Y = block.y + 0.5f;
                    vec.Z = block.z;
                    vecs.Add(vec);
                }
            }

            return vecs;
        }

        /// <summary>
        /// Returns false when any whole grid line the segment crosses has a wall cell on either
        /// side; Z is ignored. The first pass orders the endpoints by X, and at each whole x
        /// between them it computes y on the segment and checks the two cells that meet there.
        /// Example: from (0.5, 0.5) to (2.5, 1.5) it checks (0,0) and (1,0) at x = 1, y = 0.75,
        /// then (1,1) and (2,1) at x = 2, y = 1.25.
        /// </summary>
        public bool is_clear_way_between(Vector3 a, Vector3 b)
        {


            // Vector3 is a struct passed by value, so the swap only changes this call's copies.
            if(b.X < a.X)
            {
                Vector3 temp = a;
                a = b;
                b = temp;
            }

            int x1 = (int)Math.Ceiling(a.X);
            int x2 = (int)Math.Floor(b.X);

            // Runs for every whole x crossing, one included; a segment along a grid line crosses
            // none and is left to the y pass.
            if(x1 <= x2 && a.X < b.X)
            {
                for (int x = x1; x <= x2; x++)
                {
                    float y = a.Y + (x - a.X) * (b.Y - a.Y) / (b.X - a.X);
                    int iy = (int)Math.Floor(y);

                    if (this.getBlock(x - 1, iy).is_wall ||
	                       this.getBlock(x, iy).is_wall)
                    {
                       return false;
                    }
                }
            }

            // The second pass repeats the test with the axes swapped, reordering by Y regardless
            // of the first swap.
            if(b.Y < a.Y)
            {
                Vector3 temp = a;
                a = b;
                b = temp;
            }

            int y1 = (int)Math.Ceiling(a.Y);
            int y2 = (int)Math.Floor(b.Y);

            // a.Y < b.Y skips horizontal segments, which would divide by zero below.
            if(y1 <= y2 && a.Y < b.Y)
            {
                for (int y = y1; y <= y2; y++)
                {
                    float x = a.X + (y - a.Y) * (b.X - a.X) / (b.Y - a.Y);
                    int ix = (int)Math.Floor(x);

                    if (this.getBlock(ix, y - 1).is_wall ||
	                   this.getBlock(ix, y).is_wall)
                    {
                        return false;
                    }
                }
            }

            // A segment inside a single cell crosses no grid line, so it returns true whatever
            // that cell holds.
            return true;
        }
    }
}
