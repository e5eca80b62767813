/*
 * Runs one match in a block-based 3D arena loaded from a level file. LoadContent creates the gifts
 * at the arena's start locations and the human player, and Update applies keyboard and mouse input
 * to players[0]. Update then moves every living player, pushing it back from forbidden blocks,
 * sinks dead players toward a shared blood level and attaches each gift to its living owner. Draw
 * builds the camera transform from players[0], then draws the floor, the step walls and the
 * ceiling quads block by block, followed by block models, other living players, blood puddles and
 * gifts. getPlayerShotedBy performs the hit test for a shot.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace WindowsGame20110420
{
    public class ComponentPlay : DrawableGameComponent
    {
        /// <summary>
        /// Effect used for the arena's floor, wall and ceiling quads; its passes are also applied
        /// before each gift is drawn.
        /// </summary>
        BasicEffect basicEffect;
        public BasicEffect basicEffectForBloodDrop;
        /// <summary>
        /// viewMatrix is only a uniform scale. worldMatrix, rebuilt in every Draw from players[0],
        /// acts as the camera, and every model's world transform is multiplied by it last.
        /// </summary>
        public Matrix viewMatrix, projectionMatrix, worldMatrix;
        /// <summary>
        /// originalMouseState is the state captured right after the pointer is centred; mouse look
        /// measures each frame's offset from it.
        /// </summary>
        MouseState originalMouseState, lastMouseState;
        public Player playerOne;

        public List<Player> players = new List<Player>();
        public List<Gift> gifts = new List<Gift>();
        public Arena arena;

        Texture2D textureCrosshair, textureCrosshairOnTarget, textureHandGun, textureHandGunFire, textureHited;
        /// <summary>
        /// Total game time in milliseconds at the most recent left click.
        /// </summary>
        public double lastShotTime;

        /// <summary>
        /// Height that dead players sink down to. It starts at 0 and rises by 0.01 each time a
        /// corpse reaches it in a blood-bath arena.
        /// </summary>
        float blood_level;

        Model giftModel, bloodModel;

        /*
         * BASIC
         */
        public ComponentPlay(Game game, string levelFilename="data\\level1.xml")
            : base(game)
        {
            // The arena loads its content through the game held in Program.game, not through the
            // game passed in.
            this.arena = new Arena(Program.game.Content, levelFilename);
        }
        /// <summary>
        /// Places the player at a random door and sets only x and y. z is filled in on the next
        /// Update from the floor height.
        /// </summary>
        public void addPlayer(Player player)
        {
            Vector3 doorLocation = this.arena.getRandomDoor();
            player.x = doorLocation.X;
            player.y = doorLocation.Y;
            this.players.Add(player);
        }
        public override void Initialize()
        {
            base.Initialize();

            Viewport viewport = Program.game.GraphicsDevice.Viewport;
            // Centres the pointer and records that state, so later look deltas are offsets from
            // the viewport centre.
            Microsoft.Xna.Framework.Input.Mouse.SetPosition(viewport.Width / 2, viewport.Height / 2);
            lastMouseState = originalMouseState = Microsoft.Xna.Framework.Input.Mouse.GetState();
        }
        protected override void LoadContent()
        {
            basicEffect = new BasicEffect(Program.game.GraphicsDevice);
            basicEffect.EnableDefaultLighting();

            basicEffectForBloodDrop = new BasicEffect(GraphicsDevice);
            basicEffectForBloodDrop.EnableDefaultLighting();
            basicEffectForBloodDrop.TextureEnabled = true;
            basicEffectForBloodDrop.Texture = Game.Content.Load<Texture2D>("textures/blood_way");

            textureHandGun = Program.game.Content.Load<Texture2D>("handGun");
            textureHandGunFire = Program.game.Content.Load<Texture2D>("handGunFire");
            textureCrosshair = Program.game.Content.Load<Texture2D>("dative");
            textureCrosshairOnTarget = Program.game.Content.Load<Texture2D>("dativeG");
            textureHited = Program.game.Content.Load<Texture2D>("hited");

            this.giftModel = Program.game.Content.Load<Model>("gift");
            this.bloodModel = Program.game.Content.Load<Model>("models/blood");

            // One gift is created at each start location the arena reports.
            foreach (Vector3 giftLocation in this.arena.getGiftStartLocations())
            {
                Gift gift = new Gift();
                gift.position = giftLocation;
                this.gifts.Add(gift);
            }
            // playerOne is added to the list here. Update and Draw use players[0] as the locally
            // controlled player and camera.
            playerOne = new HumanPlayer();
            Vector3 startPosition = this.arena.getRandomStartPosition();
            playerOne.x = startPosition.X;
            playerOne.y = startPosition.Y;
            playerOne.z = startPosition.Z;
            this.players.Add(playerOne);

            base.LoadContent();
        }
        public override void Update(GameTime gameTime)
        {
            // The projection uses a 45-degree field of view with near and far planes at 1 and 300.
            // It is rebuilt every frame, so it follows changes to the aspect ratio.
            this.viewMatrix = Matrix.CreateScale(10);
            this.projectionMatrix = Matrix.CreatePerspectiveFieldOfView(
                MathHelper.PiOver4,
                Program.game.GraphicsDevice.Viewport.AspectRatio,
                1, 300);

            //Игрок 1: передвижение
            {
                KeyboardState ks = Keyboard.GetState();
                // Speed is 2, or 1 while LeftShift is held. S and F set the turn rate, and F wins
                // if both are held because it is assigned last. E moves forward and takes priority
                // over D, which moves backward.
                int speed = 2;
                if (ks.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift))
                {
                    speed = 1;
                }
                players[0].goTurn=0;
                if (ks.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.S))
                    players[0].goTurn=-speed;
                if (ks.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.F))
                    players[0].goTurn=speed;
                
                if (ks.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.E))
                    players[0].go = speed;
                else if (ks.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.D))
                    players[0].go = -speed;
                else
                    players[0].go = 0;
            }

            //Игрок 1: мышка
            MouseState currentMouseState = Microsoft.Xna.Framework.Input.Mouse.GetState();
            // Mouse look turns pixel offsets from the centre into radians at 0.01 per pixel. For
            // example, 30 pixels right gives xy += 0.3, and moving down lowers lz. The pointer is
            // then re-centred, so each frame measures a fresh offset.
            if (currentMouseState != originalMouseState)
            {
                float xDifference = currentMouseState.X - originalMouseState.X;
                float yDifference = currentMouseState.Y - originalMouseState.Y;

                players[0].xy += 0.01f * xDifference;
                players[0].lz -= 0.01f * yDifference;

                Viewport viewport = Program.game.GraphicsDevice.Viewport;
                Microsoft.Xna.Framework.Input.Mouse.SetPosition(viewport.Width / 2, viewport.Height / 2);
            }
            // A new left-button press plays the shot sound at volume 0.25, stores the time of the
            // shot and lets playerOne fire.
            if (currentMouseState.LeftButton == ButtonState.Pressed &&
                lastMouseState.LeftButton == ButtonState.Released)
            {
                SoundEffect soundShot = Program.game.Content.Load<SoundEffect>("shot");
                soundShot.Play(0.25f, 0f, 0f);
                this.lastShotTime = gameTime.TotalGameTime.TotalMilliseconds;

                playerOne.shot();
            }
            //Враги!
            if (currentMouseState.RightButton == ButtonState.Pressed &&
                lastMouseState.RightButton == ButtonState.Released)
            {
                // A new right-button press spawns ten hunters, each at a random door.
                for (int i = 0; i < 10; i++)
                {
                    this.addPlayer(new PlayerHunter());
                }
            }

            lastMouseState = currentMouseState;

            //game logic
            foreach (Player player in this.players)
            {
                // Only players with positive life move. The others fall into the sinking branch
                // below.
                if (player.life > 0)
                {
                    //игроки двигаются самостоятельно
                    {
                        player.update(gameTime);

                        //упирание во внешние стены
                        if (arena.getBlock((int)Math.Floor(player.x), (int)Math.Floor(player.y)).is_forbidden)
                        {
                            player.backupRestore();
                        }
                        // Keeps living players 0.2 units away from any forbidden block directly
                        // beside them. For example, with x = 3.1 and a forbidden block at bx - 1 =
                        // 2, x is clamped to 3.2. Only the four side neighbours are checked.
                        float r = 0.2f;
                        int bx = (int)Math.Floor(player.x), by = (int)Math.Floor(player.y);
                        if (player.x < bx + r && arena.getBlock(bx - 1, by).is_forbidden)
                        {
                            player.x = bx + r;
                        }
                        if (bx + 1 - r < player.x && arena.getBlock(bx + 1, by).is_forbidden)
                        {
                            player.x = bx + 1 - r;
                        }
                        if (player.y < by + r && arena.getBlock(bx, by - 1).is_forbidden)
                        {
                            player.y = by + r;
                        }
                        if (by + 1 - r < player.y && arena.getBlock(bx, by + 1).is_forbidden)
                        {
                            player.y = by + 1 - r;
                        }
                        // Height is derived each frame: the floor height under the player plus
                        // 0.5.
                        player.z = arena.getFloorHeight(player.getX(), player.getY()) + 0.5f;
                    }
                }else{
                    //игроки умирают
                    if (blood_level < player.z - 0.5f)
                    {
                        player.z -= (float)(gameTime.ElapsedGameTime.TotalMilliseconds / 100000);
                        if (player.z - 0.5f < blood_level)
                        {
                            player.z = blood_level + 0.5f;
                            if (arena.blood_bath)
                            {
                                this.blood_level += 0.01f;
                            }
                        }
                    }
                }
            }

            foreach (Gift gift in this.gifts)
            {
                // A gift held by a living owner floats 0.2 units ahead in the owner's facing
                // direction, using sin and cos of the yaw, and 0.2 below the owner's z. Otherwise
                // it rests 0.1 above the floor of its block.
                if (gift.owner != null && gift.owner.life>0) {
                    float playerGiftDistance = 0.2f;
                    gift.position.X = gift.owner.x + playerGiftDistance * (float)Math.Sin(gift.owner.xy);
                    gift.position.Y = gift.owner.y + playerGiftDistance * (float)Math.Cos(gift.owner.xy);
                    gift.position.Z = gift.owner.z - 0.2f;
                }
                else
                {
                    gift.position.Z = arena.getFloorHeight(
                        (int)Math.Floor(gift.position.X), 
                        (int)Math.Floor(gift.position.Y))
                        + 0.1f;
                }
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {

            GraphicsDevice.Clear(Color.CornflowerBlue);


            // Counter-clockwise faces are culled, so the winding of each quad below decides which
            // side of it is visible.
            RasterizerState rasterizerState = new RasterizerState();
            rasterizerState.CullMode = CullMode.CullCounterClockwiseFace;
            rasterizerState.FillMode = FillMode.Solid;
            Program.game.GraphicsDevice.RasterizerState = rasterizerState;

            // Moves the world by the negative of the player's position, then rotates it about Z by
            // the yaw and about X by the negated pitch. This places the camera at the player
            // without changing viewMatrix.
            this.worldMatrix = Matrix.Identity
                                * Matrix.CreateTranslation(
                                    -players[0].x,
                                    -players[0].y,
                                    -players[0].z)

                    * Matrix.CreateFromAxisAngle(new Vector3(0, 0, 1), players[0].xy)
                    * Matrix.CreateFromAxisAngle(new Vector3(1, 0, 0), -players[0].lz)
                    ;

            basicEffect.World = worldMatrix;
            basicEffect.View = viewMatrix;
            basicEffect.Projection = projectionMatrix;
            basicEffect.LightingEnabled = true;
            basicEffect.TextureEnabled = true;

            //БАЗОВАЯ ГЕОМЕТРИЯ
            for (int bx = arena.minX(); bx <= arena.maxX(); bx++)
            {
                for (int by = arena.minY(); by <= arena.maxY(); by++)
                {
                    ArenaBlock block = arena.getBlock(bx, by);
                    float currentFloorHeight = arena.getFloorHeight(bx, by);

                    VertexPositionNormalTexture[] vertexBuffer = new VertexPositionNormalTexture[4];
                    int[] indexBuffer = new int[6];
                    Vector3 normal = new Vector3(0, 0, 1);

                    // Vertical texture coordinates come from absolute heights times this factor,
                    // so the texture repeats every textureHeight units of height and lines up
                    // across neighbouring blocks. For example, with textureHeight 2 a wall from
                    // height 0 to 1 spans v from 0 to -0.5.
                    float texHeight = 1f / block.textureHeight;
                    // Each block has up to six faces: 0 is the floor, 1 to 4 are step walls toward
                    // the +Y, -X, -Y and +X neighbours, and 5 is the ceiling. Every face starts as
                    // a floor quad that the switch then reshapes.
                    for (int wall = 0; wall < 6; wall++)
                    {
                        // Builds the floor quad at the current height as two triangles, 0-1-2 and
                        // 3-2-1.
                        int v = 0; //index of vertex
                        uint ind = 0; //index of index of vertex
                        vertexBuffer[v].Position = new Vector3(bx, by, currentFloorHeight);
                        vertexBuffer[v].TextureCoordinate = new Vector2(0, 0);
                        indexBuffer[ind++] = v++;
                        vertexBuffer[v].Position = new Vector3(bx, by + 1, currentFloorHeight);
                        vertexBuffer[v].TextureCoordinate = new Vector2(0, 1);
                        indexBuffer[ind++] = v++;
                        vertexBuffer[v].Position = new Vector3(bx + 1, by, currentFloorHeight);
                        vertexBuffer[v].TextureCoordinate = new Vector2(1, 0);
                        indexBuffer[ind++] = v++;
                        vertexBuffer[v].Position = new Vector3(bx + 1, by + 1, currentFloorHeight);
                        vertexBuffer[v].TextureCoordinate = new Vector2(1, 1);
                        indexBuffer[ind++] = v;
                        indexBuffer[ind++] = v - 1;
                        indexBuffer[ind++] = v - 2;
                        v++;

                        bool draw = true;
                        switch (wall)
                        {
                            case 0:
                                normal = new Vector3(0, 0, 1);
                                basicEffect.Texture = block.texture0;
                                break;
                            case 1:
                                float heightUp = arena.getFloorHeight(bx, by + 1);
                                // A wall is drawn only when the neighbour is lower, so each step
                                // is drawn once, by the higher block. Equal heights produce no
                                // wall. The quad is folded into the vertical plane y = by + 1,
                                // running from the current height down to the neighbour's height.
                                if (heightUp < currentFloorHeight)
                                {
                                    vertexBuffer[1].Position.Z = heightUp;
                                    vertexBuffer[3].Position.Z = heightUp;
                                    vertexBuffer[0].Position.Y = by + 1;
                                    vertexBuffer[2].Position.Y = by + 1;
                                    normal = new Vector3(0, 1, 0);
                                    basicEffect.Texture = block.texture1;
                                    vertexBuffer[0].TextureCoordinate = new Vector2(1f, -currentFloorHeight * texHeight);
                                    vertexBuffer[1].TextureCoordinate = new Vector2(1f, -heightUp * texHeight);
                                    vertexBuffer[2].TextureCoordinate = new Vector2(0f, -currentFloorHeight * texHeight);
                                    vertexBuffer[3].TextureCoordinate = new Vector2(0f, -heightUp * texHeight);
                                }
                                else
                                {
                                    draw = false;
                                }
                                break;
                            case 2:
                                float heightLeft = arena.getFloorHeight(bx - 1, by);
                                // Same rule for the -X neighbour: the quad becomes the plane x =
                                // bx, from the neighbour's height up to the current height.
                                if (heightLeft < currentFloorHeight)
                                {
                                    vertexBuffer[0].Position.Z = heightLeft;
                                    vertexBuffer[1].Position.Z = heightLeft;
                                    vertexBuffer[2].Position.X = bx;
                                    vertexBuffer[3].Position.X = bx;
                                    normal = new Vector3(-1, 0, 0);

                                    vertexBuffer[0].TextureCoordinate = new Vector2(1f, -heightLeft * texHeight);
                                    vertexBuffer[1].TextureCoordinate = new Vector2(0f, -heightLeft * texHeight);
                                    vertexBuffer[2].TextureCoordinate = new Vector2(1f, -currentFloorHeight * texHeight);
                                    vertexBuffer[3].TextureCoordinate = new Vector2(0f, -currentFloorHeight * texHeight);

                                    basicEffect.Texture = block.texture2;
                                }
                                else
                                {
                                    draw = false;
                                }
                                break;
                            case 3:
                                float heightDown = arena.getFloorHeight(bx, by - 1);
                                // Same rule for the -Y neighbour: the quad becomes the plane y =
                                // by. Here the lower edge gets the v coordinate of the neighbour's
                                // height, and the upper edge gets that of the current height.
                                if (heightDown < currentFloorHeight)
                                {
                                    float currentFloor0h = -currentFloorHeight * texHeight;
                                    float currentFloor1h = -heightDown * texHeight;
                                    vertexBuffer[0].Position.Z = heightDown;
                                    vertexBuffer[2].Position.Z = heightDown;
                                    vertexBuffer[1].Position.Y = by;
                                    vertexBuffer[3].Position.Y = by;
                                    normal = new Vector3(0, -1, 0);

                                    vertexBuffer[0].TextureCoordinate = new Vector2(0, currentFloor1h);
                                    vertexBuffer[1].TextureCoordinate = new Vector2(0, currentFloor0h);
                                    vertexBuffer[2].TextureCoordinate = new Vector2(1, currentFloor1h);
                                    vertexBuffer[3].TextureCoordinate = new Vector2(1, currentFloor0h);

                                    basicEffect.Texture = block.texture3;
                                }
                                else
                                {
                                    draw = false;
                                }
                                break;
                            case 4:
                                float heightRight = arena.getFloorHeight(bx + 1, by);
                                // Same rule for the +X neighbour: the quad becomes the plane x =
                                // bx + 1.
                                if (heightRight < currentFloorHeight)
                                {
                                    vertexBuffer[2].Position.Z = heightRight;
                                    vertexBuffer[3].Position.Z = heightRight;
                                    vertexBuffer[0].Position.X = bx + 1;
                                    vertexBuffer[1].Position.X = bx + 1;
                                    normal = new Vector3(1, 0, 0);

                                    vertexBuffer[0].TextureCoordinate = new Vector2(0, -currentFloorHeight * texHeight);
                                    vertexBuffer[1].TextureCoordinate = new Vector2(1, -currentFloorHeight * texHeight);
                                    vertexBuffer[2].TextureCoordinate = new Vector2(0, -heightRight * texHeight);
                                    vertexBuffer[3].TextureCoordinate = new Vector2(1, -heightRight * texHeight);

                                    basicEffect.Texture = block.texture4;
                                }
                                else
                                {
                                    draw = false;
                                }
                                break;
                            case 5:
                                float wallHeight = arena.getWallHeight();
                                // The ceiling sits at the arena's wall height. Its vertex order is
                                // rearranged so the winding and the normal face downward.
                                if (block.is_ceiling)
                                {
                                    vertexBuffer[0].Position = new Vector3(bx, by, wallHeight);
                                    vertexBuffer[1].Position = new Vector3(bx + 1, by, wallHeight);
                                    vertexBuffer[2].Position = new Vector3(bx, by + 1, wallHeight);
                                    vertexBuffer[3].Position = new Vector3(bx + 1, by + 1, wallHeight);

                                    normal = new Vector3(0, 0, -1);
                                    vertexBuffer[0].TextureCoordinate = new Vector2(0, 0);
                                    vertexBuffer[1].TextureCoordinate = new Vector2(1, 0);
                                    vertexBuffer[2].TextureCoordinate = new Vector2(0, 1);
                                    vertexBuffer[3].TextureCoordinate = new Vector2(1, 1);

                                    basicEffect.Texture = block.texture5;
                                }
                                else
                                {
                                    draw = false;
                                }
                                break;
                            default:
                                draw = false;
                                break;
                        }

                        // Each face has one normal, which is copied to all four vertices for
                        // lighting.
                        for (int i = 0; i < 4; i++)
                        {
                            vertexBuffer[i].Normal = normal;
                        }

                        if (draw)
                        {
                            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                            {
                                pass.Apply();
                                // Draws four vertices as two triangles, because six indices
                                // divided by 3 gives 2.
                                Program.game.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(
                                PrimitiveType.TriangleList,
                                vertexBuffer, 0, vertexBuffer.Length,
                                indexBuffer, 0, indexBuffer.Length / 3);
                            }
                        }
                    }

                    //МОДЕЛИ
                    foreach (Model model in block.models)
                    {
                        foreach (ModelMesh mesh in model.Meshes)
                        {
                            foreach (BasicEffect effect in mesh.Effects)
                            {
                                effect.EnableDefaultLighting();
                                effect.World = Matrix.CreateRotationZ(block.modelsRotZ)
                                    * Matrix.CreateTranslation(new Vector3(bx + 0.5f, by + 0.5f, currentFloorHeight))
                                    * worldMatrix;
                                effect.View = viewMatrix;
                                effect.Projection = projectionMatrix;
                                mesh.Draw();
                            }
                        }
                    }
                }
            }

            //ПОХОРОНЫ НА БЕГУ
            //tut дикий костыль
            foreach (Player player in this.players)
            {
                if (player != this.players[0] && player.life > 0)
                {
                    // t is the number of seconds since the player's dietime.
                    float t = (float)(gameTime.TotalGameTime.TotalMilliseconds - player.dietime) * 0.001f;
                    if ((player.life > 0) || (t < 2))
                    {
                        foreach (ModelMesh mesh in player.getModel().Meshes)
                        {
                            foreach (BasicEffect effect in mesh.Effects)
                            {
                                effect.EnableDefaultLighting();
                                // The model is turned by the negated yaw, moved to the player's
                                // position and then passed through the camera transform.
                                effect.World = Matrix.Identity
                                * Matrix.CreateRotationZ(-player.xy)
                                * Matrix.CreateTranslation(new Vector3(player.x, player.y, player.z))
                                * worldMatrix;
                                if (player.life == 0)
                                {
                                    if (t < 1)
                                        effect.World = Matrix.CreateTranslation(0, 0, -t * 0.45f) * effect.World;
                                    else
                                        effect.World = Matrix.CreateTranslation(0, 0, -0.45f) * effect.World;
                                    if (t < 0.9)
                                        effect.World = Matrix.CreateScale(1, 1, 1 - t) * effect.World;
                                    else
                                        effect.World = Matrix.CreateScale(1, 1, 0.1f) * effect.World;
                                }
                                effect.View = viewMatrix;
                                effect.Projection = projectionMatrix;
                                mesh.Draw();
                            }
                        }
                    }
                }
            }
            //КРОВЬ
            float scale; //tut dikiy костыль
            foreach (Player player in this.players)
            {
                // Each dead player other than players[0] gets a blood puddle at its base, z - 0.5.
                if (player != this.players[0] && player.life <= 0)
                {
                    foreach (ModelMesh mesh in this.bloodModel.Meshes)
                    {
                        foreach (BasicEffect effect in mesh.Effects)
                        {
                            if (arena.blood_bath)
                            {
                                scale = 0.5f;
                                effect.EnableDefaultLighting();
                                effect.World = Matrix.Identity
                                    * Matrix.CreateRotationZ(-player.xy)
                                    * Matrix.CreateTranslation(new Vector3(player.x, player.y, player.z - 0.5f))
                                    * worldMatrix;
                                float t = (float)(gameTime.TotalGameTime.TotalMilliseconds - player.dietime) * 0.001f;
                                // The puddle spreads over time. X and Y scale by 0.1 + t and Z by
                                // 1 / (1 + t), and the result is then halved. At t = 1 s that
                                // gives 0.55, 0.55 and 0.25.
                                effect.World
                                  = Matrix.CreateScale(0.1f + t, 0.1f + t, 1 / (1 + t))
                                  * effect.World;
                                effect.World
                                  = Matrix.CreateScale(scale, scale, scale)
                                  * effect.World;
                                effect.View = viewMatrix;
                                effect.Projection = projectionMatrix;
                                mesh.Draw();
                            }
                            else
                            {
                                scale = 0.5f;
                                effect.EnableDefaultLighting();
                                effect.World = Matrix.Identity
                                    * Matrix.CreateRotationZ(-player.xy)
                                    * Matrix.CreateTranslation(new Vector3(player.x, player.y, player.z - 0.5f))
                                    * worldMatrix;
                                float t = (float)(gameTime.TotalGameTime.TotalMilliseconds - player.dietime) * 0.001f;
                                // Outside a blood bath the growth uses the square root of t, so
                                // after 4 s the spread factor is 2.1 instead of 4.1.
                                t = (float)Math.Sqrt(t);
                                effect.World
                                  = Matrix.CreateScale(0.1f + t, 0.1f + t, 1 / (1 + t))
                                  * effect.World;
                                effect.World
                                  = Matrix.CreateScale(scale, scale, scale)
                                  * effect.World;
                                effect.View = viewMatrix;
                                effect.Projection = projectionMatrix;
                                mesh.Draw();
                            }
                        }
                    }
                }
            }

            //ПОДАРКИ
            foreach (Gift gift in this.gifts)
            {
                foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                {
                    pass.Apply();
                    foreach (ModelMesh mesh in this.giftModel.Meshes)
                    {
                        foreach (BasicEffect effect in mesh.Effects)
                        {
                            effect.EnableDefaultLighting();
                            // The gift model is scaled by -1, mirroring it through its origin,
                            // before being placed at the gift's position.
                            effect.World = Matrix.CreateScale(-1) * Matrix.CreateTranslation(gift.position) * worldMatrix;
                            effect.View = viewMatrix;
                            effect.Projection = projectionMatrix;
                            mesh.Draw();
                        }
                    }
                }

            }

            //конец
            base.Draw(gameTime);
        }

        /// <summary>
        /// Returns the nearest living player that a shot from w would hit, or null if none
        /// qualifies. (xl, yl) is w's facing direction, and (xp, yp) simplifies to (-cos, sin) of
        /// the yaw.
        /// </summary>
        public Player getPlayerShotedBy(Player w)
        {
            double xl = Math.Sin(w.xy),
                yl = Math.Cos(w.xy),
                xp = Math.Sin(w.xy - Math.PI / 2),
                yp = Math.Cos(w.xy - Math.PI / 2);

            double md = Double.PositiveInfinity;
            Player player = null;
            double hd, d;
            foreach (Player p in this.players)
            {
                if (p != w && p.life > 0)
                {
                    // hd is the perpendicular distance from p to the line of fire. A target counts
                    // only if this is under 0.5 and the second expression is positive. That
                    // expression equals the dot product of the facing direction with p - w, so it
                    // means p is in front. Example: w at (0,0) with yaw 0 faces (0,1); p at
                    // (0.3,5) gives hd = 0.3 and a dot product of 5, so p is a candidate.
                    hd = Math.Abs(xl * (w.y - p.y) - (w.x - p.x) * yl);
                    if (hd < 0.5
                        && 0 < xp * (w.y - p.y) - (w.x - p.x) * yp)
                    {
                        if (this.arena.is_clear_way_between(
                            new Vector3(p.x, p.y, p.z),
                            new Vector3(w.x, w.y, w.z)
                            ))
                        {
                            // Among candidates with a clear line to w, squared distances are
                            // compared to find the nearest. This avoids a square root and gives
                            // the same ordering.
                            d = Math.Pow(w.x - p.x, 2) + Math.Pow(w.y - p.y, 2);
                            if (d < md)
                            {
                                md = d;
                                player = p;
                            }
                        }
                    }
                }
            }
            return player;
        }
    }
}
