using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame20110420
{
    /// <summary>
    /// The play screen's 2D overlay: crosshair, gun, hit flash, and playerOne's life and score.
    /// DrawOrder 500 puts it over the 3D scene and the blood drops, under the mini map.
    /// </summary>
    class ComponentPlay2d : DrawableGameComponent
    {
        Texture2D textureCrosshair, textureCrosshairOnTarget, textureHandGun, textureHandGunFire, textureHited;

        /// <summary>
        /// Milliseconds the gun fire and the hit flash stay on screen.
        /// </summary>
        const double fireTime = 100, hitTime = 300;

        public ComponentPlay2d()
            : base(Program.game)
        {
            this.DrawOrder = 500;
        }

        protected override void LoadContent()
        {
            textureHandGun = Game.Content.Load<Texture2D>("handGun");
            textureHandGunFire = Game.Content.Load<Texture2D>("handGunFire");
            textureCrosshair = Game.Content.Load<Texture2D>("dative");
            textureCrosshairOnTarget = Game.Content.Load<Texture2D>("dativeG");
            textureHited = Game.Content.Load<Texture2D>("hited");
            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            Game1 game = Game as Game1;
            ComponentPlay play = game.play;
            Viewport viewport = GraphicsDevice.Viewport;
            double now = gameTime.TotalGameTime.TotalMilliseconds;
            SpriteBatch spriteBatch = new SpriteBatch(GraphicsDevice);

            spriteBatch.Begin();

            // The crosshair turns to dativeG while a living player stands in the line of fire.
            int crosshair_size = 50;
            spriteBatch.Draw(play.getPlayerShotedBy(play.playerOne) != null ? textureCrosshairOnTarget : textureCrosshair,
                new Rectangle(viewport.Width / 2 - crosshair_size / 2, viewport.Height / 2 - crosshair_size / 2, crosshair_size, crosshair_size),
                Color.White);

            // The gun fills the lower third from the centre rightward; it shows its fire just after a shot.
            spriteBatch.Draw(now - play.lastShotTime < fireTime ? textureHandGunFire : textureHandGun,
                new Rectangle(viewport.Width / 2, viewport.Height * 2 / 3, viewport.Width / 4, viewport.Height / 3),
                Color.White);

            if (now - play.playerOne.lastHitTime < hitTime)
            {
                spriteBatch.Draw(textureHited, new Rectangle(0, 0, viewport.Width, viewport.Height), Color.White);
            }

            spriteBatch.DrawString(game.font, "Life: " + play.playerOne.life, new Vector2(10, 10), Color.Red);
            spriteBatch.DrawString(game.font, "Score: " + play.playerOne.score, new Vector2(10, 10 + game.font.MeasureString("Score").Y), Color.Red);

            spriteBatch.End();
            spriteBatch.Dispose();

            Common.restore3Dsupport();
            base.Draw(gameTime);
        }
    }
}
