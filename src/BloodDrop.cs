/*
 * Simulates and draws one drop of blood thrown from a killed player. The constructor places the
 * drop near the victim and aims it away from the killer. Update then moves it each frame until it
 * leaves the arena and is removed, lands on a floor and spreads there for four seconds, or hits a
 * wall and slides down it leaving a trail. Draw reads the flags Update sets and the shared field t
 * to choose how the mesh is scaled and whether the trail quad is drawn. A disabled drop removes
 * itself from the game's component list.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame20110420
{
    class BloodDrop:MyDrawableGameComponent
    {
        public Vector3 loc = new Vector3();
        public Vector3 velocity = new Vector3();


        public Model model;
        private BasicEffect basicEffect;
        /// <summary>
        /// Scale of the mesh, between 0.01 and 0.11. It also sets how fast a wall drop slides and
        /// how close to a wall face's edge a drop may land.
        /// </summary>
        float size;
        bool at_floor;
        bool at_wall;
        /// <summary>
        /// Set when the step into the wall crossed a cell boundary in X, so the stain lies in a
        /// plane of constant X. Otherwise the wall was crossed along Y.
        /// </summary>
        bool at_wall_x;
        /// <summary>
        /// Set when the drop was moving in the positive direction along the axis it hit the wall
        /// on. It chooses which way the trail quad is turned.
        /// </summary>
        bool at_wall_p;
        /// <summary>
        /// For a floor drop this holds the seconds spent on the floor. For a wall drop it holds the
        /// Z at impact, which Draw uses as the top of the trail.
        /// </summary>
        double t;

        public BloodDrop(Player p, Player killer):base(Program.game)
        {
            double r = 0.2;
            // Each axis is offset from the victim by a uniform value in [-0.2, 0.2).
            loc.X = (float)(p.x - r + Common.random.NextDouble() * r * 2 );
            loc.Y = (float)(p.y - r + Common.random.NextDouble() * r * 2 );
            loc.Z = (float)(p.z - r + Common.random.NextDouble() * r * 2 );


            double dd = Math.Sqrt(Math.Pow(p.x - killer.x, 2) + Math.Pow(p.y - killer.y, 2));
            // Dividing by the horizontal distance dd keeps the horizontal speed a random value
            // below 0.02 per update, whatever the distance. For example, with the victim at (3,4),
            // the killer at (0,0) and a random 0.5: dd = 5, m = 0.002, velocity = (0.006, 0.008),
            // speed 0.01.
            float m = (float)(Common.random.NextDouble() * 0.02 / dd);
            velocity.X = (p.x - killer.x) * m;
            velocity.Y = (p.y - killer.y) * m;
            // Vertical speed lies in [-0.01, 0.02), so a drop may start rising or falling.
            velocity.Z = (float)(-0.01 + Common.random.NextDouble() * 0.03);

            model = Program.game.Content.Load<Model>("models/blood");


            size = (float)(0.01f + Common.random.NextDouble() * 0.1f);

            this.Enabled = true;
            this.Visible = true;
            this.DrawOrder = 1;
        }

        protected override void LoadContent()
        {
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            Arena arena = Program.game.play.arena;

            // Velocity is applied once per update and is not scaled by elapsed time, so speeds are
            // in units per frame.
            this.loc += velocity;
            if (!at_floor && !at_wall)
            {
                // Gravity acts only on a flying drop. At 60 updates a second, about 0.00033 is
                // taken from the Z speed each update.
                this.velocity.Z -= (float)(gameTime.ElapsedGameTime.TotalSeconds / 50);
            }

            if (at_floor)
            {
                this.velocity = Vector3.Zero;

                t += gameTime.ElapsedGameTime.TotalSeconds;
                // After 4 seconds on the floor the drop is hidden and disabled. Being disabled
                // also makes the end of Update remove it.
                if (t > 4)
                {
                    this.Enabled = false;
                    this.Visible = false;
                }               
            }else if (at_wall)
            {
                // A wall drop slides down with an acceleration proportional to its size, so larger
                // drops run faster.
                this.velocity.Z -= (float)(gameTime.ElapsedGameTime.TotalSeconds * size / 100);
                // A wall drop is discarded once it is more than 10 below the height of the block
                // in its cell.
                if (this.loc.Z < arena.getBlock((int)Math.Floor(this.loc.X), (int)Math.Floor(this.loc.Y)).z - 10)
                {
                    this.Enabled = false;
                    this.Visible = false;
                }
            } else if (
                this.loc.Z < -1
                || this.loc.X < arena.minX()
                || arena.maxX() < this.loc.X
                || this.loc.Y < arena.minY()
                || arena.maxY() < this.loc.Y
                )
            {
                // A flying drop below Z -1 or outside the arena bounds is discarded.
                this.Enabled = false;
                this.Visible = false;
            }
            else if (arena.getBlock((int)Math.Floor(this.loc.X), (int)Math.Floor(this.loc.Y)).is_wall)
            {                
                at_wall = true;
                // Stepping back by the last velocity returns the drop to the cell it came from, at
                // the wall's face.
                loc -= velocity;
                // t now keeps the impact height, which is the top end of the trail Draw stretches
                // down to the current Z.
                t = loc.Z;

                // The shared effect is assigned only here. drawDropWay uses it and is called only
                // for wall drops, which have all passed through this point.
                basicEffect = Program.game.play.basicEffectForBloodDrop;

                // If the step crossed cell boundaries in both X and Y, the X face is taken.
                if ((int)Math.Floor(this.loc.X) != (int)Math.Floor(this.loc.X + this.velocity.X))
                {
                    at_wall_x = true;
                }

                if(at_wall_x && 0 < velocity.X || !at_wall_x && 0 < velocity.Y)
                {
                    at_wall_p = true;
                }

                if (at_wall_x)
                {                    
                    // A drop landing closer than its size to either edge of the face is disabled
                    // and then removed at the end of this call. For example, Y = 5.03 with size
                    // 0.05 gives 0.03 < 0.05.
                    if (this.loc.Y - Math.Floor(this.loc.Y) < size 
                        || Math.Ceiling(this.loc.Y) - this.loc.Y < size)
                    {
                        this.Enabled = false;
                    }
                }
                if (!at_wall_x)
                {
                    if (this.loc.X - Math.Floor(this.loc.X) < size 
                        || Math.Ceiling(this.loc.X) - this.loc.X < size)
                    {
                        this.Enabled = false;
                    }
                }

                this.velocity = Vector3.Zero;
            }else if(loc.Z < arena.getBlock((int)Math.Floor(this.loc.X), (int)Math.Floor(this.loc.Y)).z)
            {
                // This is reached only when the cell is not a wall: sinking below the cell's block
                // height lands the drop on the floor.
                this.velocity = Vector3.Zero;
                at_floor = true;
            }

            base.Update(gameTime);

            if (!Enabled)
            {
                // Removal follows base.Update, so a drop disabled in any branch leaves the
                // component list in the same update.
                this.Game.Components.Remove(this);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Scale is applied first, then the move to loc, then the play's world matrix.
            Matrix world = Matrix.Identity
                * (Matrix.CreateScale(size, size, size))
                * Matrix.CreateTranslation(loc)
                * Program.game.play.worldMatrix;

            // True while the drop is no more than 0.1 below the height of the block under it. Only
            // the mesh depends on this test; the trail below is drawn regardless.
            bool underfloor = Program.game.play.arena.getBlock((int)Math.Floor(loc.X), (int)Math.Floor(loc.Y)).z < loc.Z + 0.1f;

            if (underfloor)
            {
                foreach (ModelMesh mesh in model.Meshes)
                {
                    foreach (BasicEffect basic in mesh.Effects)
                    {
                        basic.EnableDefaultLighting();
                        basic.World = world;
                        basic.View = Program.game.play.viewMatrix;
                        basic.Projection = Program.game.play.projectionMatrix;

                        if (at_floor)
                        {
                            // A floor stain widens and flattens with time on the floor. At t = 1
                            // it is twice as wide and half as tall; at t = 4 it is five times as
                            // wide and a fifth as tall.
                            float s = (float)(1.0 + t);
                            float h = (float)(1 / (1.0 + t));
                            basic.World = Matrix.CreateScale(s, s, h) * basic.World;
                        }

                        if (at_wall)
                        {
                            if (at_wall_x)
                            {
                                // A wall stain is squashed to a tenth of its size along the axis
                                // the wall was crossed on.
                                basic.World = Matrix.CreateScale(0.1f, 1, 1) * basic.World;
                            }else
                            {
                                basic.World = Matrix.CreateScale(1, 0.1f, 1) * basic.World;
                            }
                            
                        }

                        mesh.Draw();
                    }
                }
            }
            

            if (at_wall)
            {
                // Stretches the trail along Z by the distance slid since impact, divided by size
                // because world already scales by size. For example, impact at 2, now at 1.5, size
                // 0.05 gives a factor of 10. With the quad's top at 0.9, the trail then reaches
                // 0.45 above the drop before the world matrix.
                world = Matrix.CreateScale(1, 1, (float)(t - loc.Z) / size) * world;		

                if (at_wall_x)
                {
                    if (at_wall_p)
                    {
                        this.drawDropWay(world);
                    }else{
                        // The quad is built in the YZ plane, and a half turn about Z mirrors it
                        // for drops that moved toward negative X.
                        this.drawDropWay(Matrix.CreateRotationZ(MathHelper.Pi) * world);
                    }
                }else
                {
                    if (at_wall_p)
                    {
                        // A quarter turn about Z puts the quad in the XZ plane for walls crossed
                        // along Y, with an extra half turn for negative Y.
                        this.drawDropWay(Matrix.CreateRotationZ(MathHelper.Pi / 2) * world);
                    }else
                    {
                        this.drawDropWay(Matrix.CreateRotationZ(MathHelper.Pi / 2) * Matrix.CreateRotationZ(MathHelper.Pi) * world);
                    }
                }
            }

            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws the trail as one textured quad in the plane X = 0, spanning Y from -1 to 1 and Z
        /// from 0 to 0.9, through the shared effect and the world matrix given.
        /// </summary>
        private void drawDropWay(Matrix world)
        {

            float xBottom = 0;
            float yLeft = -1;
            float xTop = 0;
            float yRight = 1;
            float zBottom = 0;
            float zTop = 0.9f;

            DepthStencilState state = GraphicsDevice.DepthStencilState;
            DepthStencilState ds = new DepthStencilState();
            ds.DepthBufferEnable = true;
            // Depth is tested but not written, so nearer geometry hides the blended trail while
            // the trail hides nothing drawn after it.
            ds.DepthBufferWriteEnable = false;
            GraphicsDevice.DepthStencilState = ds;

            // draw ways
            basicEffect.World = world;
            basicEffect.View = Program.game.play.viewMatrix;
            basicEffect.Projection = Program.game.play.projectionMatrix;

            int v = 0;
            var vertices = new VertexPositionNormalTexture[4];
            var indices = new int[6];
            var normalVector = new Vector3(1, 0, 0);
            uint id = 0;

            vertices[v].Position = new Vector3(xBottom, yLeft, zBottom);
            vertices[v].Normal = normalVector;
            vertices[v].TextureCoordinate = new Vector2(1f, 1f);
            indices[id++] = v; v++;

            vertices[v].Position = new Vector3(xBottom, yRight, zBottom);
            vertices[v].Normal = normalVector;
            vertices[v].TextureCoordinate = new Vector2(0f, 1f);
            indices[id++] = v; v++;

            vertices[v].Position = new Vector3(xTop, yLeft, zTop);
            vertices[v].Normal = normalVector;
            // The texture's V coordinate runs from 1 at the bottom edge to 0.01 at the top.
            vertices[v].TextureCoordinate = new Vector2(1f, 0.01f);
            indices[id++] = v; v++;

            vertices[v].Position = new Vector3(xTop, yRight, zTop);
            vertices[v].Normal = normalVector;
            vertices[v].TextureCoordinate = new Vector2(0f, 0.01f);
            // The first triangle is 0, 1, 2; the last vertex closes the second triangle as 3, 2,
            // 1.
            indices[id++] = v; 
            indices[id++] = v - 1;
            indices[id++] = v - 2;
            v++;

            var bs = GraphicsDevice.BlendState;
            GraphicsDevice.BlendState = BlendState.AlphaBlend;

            foreach (var pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Apply();

                GraphicsDevice.DrawUserIndexedPrimitives(
                    PrimitiveType.TriangleList,
                    vertices, 0, vertices.Length,
                    indices, 0, indices.Length / 3);
            }

            // The blend and depth states saved on entry are put back.
            GraphicsDevice.BlendState = bs;
            GraphicsDevice.DepthStencilState = state;
        }
    }
}
