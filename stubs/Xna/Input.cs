// Stand-in for XNA 4.0 input: the keyboard and mouse are the game window's, fed by its Windows Forms events.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// The keys the game names, with their Win32 key codes.
    /// </summary>
    public enum Keys
    {
        Back = 8, Enter = 13, Escape = 27, Space = 32,
        Left = 37, Up = 38, Right = 39, Down = 40,
        A = 65, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftShift = 160
    }

    public enum ButtonState { Released, Pressed }

    public struct KeyboardState
    {
        Keys[] pressed;

        internal KeyboardState(Keys[] keys)
        {
            pressed = keys;
        }

        public bool IsKeyDown(Keys key)
        {
            return GetPressedKeys().Contains(key);
        }

        public Keys[] GetPressedKeys()
        {
            return pressed ?? new Keys[0];
        }
    }

    public static class Keyboard
    {
        public static KeyboardState GetState()
        {
            return new KeyboardState(WindowInput.keys.ToArray());
        }
    }

    public struct MouseState
    {
        public int X, Y;
        public ButtonState LeftButton, RightButton;

        public static bool operator ==(MouseState a, MouseState b)
        {
            return a.X == b.X && a.Y == b.Y && a.LeftButton == b.LeftButton && a.RightButton == b.RightButton;
        }

        public static bool operator !=(MouseState a, MouseState b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is MouseState && this == (MouseState)obj;
        }

        public override int GetHashCode()
        {
            return X ^ (Y << 16);
        }
    }

    public static class Mouse
    {
        public static MouseState GetState()
        {
            return WindowInput.mouse;
        }

        /// <summary>
        /// Moves the pointer inside the game window; the new position is read back at once.
        /// </summary>
        public static void SetPosition(int x, int y)
        {
            WindowInput.MouseMove(x, y);
            GameForm window = WindowInput.window;
            if (window != null && window.Visible)
                System.Windows.Forms.Cursor.Position = window.PointToScreen(window.fromBackBuffer(x, y));
        }
    }

    /// <summary>
    /// What the game window's key and mouse events leave for Keyboard and Mouse; a test may press
    /// keys and move the mouse through it as the window does.
    /// </summary>
    public static class WindowInput
    {
        internal static HashSet<Keys> keys = new HashSet<Keys>();
        internal static MouseState mouse;
        internal static GameForm window;

        public static void KeyDown(Keys key)
        {
            keys.Add(key);
        }

        public static void KeyUp(Keys key)
        {
            keys.Remove(key);
        }

        /// <summary>
        /// Position in back-buffer pixels.
        /// </summary>
        public static void MouseMove(int x, int y)
        {
            mouse.X = x;
            mouse.Y = y;
        }

        public static void MouseButton(bool left, bool pressed)
        {
            ButtonState state = pressed ? ButtonState.Pressed : ButtonState.Released;
            if (left)
                mouse.LeftButton = state;
            else
                mouse.RightButton = state;
        }
    }
}
