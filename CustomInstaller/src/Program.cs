/*
 * Runs the progress dialog as a standalone application, so setup files are unpacked and run beside
 * the executable.
 */
using System;
using System.Windows.Forms;
using System.IO;
using CustomInstaller;

namespace CustomInstaller
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The executable's folder becomes the base under which FormDialog creates TEMP.
            string dir = Path.GetDirectoryName(Application.ExecutablePath);
            Application.Run(new FormDialog(dir));
        }
    }
}
