/*
 * The main menu is tested through keys, mouse hover and clicks, the credits roll, and
 * ComponentMenuForm, which shows a WinForms form inside the game. Each test restarts the game with
 * start() and checks which component is on screen through screen<T>().
 */
using Button = System.Windows.Forms.Button;
using Form = System.Windows.Forms.Form;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static WindowsGame20110420.Tests.TestGame;

namespace WindowsGame20110420.Tests
{
    public class MenuTests
    {
        [Fact]
        public void KeysChooseAndRunAButtonAndStopAtTheEnds()
        {
            start();
            // There are four buttons; from the first, three Downs reach the last and the extra two
            // stay there, so Up lands on the third, Credits.
            press(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Up, Keys.Enter);
            screen<ComponentCredits>();

            start();
            // Up on the first button stays on Arcade, and Space runs it as Enter does.
            press(Keys.Up, Keys.Space);
            screen<ComponentArcadeImage>();
        }

        [Fact]
        public void HoverSelectsAndAClickRuns()
        {
            // The buttons are 200 wide at the centre, at y = 60, 110, 160 and 210, 30 high.
            start();
            // y 125 falls in the second button (110 to 140), so hovering selects the top list,
            // which Enter then opens.
            WindowInput.MouseMove(400, 125);
            frames(1);
            press(Keys.Enter);
            screen<ComponentTopList>();

            start();
            // y 175 is inside the third button, Credits.
            click(400, 175);
            screen<ComponentCredits>();
        }

        [Fact]
        public void CreditsGoBackOnEscapeOrAtTheEndOfTheRoll()
        {
            start();
            press(Keys.Down, Keys.Down, Keys.Enter);
            press(Keys.Escape);
            screen<ComponentMenuMain>();

            press(Keys.Down, Keys.Down, Keys.Enter);
            // The roll must still show at 1100 frames and be back on the menu by 1200.
            frames(1100);
            screen<ComponentCredits>();
            frames(100);
            screen<ComponentMenuMain>();
        }

        [Fact]
        public void FormMenuDrawsTheButtonsAndClicksOnlyOnOne()
        {
            Microsoft.Xna.Framework.Game game = start();
            Form form = new Form { Width = 300 };
            Button button = new Button { Left = 10, Top = 40, Width = 100, Height = 30, Text = "Go" };
            int clicks = 0;
            button.Click += delegate { clicks++; };
            form.Controls.Add(button);
            // The menu form is put in place of every other component.
            game.Components.Clear();
            game.Components.Add(new ComponentMenuForm(game, form));
            frames(1);
            // The form is centred: its left edge is at 400 - 150 = 250.
            Assert.True(drawn(new Microsoft.Xna.Framework.Rectangle(260, 40, 100, 30), System.Drawing.Color.Gray));

            // (300, 55) lies inside the drawn button, x 260 to 360 and y 40 to 70; (450, 55) is
            // outside it, so the count stays at 1.
            click(300, 55);
            Assert.Equal(1, clicks);
            click(450, 55);
            Assert.Equal(1, clicks);
            form.Close();
        }
    }
}
