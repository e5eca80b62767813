/*
 * Draws the buttons of a Windows Forms form inside the XNA window as plain gray rectangles with
 * their text, and draws the cursor as a textured square. A left-button press inside a button's
 * area calls PerformClick, which fires that button's Click handlers. Update and Draw both use
 * getButtonRect, which moves the form so it sits centred horizontally in the viewport.
 */
namespace WindowsGame20110420
{
    using System.Windows.Forms;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using ButtonState = Microsoft.Xna.Framework.Input.ButtonState;

    internal class ComponentMenuForm : DrawableGameComponent
    {
        Form form;
        /// <summary>
        /// Read when the component is built, so a mouse button that is already held does not count
        /// as a click on the first frame.
        /// </summary>
        private MouseState lastMouseState = Mouse.GetState();

        public ComponentMenuForm(Game game, Form form) : base(game)
        {
            this.form = form;
            form.Show();
        }

        public override void Draw(GameTime gameTime)
        {
            Game.GraphicsDevice.Clear(Color.Blue);
            SpriteFont font = Game.Content.Load<SpriteFont>("font");
            SpriteBatch batch = new SpriteBatch(Game.GraphicsDevice);

            // The foreach casts each control to Button, so every control on the form must be a
            // Button.
            foreach (Button button in form.Controls)
            {
                Rectangle rt = getButtonRect(button);
                batch.Begin();
                batch.Draw(Game.Content.Load<Texture2D>("white"), rt, Color.Gray);
                batch.DrawString(font, button.Text, new Vector2(rt.X + rt.Width / 2 - font.MeasureString(button.Text).X / 2, rt.Y), Color.Black);
                batch.End();
            }
            {//mouse
                int MOUSE_SIZE = 50;
                // Centres the 50 px cursor square on the mouse position from the last update.
                Rectangle rt = new Rectangle(lastMouseState.X - MOUSE_SIZE / 2, lastMouseState.Y - MOUSE_SIZE / 2, MOUSE_SIZE, MOUSE_SIZE);
                batch.Begin();
                batch.Draw(Game.Content.Load<Texture2D>("dative"), rt, Color.Gray);
                batch.End();
                batch.Dispose();
                // Puts back the device states that SpriteBatch changed, so any 3D drawing that
                // follows renders correctly.
                Game.GraphicsDevice.BlendState = BlendState.Opaque;
                Game.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                Game.GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
            }

            base.Draw(gameTime);
        }

        public override void Update(GameTime gameTime)
        {
            MouseState currentMouseState = Mouse.GetState();
            if (currentMouseState.LeftButton == ButtonState.Pressed &&
                lastMouseState.LeftButton == ButtonState.Released)
            {
                foreach (Button button in form.Controls)
                {
                    Rectangle rt = getButtonRect(button);
                    {//button
                        // The comparisons are strict, so a click exactly on a button's border is
                        // ignored.
                        if (rt.Top < currentMouseState.Y && currentMouseState.Y < rt.Bottom
                            && rt.Left < currentMouseState.X && currentMouseState.X < rt.Right)
                            button.PerformClick();
                    }
                }
            }
            // Saved on every frame, so a press counts only on the frame where the button goes from
            // released to pressed.
            lastMouseState = currentMouseState;
            base.Update(gameTime);
        }
        Rectangle getButtonRect(Button b)
        {
            int x = Game.GraphicsDevice.Viewport.Width;
            // This offset centres the form. With an 800 px viewport and a 300 px form, x = 250, so
            // a button at Left 20 is drawn at X 270. Top is used unchanged.
            x = x / 2 - form.Width / 2;
            return new Rectangle() { X = x + b.Left, Y = b.Top, Width = b.Width, Height = b.Height };
        }
    }
}
