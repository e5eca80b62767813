using System;
using System.Windows.Forms;

namespace WindowsGame20110420
{
    /// <summary>
    /// Shows the Setup dialog, then runs the game at the size it chose.
    /// </summary>
    static class Program
    {
        public static Game1 game;
        public static Random random = new Random();
        public static bool fullscreen = false;
        public static int screenWidth = 800;
        public static int screenHeight = 480;

        [STAThread]
        static void Main(string[] args)
        {
            FormSetup setup = new FormSetup();
            Application.Run(setup);

            if (setup.do_run)
            {
                game = new Game1();
                game.Run();
            }
        }
    }
}
