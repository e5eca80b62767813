/*
 * Program.Main is run by reflection on the test thread while a WinForms timer acts as the user.
 * Every 50 ms the timer fills in the setup dialog or, once the game exists, does one step in it.
 * Main blocks until the program ends, and the tick count then tells a clean exit from a forced
 * close. The last test uses FormSetup alone and checks the size and fullscreen values it writes to
 * Program.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace WindowsGame20110420.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Runs Program.Main while a timer does what a person would, one step a tick; a stuck run is
        /// closed after 200 ticks.
        /// </summary>
        static void runMain(Action<FormSetup> inSetup, Func<int, bool> inGame)
        {
            TestGame.start();
            // Cleared so that a game created by Main can be told apart; ExitInTheSetupDialog
            // expects it to stay null.
            Program.game = null;
            int tick = 0;
            // A WinForms timer raises Tick on this thread's message loop, so its steps run only
            // while Main is pumping messages.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                FormSetup setup = Application.OpenForms.OfType<FormSetup>().FirstOrDefault();
                // After 200 ticks every form is closed to end Main, and the assert below then
                // fails.
                if (++tick > 200)
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                        form.Close();
                else if (setup != null)
                    inSetup(setup);
                else if (Program.game != null && !inGame(tick))
                    tick = 1000;
            };
            timer.Start();
            // Main is found as a non-public static method and given an empty argument array.
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
            timer.Stop();
            Assert.True(tick <= 200, "the program did not end");
        }

        [Fact]
        public void StartOpensTheGameAtTheChosenSizeOnTheMenuAndExitEndsIt()
        {
            bool onMenu = false;
            runMain(setup =>
            {
                ((RadioButton)setup.Controls.Find("radioButton800", true)[0]).Checked = true;
                ((Button)setup.AcceptButton).PerformClick();
            }, tick =>
            {
                // The menu's fourth button is Exit.
                onMenu = Program.game.Components.OfType<ComponentMenuMain>().Any()
                    && Program.game.GraphicsDevice.Viewport.Width == 800 && Program.game.GraphicsDevice.Viewport.Height == 600;
                // y 225 falls in the fourth button, from 210 to 240.
                WindowInput.MouseMove(400, 225);
                // Pressed on even ticks and released on odd ones, so each click takes two ticks.
                WindowInput.MouseButton(true, tick % 2 == 0);
                return true;
            });
            Assert.True(onMenu);
        }

        [Fact]
        public void ExitInTheSetupDialogEndsTheProgram()
        {
            // Main must end without creating a game, so inGame is never called.
            runMain(setup => ((Button)setup.CancelButton).PerformClick(), tick => false);
            Assert.Null(Program.game);
        }

        [Fact]
        public void SetupStartSetsSizeAndFullscreenAndDefaultKeepsTheSize()
        {
            TestGame.start();
            FormSetup setup = new FormSetup();
            setup.Show();
            ((Button)setup.AcceptButton).PerformClick();
            Assert.True(setup.do_run);
            // start() already set 800 by 480 in a window, and accepting the defaults must leave
            // them that way.
            Assert.Equal(new[] { 800, 480 }, new[] { Program.screenWidth, Program.screenHeight });
            Assert.False(Program.fullscreen);

            setup = new FormSetup();
            setup.Show();
            ((RadioButton)setup.Controls.Find("radioButton800", true)[0]).Checked = true;
            ((RadioButton)setup.Controls.Find("radioButtonFullscreen", true)[0]).Checked = true;
            ((Button)setup.AcceptButton).PerformClick();
            // The 800 choice gives 800 by 600, and the fullscreen choice sets Program.fullscreen.
            Assert.Equal(new[] { 800, 600 }, new[] { Program.screenWidth, Program.screenHeight });
            Assert.True(Program.fullscreen);
        }
    }
}
