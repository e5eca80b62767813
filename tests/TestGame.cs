using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsGame20110420.Tests
{
    /// <summary>
    /// Starts the real Game1 as Program does and steps it a frame at a time, with keys and the mouse
    /// given through the stand-in's window input.
    /// </summary>
    static class TestGame
    {
        public static Game1 start()
        {
            foreach (Keys key in Enum.GetValues(typeof(Keys)))
                WindowInput.KeyUp(key);
            WindowInput.MouseButton(true, false);
            WindowInput.MouseButton(false, false);
            Program.screenWidth = 800;
            Program.screenHeight = 480;
            Program.fullscreen = false;
            Program.game = new Game1();
            Program.game.RunOneFrame();
            return Program.game;
        }

        /// <summary>
        /// Arcade level 1 as ArcadeStatePlay joins it, without its enemy generator.
        /// </summary>
        public static ComponentPlay level()
        {
            Game1 game = start();
            game.arcadeStageManager = new ArcadeStageManager();
            new ArcadeStatePlay(1).active();
            game.Components.Remove(screen<EnemysGenerator>());
            frames(1);
            return game.play;
        }

        public static void frames(int count)
        {
            for (int i = 0; i < count; i++)
                Program.game.RunOneFrame();
        }

        /// <summary>
        /// Runs frames until the condition holds, at most the given count; returns whether it held.
        /// </summary>
        public static bool until(Func<bool> condition, int count)
        {
            for (int i = 0; i < count && !condition(); i++)
                Program.game.RunOneFrame();
            return condition();
        }

        public static void press(params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                WindowInput.KeyDown(key);
                frames(1);
                WindowInput.KeyUp(key);
                frames(1);
            }
        }

        public static void click(int x, int y, bool left = true)
        {
            WindowInput.MouseMove(x, y);
            WindowInput.MouseButton(left, true);
            frames(1);
            WindowInput.MouseButton(left, false);
            frames(1);
        }

        public static T screen<T>()
        {
            return Program.game.Components.OfType<T>().Single();
        }

        public static object field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(owner);
        }

        public static void setField(object owner, string name, object value)
        {
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).SetValue(owner, value);
        }

        /// <summary>
        /// Whether the last frame drew the colour anywhere in the rectangle.
        /// </summary>
        public static bool drawn(Rectangle area, System.Drawing.Color color)
        {
            System.Drawing.Bitmap frame = Program.game.GraphicsDevice.backBuffer;
            for (int x = Math.Max(0, area.Left); x < Math.Min(frame.Width, area.Right); x++)
                for (int y = Math.Max(0, area.Top); y < Math.Min(frame.Height, area.Bottom); y++)
                    if (frame.GetPixel(x, y).ToArgb() == color.ToArgb())
                        return true;
            return false;
        }
    }
}
