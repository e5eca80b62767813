/*
 * Runs a vertical menu of clickable buttons, each holding a label and a callback. addNewButton
 * stacks each new button 50 pixels below the previous one, centred horizontally. Update reads the
 * mouse and keyboard, compares them with the states stored from the previous call to find new
 * presses, moves the selection and runs actions. Draw paints every button, grey or white when
 * selected, and then a cursor sprite at the last stored mouse position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;




using Microsoft.Xna.Framework.Input;

namespace WindowsGame20110420
{
    class ComponentMenuHardcode : MyDrawableGameComponent
    {
        /// <summary>
        /// One menu entry: its screen rectangle, its label and the callback run when it is
        /// activated. rec is a struct field, so addNewButton sets its members directly on the
        /// stored button.
        /// </summary>
        public class MenuButton
        {
            public Rectangle rec;
            public string text;
            public ButtonAction action;
        }
        public delegate void ButtonAction();

        MenuButton selected;
        List<MenuButton> buttons = new List<MenuButton>();

        /// <summary>
        /// Y of the most recently added button. It starts at 10 and is raised before each use, so
        /// the first button sits at Y=60 and the second at Y=110, leaving a 20-pixel gap under each
        /// 30-pixel button.
        /// </summary>
        int lastAutoHeigh = 10;

        /// <summary>
        /// Both states are captured when the component is built, so the first Update compares
        /// against the input at construction time.
        /// </summary>
        MouseState lastMouseState = Mouse.GetState();
        protected KeyboardState lastKeyboardState = Keyboard.GetState();

        public ComponentMenuHardcode(Game1 game) : base(game) { }

        public void addNewButton(string label, ButtonAction action)
        {
            this.lastAutoHeigh += 50;
            MenuButton newButton = new MenuButton();
            newButton.text = label;
            newButton.action = action;
            newButton.rec.Y = this.lastAutoHeigh;
            newButton.rec.Height = 30;
            newButton.rec.Width = 200;
            // Centres the 200-pixel button in the viewport width read at the time of the call. For
            // an 800-pixel viewport X = 400 - 100 = 300. Later viewport changes do not move
            // existing buttons.
            newButton.rec.X = Game.GraphicsDevice.Viewport.Width / 2 - newButton.rec.Width / 2;
            this.buttons.Add(newButton);
        }
        //stuff
        public override void Draw(GameTime gameTime)
        {
            Game.GraphicsDevice.Clear(Color.Black);
            
            Game1 game = Game as Game1;
            // A new SpriteBatch is created on every frame and disposed after the cursor is drawn
            // below.
            SpriteBatch spriteBatch = new SpriteBatch(Game.GraphicsDevice);

            foreach (MenuButton button in buttons)
            {
                Rectangle buttonRectangle = button.rec;
                spriteBatch.Begin();
                Color color = Color.Gray;
                if (button == selected)
                {
                    color = Color.White;
                }
                spriteBatch.Draw(
                    Game.Content.Load<Texture2D>("white"),
                    buttonRectangle,
                    color);
                // Text is centred horizontally by measuring its width with the game font, and its
                // top is aligned with the top of the button.
                spriteBatch.DrawString(game.font, button.text,
                    new Vector2(buttonRectangle.X + buttonRectangle.Width / 2 - game.font.MeasureString(button.text).X / 2,
                            buttonRectangle.Y),
                    Color.Black);
                spriteBatch.End();
            }
            
            //tut легаси
            #region mouse
            {
                int cursor_size = 50;
                Rectangle cursor_rectangle = new Rectangle(lastMouseState.X - cursor_size / 2, lastMouseState.Y - cursor_size / 2, cursor_size, cursor_size);
                spriteBatch.Begin();
                spriteBatch.Draw(Game.Content.Load<Texture2D>("dative"), cursor_rectangle, Color.Gray);
                spriteBatch.End();
                spriteBatch.Dispose();
                // SpriteBatch changes the blend, depth and sampler states, so they are reset here
                // for any 3D drawing that follows.
                Game.GraphicsDevice.BlendState = BlendState.Opaque;
                Game.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                Game.GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

                base.Draw(gameTime);
            }
            #endregion
        }
        public override void Update(GameTime gameTime)
        {
            //выбираем кнопку, если не выбрано
            if (selected == null && 0 < buttons.Count)
            {
                selected = buttons.First();
            }

            //обрабатываем мышку
            MouseState ms = Mouse.GetState();
            // Hovering changes the selection only when the mouse state differs from the last one.
            // A mouse that is not moving therefore does not override a selection made with the
            // keyboard.
            if (lastMouseState != ms)
            {
                MenuButton Button = getButtonUnderMouse(ms);
                if (Button != null)
                {
                    selected = Button;
                }
            }
            // A click is a press of the left button while the stored state was released. It runs
            // the action of the button under the pointer and ends Update for this frame.
            if (ms.LeftButton == ButtonState.Pressed && lastMouseState.LeftButton == ButtonState.Released)
            {
                MenuButton Button = getButtonUnderMouse(ms);
                if (Button != null)
                {
                    Button.action.Invoke();
                }
                return;
            }
            lastMouseState = ms;

            KeyboardState ks = Keyboard.GetState();
            // Down moves the selection to the button after the current one in list order. On the
            // last button nothing matches after it, so the selection stays; there is no
            // wrap-around.
            if (ks.IsKeyDown(Keys.Down) && !lastKeyboardState.IsKeyDown(Keys.Down))
            {
                bool is_select_next = false;
                foreach (MenuButton button in buttons)
                {
                    if (is_select_next)
                    {
                        selected = button;
                        break;
                    }
                    if (button == selected)
                    {
                        is_select_next = true;
                    }
                }
            }
            if (ks.IsKeyDown(Keys.Up) && !lastKeyboardState.IsKeyDown(Keys.Up))
            {
                // Up walks the list while remembering the previous button. When the selection is
                // the first button, last is still null and nothing changes.
                MenuButton last = null;
                foreach (MenuButton button in buttons)
                {
                    if (button == selected)
                    {
                        if (last == null)
                        {
                            break;
                        }
                        else
                        {
                            selected = last;
                            break;
                        }
                    }
                    last = button;
                }
            }
            // Enter or Space, counted only on the frame the key goes down, runs the selected
            // button's action. With no buttons, selected stays null and nothing happens.
            if ((ks.IsKeyDown(Keys.Enter) && !lastKeyboardState.IsKeyDown(Keys.Enter))
                || (ks.IsKeyDown(Keys.Space) && !lastKeyboardState.IsKeyDown(Keys.Space)))
            {
                if (selected != null)
                {
                    selected.action.Invoke();
                    return;
                }
            }
            lastKeyboardState = ks;
            base.Update(gameTime);
        }
        /// <summary>
        /// Uses strict comparisons, so a point exactly on a button's edge does not hit it. When
        /// rectangles overlap, the first matching button in list order wins. Returns null when the
        /// pointer is over no button.
        /// </summary>
        private MenuButton getButtonUnderMouse(MouseState ms)
        {
            foreach (MenuButton button in this.buttons)
            {
                Rectangle br = button.rec;
                if (br.Top < ms.Y && ms.Y < br.Bottom
                    && br.Left < ms.X && ms.X < br.Right)
                {
                    return button;
                }
            }
            return null;
        }

    }
}
