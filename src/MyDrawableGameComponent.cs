/*
 * Turns keyboard polling into key-down and key-up events for subclasses. Each Update compares the
 * pressed keys with the previous frame's, calls OnKeyUp for released keys and then OnKeyDown for
 * newly pressed ones.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame20110420
{
    class MyDrawableGameComponent : Microsoft.Xna.Framework.DrawableGameComponent
    {
        Keys[] lastPressedKeys = null;

        public MyDrawableGameComponent(Game1 game)
            : base(game)
        {
            KeyboardState ks = Keyboard.GetState();

            // Keys already held at construction are not reported as new presses, so a key still
            // down when the component appears does not trigger it.
            lastPressedKeys = ks.GetPressedKeys();
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState ks = Keyboard.GetState();
            Keys[] pressedKeys = ks.GetPressedKeys();

            foreach (Keys lastKey in lastPressedKeys)
            {
                if (!pressedKeys.Contains(lastKey))
                {
                    OnKeyUp(lastKey);
                }
            }

            foreach (Keys key in pressedKeys)
            {
                if (!lastPressedKeys.Contains(key))
                {
                    OnKeyDown(key);
                }
            }

            lastPressedKeys = pressedKeys;
            base.Update(gameTime);
        }

        virtual public void OnKeyDown(Keys key)
        {
        }

        virtual protected void OnKeyUp(Keys key)
        {
        }
    }
}
