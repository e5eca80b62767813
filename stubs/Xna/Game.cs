// Stand-in for XNA 4.0: the game loop, its components and its window (a Windows Forms form).
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Keys = Microsoft.Xna.Framework.Input.Keys;

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        public TimeSpan ElapsedGameTime { get; internal set; }
        public TimeSpan TotalGameTime { get; internal set; }
    }

    public class GraphicsDeviceManager
    {
        public int PreferredBackBufferWidth = 800;
        public int PreferredBackBufferHeight = 480;
        public bool IsFullScreen;

        public GraphicsDeviceManager(Game game)
        {
            game.graphicsDeviceManager = this;
        }
    }

    public class GameComponent
    {
        public Game Game { get; private set; }
        public bool Enabled = true;

        public GameComponent(Game game)
        {
            Game = game;
        }

        public virtual void Initialize()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }
    }

    public class DrawableGameComponent : GameComponent
    {
        public bool Visible = true;
        public int DrawOrder;
        bool contentLoaded;

        public DrawableGameComponent(Game game) : base(game)
        {
        }

        public GraphicsDevice GraphicsDevice { get { return Game.GraphicsDevice; } }

        public override void Initialize()
        {
            base.Initialize();
            if (!contentLoaded)
            {
                contentLoaded = true;
                LoadContent();
            }
        }

        protected virtual void LoadContent()
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }
    }

    /// <summary>
    /// A component added to a running game is initialized at once; one added before the game starts
    /// is initialized when it starts.
    /// </summary>
    public class GameComponentCollection : Collection<GameComponent>
    {
        Game game;

        internal GameComponentCollection(Game game)
        {
            this.game = game;
        }

        protected override void InsertItem(int index, GameComponent item)
        {
            base.InsertItem(index, item);
            if (game.running)
                item.Initialize();
            else
                game.notYetInitialized.Add(item);
        }
    }

    public class Game
    {
        internal GraphicsDeviceManager graphicsDeviceManager;
        internal Collection<GameComponent> notYetInitialized = new Collection<GameComponent>();
        internal bool running;
        GameForm window;
        GameTime time = new GameTime();

        public GameComponentCollection Components { get; private set; }
        public ContentManager Content { get; private set; }
        public GraphicsDevice GraphicsDevice { get; private set; }

        public Game()
        {
            Components = new GameComponentCollection(this);
            Content = new ContentManager();
        }

        /// <summary>
        /// Opens the window and runs one Update and one Draw a tick until Exit.
        /// </summary>
        public void Run()
        {
            start();
            Timer timer = new Timer { Interval = 1000 / 60 };
            timer.Tick += delegate { RunOneFrame(); };
            timer.Start();
            Application.Run(window);
            timer.Stop();
        }

        /// <summary>
        /// One tick of the fixed step: ElapsedGameTime is 1/60 s and TotalGameTime adds it up. The
        /// game is started first if it has not been.
        /// </summary>
        public void RunOneFrame()
        {
            start();
            // Every tick advances game time by exactly 1/60 s however late the Windows Forms timer
            // fires, whereas XNA's fixed step runs extra Updates to catch up, so here game time
            // can fall behind the clock.
            time.ElapsedGameTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
            time.TotalGameTime += time.ElapsedGameTime;
            Update(time);
            Draw(time);
            window.Invalidate();
        }

        public void Exit()
        {
            window.Close();
        }

        void start()
        {
            if (GraphicsDevice != null)
                return;
            GraphicsDevice = new GraphicsDevice(graphicsDeviceManager.PreferredBackBufferWidth, graphicsDeviceManager.PreferredBackBufferHeight);
            window = new GameForm(GraphicsDevice, graphicsDeviceManager.IsFullScreen);
            WindowInput.window = window;
            Initialize();
            running = true;
        }

        protected virtual void Initialize()
        {
            while (notYetInitialized.Count != 0)
            {
                GameComponent component = notYetInitialized[0];
                notYetInitialized.RemoveAt(0);
                component.Initialize();
            }
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        /// <summary>
        /// Goes over a snapshot, so a component may change the collection from its own Update.
        /// </summary>
        protected virtual void Update(GameTime gameTime)
        {
            foreach (GameComponent component in Components.ToArray())
                if (component.Enabled)
                    component.Update(gameTime);
        }

        /// <summary>
        /// By DrawOrder, ties in the order added.
        /// </summary>
        protected virtual void Draw(GameTime gameTime)
        {
            foreach (DrawableGameComponent component in Components.OfType<DrawableGameComponent>().OrderBy(c => c.DrawOrder).ToArray())
                if (component.Visible)
                    component.Draw(gameTime);
        }
    }

    /// <summary>
    /// The game window: shows the back buffer scaled to its client area and hands its key and mouse
    /// events to WindowInput in back-buffer pixels. Full screen is borderless and covers the screen.
    /// </summary>
    class GameForm : Form
    {
        GraphicsDevice device;

        internal GameForm(GraphicsDevice device, bool fullScreen)
        {
            this.device = device;
            Text = "WindowsGame20110420";
            ClientSize = new System.Drawing.Size(device.Viewport.Width, device.Viewport.Height);
            DoubleBuffered = true;
            if (fullScreen)
            {
                FormBorderStyle = FormBorderStyle.None;
                StartPosition = FormStartPosition.Manual;
                // Full screen is only a borderless window over the primary screen, with the back
                // buffer kept at its preferred size and stretched to fit; XNA instead switches the
                // display mode.
                Bounds = Screen.PrimaryScreen.Bounds;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(device.backBuffer, ClientRectangle);
        }

        static Keys key(System.Windows.Forms.Keys code)
        {
            // Windows Forms reports both Shift keys as ShiftKey, so the right Shift also reads as
            // LeftShift, unlike XNA, which tells them apart; other codes are cast as they are.
            return code == System.Windows.Forms.Keys.ShiftKey ? Keys.LeftShift : (Keys)code;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            WindowInput.KeyDown(key(e.KeyCode));
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            WindowInput.KeyUp(key(e.KeyCode));
        }

        protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
        {
            return true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            WindowInput.MouseMove(e.X * device.Viewport.Width / Math.Max(1, ClientSize.Width), e.Y * device.Viewport.Height / Math.Max(1, ClientSize.Height));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            OnMouseMove(e);
            // Only the left and right buttons are tracked; XNA's MouseState also reports the
            // middle and extra buttons.
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
                WindowInput.MouseButton(e.Button == MouseButtons.Left, true);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            OnMouseMove(e);
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
                WindowInput.MouseButton(e.Button == MouseButtons.Left, false);
        }

        internal System.Drawing.Point fromBackBuffer(int x, int y)
        {
            return new System.Drawing.Point(x * ClientSize.Width / device.Viewport.Width, y * ClientSize.Height / device.Viewport.Height);
        }
    }
}
