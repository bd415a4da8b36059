/*
 * Starts the app by creating and showing the main form first, then running a Game1 built on that
 * form's draw surface. GetGame hands that game out through the static form.
 */
using System;
using System.Windows.Forms;

namespace WelriTra
{
    static class Program
    {
        public static formMain form;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            form = new formMain();
            form.Show();

            form.theGame = new Game1(form.getDrawSurface(), form);
            form.theGame.Run();
        }

        public static Game1 GetGame()
        {
            return form.theGame;
        }
    }
}
