/*
 * Starts the application and routes its errors. Main hooks both unhandled-exception paths before
 * any window exists, initializes user options and picks the start form from the command line.
 * PostException is the common sink: it drops known GPU shutdown errors, shows the rest in a
 * message box on a master computer, and elsewhere appends them to Exception.txt next to the
 * executable. saveException reports its own failures back through PostException with
 * showMasterComputerOnly set, so a failed write is not retried as another write.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using Mibedor.ICE.MFC.Desktop;


namespace Mibedor.ICE.MFC
{
    static class Program
    {
        private const string exFileName = "Exception.txt";

        public static Color MibedorBlue
        {
            // FromArgb(int) takes alpha from the value's top byte; wrapping it in FromArgb(255,
            // ...) makes the color fully opaque whatever that byte is, here and in the three
            // colors below.
            get { return Color.FromArgb(255, Color.FromArgb(3562173)); }
        }

        public static Color MibedorLightBlue
        {
            get { return Color.FromArgb(255, Color.FromArgb(11258600)); }
        }

        public static Color MibedorLightGray
        {
            get { return Color.FromArgb(255, Color.FromArgb(8948621)); }
        }

        public static Color MibedorBlack
        {
            get { return Color.FromArgb(255, Color.FromArgb(4012341)); }
        }

        [STAThread]
        static void Main(string[] args)
        {
            // Both handlers are attached first so exceptions during startup are already caught;
            // CatchException sends UI-thread exceptions to Application_ThreadException instead of
            // ending the process.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            bool go = false;
            // Initialize returns null on success or a message text; on a message the user is told,
            // and Main returns without opening any form.
            string errorUserOption = Services.UserOptions.Initialize(Path.GetDirectoryName(Application.ExecutablePath));
            if (errorUserOption != null)
                MessageBox.Show(errorUserOption, "Mibedor ICE Notification", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
                go = true;

            if (go)
            {
                List<string> files = new List<string>();
                if (args != null && args.Length > 0)
                {
                    // Keeps only arguments whose lowercased text ends with the device-file
                    // extension. Example: with two such files and one other argument, MainFormICE
                    // opens with the two files.
                    for (int i = 0; i < args.Length; i++)
                        if(args[i].ToLower().EndsWith(Services.FileSystem.GetExtension(Services.FileSystem.DirectoryOfType.DeviceFiles)))  
                            files.Add(args[i]);
                }

                // Any matching file opens MainFormICE with the list; none opens MainFormGC.
                if (files.Count > 0)
                    Application.Run(new MainFormICE(files.ToArray()));
                else
                    Application.Run(new MainFormGC());
            }
        }

        public static void PostException(Exception ex, bool showMasterComputerOnly = false)
        {
            //suppress possible common exceptions that coincide with shutting-down GPU-pluggins 
            //such as when one application is disposing GPU resources and another is running Reset()
            if (ex.StackTrace.Contains("Microsoft.DirectX.Direct3D.Font.OnResetDevice()") || 
                ex.Message.StartsWith("InvalidArgument=Value of "))
                return;
            if (ex.StackTrace.Contains(@" Microsoft.DirectX.Direct3D.Device.Reset"))
                return;   //suppress exceptions that occur when the GPU state is shutting down
            
            
            // On a master computer every remaining exception is shown, whatever
            // showMasterComputerOnly says; the flag only stops the file log on other machines.
            if (Mibedor.Devices.BaseUserOptions.IsMasterComputer)
            {
                StringBuilder strb = new StringBuilder(ex.Message);
                strb.Append(ex.StackTrace);
                strb.Append(ex.Source);
                MessageBox.Show(strb.ToString(), "System Error");
            }
            else if (!showMasterComputerOnly)
            {
                if(ex.Message != null && !ex.Message.StartsWith("InvalidArgument=Value of "))
                {
                    // Each entry starts with a blank line and a timestamp, then the message, stack
                    // trace and source with no separator between them, plus the same three for one
                    // level of inner exception only.
                    DateTime dt = DateTime.Now;
                    List<string> list = new List<string>();
                    list.Add("\r\n" + dt.ToShortDateString() + " " + dt.ToShortTimeString() + "\r\n");
                    list.Add(ex.Message);
                    list.Add(ex.StackTrace);
                    list.Add(ex.Source);

                    if (ex.InnerException != null)
                    {
                        list.Add(ex.InnerException.Message);
                        list.Add(ex.InnerException.StackTrace);
                        list.Add(ex.InnerException.Source);
                    }

                    saveException(list);
                }
            }
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            if(e.Exception != null)
                PostException(e.Exception, false);
        }

        /// <summary>
        /// Receives unhandled exceptions that ThreadException does not, such as those on other
        /// threads; it logs the full ToString text on every machine, master or not, and shows
        /// nothing.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject != null)
            {
                DateTime dt = DateTime.Now;
                List<string> logLines = new List<string>();
                logLines.Add(dt.ToShortDateString() + " " + dt.ToShortTimeString() + "\n");
                logLines.Add(e.ExceptionObject.ToString());
                saveException(logLines);
            }
        }

        /// <summary>
        /// Fixed once by the static initializer: Exception.txt in the executable's folder.
        /// </summary>
        private static string exPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), exFileName);

        private static void saveException(List<string> list)
        {
            // A failure to write goes to PostException with showMasterComputerOnly true, which on
            // a non-master machine stops there instead of calling back into this method.
            try
            {
                if (list != null && list.Count > 0)
                {
                    // FileMode.Append creates the file if missing and writes at its end, so
                    // entries accumulate across runs.
                    using (StreamWriter sw = new StreamWriter(new FileStream(exPath, FileMode.Append)))
                    {
                        for (int i = 0; i < list.Count; i++)
                            sw.Write(list[i]);

                        sw.Flush();
                        sw.Close();
                    }
                }
            }
            catch (Exception exx) { PostException(exx, true); }
        }
    }
}
