/*
 * Setup dialog shown before the game. Start copies the chosen window mode and resolution into
 * Program's static settings, sets do_run and closes the form; Exit ends the application instead.
 */
using System;
using System.Windows.Forms;

namespace WindowsGame20110420
{
    public partial class FormSetup : Form
    {
        /// <summary>
        /// Set only by Start, so if it is false after the form closes, Start was not used.
        /// </summary>
        public bool do_run;

        public FormSetup()
        {
            InitializeComponent();
        }

        private void Start_Click(object sender, EventArgs e)
        {
            do_run = true;

            // Fullscreen is written on every Start, true or false.
            if (radioButtonFullscreen.Checked)
            {
                Program.fullscreen = true;
            }
            else
            {
                Program.fullscreen = false;
            }

            // The Default option matches none of these branches, so Program.screenWidth and
            // screenHeight keep whatever values they already had.
            if (radioButton640.Checked)
            {
                Program.screenWidth = 640;
                Program.screenHeight = 480;
            }
            else
            if (radioButton800.Checked)
            {
                Program.screenWidth = 800;
                Program.screenHeight = 600;
            }
            else
            if (radioButton1024.Checked)
            {
                Program.screenWidth = 1024;
                Program.screenHeight = 768;
            }
            else
            if (radioButton1280.Checked)
            {
                Program.screenWidth = 1280;
                Program.screenHeight = 1024;
            }
            else
            if (radioButton1600.Checked)
            {
                Program.screenWidth = 1600;
                Program.screenHeight = 900;
            }
            else
            if (radioButton1920.Checked)
            {
                Program.screenWidth = 1920;
                Program.screenHeight = 1080;
            }

            this.Close();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            // Ends through Application.Exit; do_run stays false.
            Application.Exit();
        }
    }
}
