using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame20110420
{
    /// <summary>
    /// The game: its window at the size and mode Program holds, the font every screen draws with,
    /// and the screens, which replace each other in Components. It opens on the main menu.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        public SpriteFont font;
        public ComponentPlay play;
        public ArcadeStageManager arcadeStageManager;

        /// <summary>
        /// The time of the current Update, for code outside the components (Player).
        /// </summary>
        public static GameTime gameTime;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = Program.screenWidth;
            graphics.PreferredBackBufferHeight = Program.screenHeight;
            graphics.IsFullScreen = Program.fullscreen;
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            startMainMenu();
            base.Initialize();
        }

        protected override void LoadContent()
        {
            font = Content.Load<SpriteFont>("font");
        }

        protected override void Update(GameTime gameTime)
        {
            Game1.gameTime = gameTime;
            base.Update(gameTime);
        }

        public void startMainMenu()
        {
            Components.Clear();
            Components.Add(new ComponentMenuMain(this));
        }
    }
}
