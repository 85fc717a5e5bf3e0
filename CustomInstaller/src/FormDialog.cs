/*
 * Shows a small tool window with no control box that unpacks setup files from embedded resources
 * into a TEMP folder under a given directory, runs DXSETUP.exe from there with /silent and no
 * window, and animates a status label while it runs. The constructor stores the directory and
 * prepares a 500 ms timer, and OnLoad does the unpacking, starts the process and only then enables
 * the timer. Each tick advances the dot animation and checks whether the process has exited.
 * terminate is reached from the tick or from the Exited handler; it stops the timer, deletes the
 * TEMP folder and closes the form with DialogResult.OK. Any SystemException during setup shows its
 * message and closes the form with DialogResult.Abort, which Installer1 treats as failure, so it
 * writes no log file.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CustomInstaller
{
    public class FormDialog : Form
    {
        /// <summary>
        /// Counts timer ticks, and its value modulo 5 picks which of the five dot frames label1
        /// shows; it starts at 0, so the first tick shows one dot.
        /// </summary>
        private int tickCount = 0;
        /// <summary>
        /// Base directory passed to the constructor; OnLoad does nothing but close when it is null,
        /// and otherwise creates the TEMP folder inside it.
        /// </summary>
        private string asmDir;
        /// <summary>
        /// Handle to the running DXSETUP.exe, set in OnLoad; the tick handler and terminate read
        /// it, so they rely on OnLoad having started the process before the timer is enabled.
        /// </summary>
        private System.Diagnostics.Process process;
        /// <summary>
        /// Full path of the TEMP folder returned by _createTempDirectory; terminate deletes it
        /// recursively once setup has finished, so it must hold the same path the files were
        /// written to.
        /// </summary>
        private string dirTemp;

        /// <summary>
        /// Designer container that Dispose releases when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Windows Forms timer, so Tick runs on the UI thread and can write to label1 directly; it
        /// drives both the animation and the check for process exit.
        /// </summary>
        private Timer animationTimer;
        /// <summary>
        /// Status line docked at the bottom of the form; the constructor, OnLoad, the tick handler
        /// and the error path all write their text to it.
        /// </summary>
        private Label label1;
        /// <summary>
        /// Fixed caption shown just above label1; no code after InitializeComponent changes its
        /// text.
        /// </summary>
        private Label label2;
        private PrintPreviewDialog printPreviewDialog1;

        /// <summary>
        /// Takes the folder under which the setup files are unpacked: Program passes the
        /// executable's folder, and Installer1 passes the folder of the installed assembly. Only
        /// the controls and the timer are built here, and all file and process work waits until
        /// OnLoad.
        /// </summary>
        public FormDialog(string execDir)
        {

            // Must be stored before OnLoad runs, because OnLoad uses it to decide whether to do
            // anything at all.
            asmDir = execDir;

            //Doumentation form needed features
            InitializeComponent();

            // Shows the base directory until OnLoad overwrites this text with the initializing
            // message.
            label1.Text = execDir;

            // Initialize Timer
            animationTimer = new Timer();
            // Half a second per frame means the five frames make one full dot cycle every 2.5
            // seconds, and the tick's exit check notices the end of setup within about one
            // interval.
            animationTimer.Interval = 500;
            // The handler is only wired here, not started; OnLoad enables the timer after
            // Process.Start returns, so on the normal path the tick handler has a process to
            // check.
            animationTimer.Tick += new EventHandler(animationTimer_Tick);
        }

        #region Overriden Methods

        /// <summary>
        /// Runs the whole setup on the UI thread while the form loads, writing every resource to
        /// disk before returning. After that, completion is driven by the timer and terminate
        /// rather than by this method.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Raise the Load event first, so any Load handlers run before the unpacking starts.
            base.OnLoad(e);

            // A null base directory leaves nowhere to unpack, so the form closes without touching
            // the disk or starting any process.
            if (asmDir == null)
            {
                // No DialogResult is set here, so a modal caller gets Cancel back from ShowDialog
                // and Installer1 writes no log file.
                Close();
            }
            else
            {
                // Steps in order: let pending messages paint the form, pause half a second, show
                // the initializing text, unpack every resource into TEMP, then start DXSETUP.exe
                // from that folder with /silent and hook its exit. The timer is enabled last, so
                // ticks begin only once a process exists. DXSETUP.exe and its companion files must
                // all be on disk before Process.Start is called.
                try
                {
                    // Refresh Screen
                    System.Windows.Forms.Application.DoEvents();

                    // Wait for some show
                    System.Threading.Thread.Sleep(500);

                    // Update Visual
                    label1.Text = "Iniializing setup";

                    // Create a Temporal Directory
                    dirTemp = _createTempDirectory(asmDir);

                    // Format Call
                    var info = new ProcessStartInfo(Path.Combine(dirTemp, @"DXSETUP.exe"),
                         @"/silent");
                    // CreateNoWindow is honoured only when UseShellExecute is false, which the
                    // next line sets.
                    info.CreateNoWindow = true;
                    // Starts the executable directly by its full path inside TEMP instead of going
                    // through the shell.
                    info.UseShellExecute = false;

                    // Starting Process
                    this.process = System.Diagnostics.Process.Start(info);

                    // Looking for process termination
                    process.Exited += new EventHandler(process_Exited);

                    // Start Timer Out
                    animationTimer.Enabled = true;
                }
                catch (SystemException exc)
                {
                    // Write failures from unpacking and start failures from Process.Start all
                    // derive from SystemException and land here; the exception message replaces
                    // the status text.
                    label1.Text = exc.Message;
                    // Pauses two seconds before the form closes.
                    System.Threading.Thread.Sleep(2000);

                    //Dispose
                    this.DialogResult = System.Windows.Forms.DialogResult.Abort;
                    // Abort is set before Close, so ShowDialog returns a result other than OK and
                    // Installer1 leaves the install unmarked by its log file.
                    Close();
                }
            }
        }

        #endregion

        #region Finalize
        /// <summary>
        /// Terminate Execution
        /// </summary>
        void process_Exited(object sender, EventArgs e)
        {
            // Sends process exit into the same shutdown path as the timer's HasExited check.
            this.terminate();
        }
        #endregion

        #region Animation Timer Tick
        /// <summary>
        /// Runs every 500 ms once OnLoad enables the timer. It first updates the animated text,
        /// then checks the process, so the form finishes within about one interval after setup
        /// exits.
        /// </summary>
        private void animationTimer_Tick(object sender, EventArgs e)
        {
            // The post-increment uses the old count, then advances it. With tickCount 7, 7 % 5 is
            // 2, so label1 gets three dots and tickCount becomes 8; the number of dots is always
            // the remainder plus one.
            switch (tickCount++ % 5)
            {
                case 0:
                    label1.Text = string.Format("Processing Libraries.");
                    break;
                case 1:
                    label1.Text = string.Format("Processing Libraries..");
                    break;
                case 2:
                    label1.Text = string.Format("Processing Libraries...");
                    break;
                case 3:
                    label1.Text = string.Format("Processing Libraries....");
                    break;
                case 4:
                    label1.Text = string.Format("Processing Libraries.....");
                    break;
            }

            // Once the process has exited, terminate stops the timer, so no further ticks run
            // after this one.
            if (this.process.HasExited)
                this.terminate();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Terminate all
        /// </summary>
        private void terminate()
        {
            // Soptping time
            animationTimer.Stop();
            // On a Windows Forms timer, Stop and Enabled = false both turn the timer off, so later
            // ticks cannot reach terminate again.
            animationTimer.Enabled = false;

            // Finalize Proccess
            this.process.Close();

            // Clean up temp dir
            Directory.Delete(dirTemp,true);

            // This is reached after the process handle is released and TEMP, with everything in
            // it, is deleted recursively. Process.Close frees only the handle, and the setup
            // program has already exited when the tick path gets here. OK tells Installer1 to
            // write its log file, so later installs skip this dialog.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            // Closing a modal form makes ShowDialog return the DialogResult just set. Under
            // Program.Main, this ends Application.Run and the result is not read.
            Close();
        }
       
        #region Temporal Directory Creation

        /// <summary>
        /// Create a temporal directory from the byte stream data in resources
        /// </summary>
        private static string _createTempDirectory(string dirBase)
        {
            // The folder name is fixed, so every run unpacks into the same path; for example,
            // dirBase "C:\App" gives "C:\App\TEMP".
            string dirTemp = Path.Combine(dirBase,"TEMP");

            // CreateDirectory does nothing when the folder already exists, so a TEMP left from an
            // earlier run is reused without an error.
            Directory.CreateDirectory(dirTemp);
            // Each call writes one embedded resource to a file of the given name, starting with
            // the setup program, then its DLLs and cab archives, all side by side in one folder. A
            // write that throws stops the sequence and propagates to the catch in OnLoad, leaving
            // the files already written in place.
            _createFile(dirTemp, "DXSETUP.exe", CustomInstaller.Properties.Resources.DXSETUP);
            _createFile(dirTemp, "DSETUP.dll", CustomInstaller.Properties.Resources.DSETUP);
            _createFile(dirTemp, "dsetup32.dll", CustomInstaller.Properties.Resources.dsetup32);
            _createFile(dirTemp, "Apr2005_d3dx9_25_x64.cab", CustomInstaller.Properties.Resources.Apr2005_d3dx9_25_x64);
            _createFile(dirTemp, "Apr2005_d3dx9_25_x86.cab", CustomInstaller.Properties.Resources.Apr2005_d3dx9_25_x86);
            _createFile(dirTemp, "Apr2006_d3dx9_30_x64.cab", CustomInstaller.Properties.Resources.Apr2006_d3dx9_30_x64);
            _createFile(dirTemp, "Apr2006_d3dx9_30_x86.cab", CustomInstaller.Properties.Resources.Apr2006_d3dx9_30_x86);
            _createFile(dirTemp, "Apr2006_MDX1_x86.cab", CustomInstaller.Properties.Resources.Apr2006_MDX1_x86);
            _createFile(dirTemp, "Apr2006_MDX1_x86_Archive.cab", CustomInstaller.Properties.Resources.Apr2006_MDX1_x86_Archive);
            _createFile(dirTemp, "Apr2006_XACT_x64.cab", CustomInstaller.Properties.Resources.Apr2006_XACT_x64);
            _createFile(dirTemp, "Apr2006_XACT_x86.cab", CustomInstaller.Properties.Resources.Apr2006_XACT_x86);
            _createFile(dirTemp, "Apr2006_xinput_x64.cab", CustomInstaller.Properties.Resources.Apr2006_xinput_x64);
            _createFile(dirTemp, "Apr2006_xinput_x86.cab", CustomInstaller.Properties.Resources.Apr2006_xinput_x86);
            _createFile(dirTemp, "APR2007_d3dx10_33_x64.cab", CustomInstaller.Properties.Resources.APR2007_d3dx10_33_x64);
            _createFile(dirTemp, "APR2007_d3dx10_33_x86.cab", CustomInstaller.Properties.Resources.APR2007_d3dx10_33_x86);
            _createFile(dirTemp, "APR2007_d3dx9_33_x64.cab", CustomInstaller.Properties.Resources.APR2007_d3dx9_33_x64);
            _createFile(dirTemp, "APR2007_d3dx9_33_x86.cab", CustomInstaller.Properties.Resources.APR2007_d3dx9_33_x86);
            _createFile(dirTemp, "APR2007_XACT_x64.cab", CustomInstaller.Properties.Resources.APR2007_XACT_x64);
            _createFile(dirTemp, "APR2007_XACT_x86.cab", CustomInstaller.Properties.Resources.APR2007_XACT_x86);
            _createFile(dirTemp, "APR2007_xinput_x64.cab", CustomInstaller.Properties.Resources.APR2007_xinput_x64);
            _createFile(dirTemp, "APR2007_xinput_x86.cab", CustomInstaller.Properties.Resources.APR2007_xinput_x86);
            _createFile(dirTemp, "Aug2005_d3dx9_27_x64.cab", CustomInstaller.Properties.Resources.Aug2005_d3dx9_27_x64);
            _createFile(dirTemp, "Aug2005_d3dx9_27_x86.cab", CustomInstaller.Properties.Resources.Aug2005_d3dx9_27_x86);
            _createFile(dirTemp, "AUG2006_XACT_x64.cab", CustomInstaller.Properties.Resources.AUG2006_XACT_x64);
            _createFile(dirTemp, "AUG2006_XACT_x86.cab", CustomInstaller.Properties.Resources.AUG2006_XACT_x86);
            _createFile(dirTemp, "AUG2006_xinput_x64.cab", CustomInstaller.Properties.Resources.AUG2006_xinput_x64);
            _createFile(dirTemp, "AUG2006_xinput_x86.cab", CustomInstaller.Properties.Resources.AUG2006_xinput_x86);
            _createFile(dirTemp, "AUG2007_d3dx10_35_x64.cab", CustomInstaller.Properties.Resources.AUG2007_d3dx10_35_x64);
            _createFile(dirTemp, "AUG2007_d3dx10_35_x86.cab", CustomInstaller.Properties.Resources.AUG2007_d3dx10_35_x86);
            _createFile(dirTemp, "AUG2007_d3dx9_35_x64.cab", CustomInstaller.Properties.Resources.AUG2007_d3dx9_35_x64);
            _createFile(dirTemp, "AUG2007_d3dx9_35_x86.cab", CustomInstaller.Properties.Resources.AUG2007_d3dx9_35_x86);
            _createFile(dirTemp, "AUG2007_XACT_x64.cab", CustomInstaller.Properties.Resources.AUG2007_XACT_x64);
            _createFile(dirTemp, "AUG2007_XACT_x86.cab", CustomInstaller.Properties.Resources.AUG2007_XACT_x86);
            _createFile(dirTemp, "Aug2008_d3dx10_39_x64.cab", CustomInstaller.Properties.Resources.Aug2008_d3dx10_39_x64);
            _createFile(dirTemp, "Aug2008_d3dx10_39_x86.cab", CustomInstaller.Properties.Resources.Aug2008_d3dx10_39_x86);
            _createFile(dirTemp, "Aug2008_d3dx9_39_x64.cab", CustomInstaller.Properties.Resources.Aug2008_d3dx9_39_x64);
            _createFile(dirTemp, "Aug2008_d3dx9_39_x86.cab", CustomInstaller.Properties.Resources.Aug2008_d3dx9_39_x86);
            _createFile(dirTemp, "Aug2008_XACT_x64.cab", CustomInstaller.Properties.Resources.Aug2008_XACT_x64);
            _createFile(dirTemp, "Aug2008_XACT_x86.cab", CustomInstaller.Properties.Resources.Aug2008_XACT_x86);
            _createFile(dirTemp, "Aug2008_XAudio_x64.cab", CustomInstaller.Properties.Resources.Aug2008_XAudio_x64);
            _createFile(dirTemp, "Aug2008_XAudio_x86.cab", CustomInstaller.Properties.Resources.Aug2008_XAudio_x86);
            _createFile(dirTemp, "Aug2009_D3DCompiler_42_x64.cab", CustomInstaller.Properties.Resources.Aug2009_D3DCompiler_42_x64);
            _createFile(dirTemp, "Aug2009_D3DCompiler_42_x86.cab", CustomInstaller.Properties.Resources.Aug2009_D3DCompiler_42_x86);
            _createFile(dirTemp, "Aug2009_d3dcsx_42_x64.cab", CustomInstaller.Properties.Resources.Aug2009_d3dcsx_42_x64);
            _createFile(dirTemp, "Aug2009_d3dcsx_42_x86.cab", CustomInstaller.Properties.Resources.Aug2009_d3dcsx_42_x86);
            _createFile(dirTemp, "Aug2009_d3dx10_42_x64.cab", CustomInstaller.Properties.Resources.Aug2009_d3dx10_42_x64);
            _createFile(dirTemp, "Aug2009_d3dx10_42_x86.cab", CustomInstaller.Properties.Resources.Aug2009_d3dx10_42_x86);
            _createFile(dirTemp, "Aug2009_d3dx11_42_x64.cab", CustomInstaller.Properties.Resources.Aug2009_d3dx11_42_x64);
            _createFile(dirTemp, "Aug2009_d3dx11_42_x86.cab", CustomInstaller.Properties.Resources.Aug2009_d3dx11_42_x86);
            _createFile(dirTemp, "Aug2009_d3dx9_42_x64.cab", CustomInstaller.Properties.Resources.Aug2009_d3dx9_42_x64);
            _createFile(dirTemp, "Aug2009_d3dx9_42_x86.cab", CustomInstaller.Properties.Resources.Aug2009_d3dx9_42_x86);
            _createFile(dirTemp, "Aug2009_XACT_x64.cab", CustomInstaller.Properties.Resources.Aug2009_XACT_x64);
            _createFile(dirTemp, "Aug2009_XACT_x86.cab", CustomInstaller.Properties.Resources.Aug2009_XACT_x86);
            _createFile(dirTemp, "Aug2009_XAudio_x64.cab", CustomInstaller.Properties.Resources.Aug2009_XAudio_x64);
            _createFile(dirTemp, "Aug2009_XAudio_x86.cab", CustomInstaller.Properties.Resources.Aug2009_XAudio_x86);
            _createFile(dirTemp, "Dec2005_d3dx9_28_x64.cab", CustomInstaller.Properties.Resources.Dec2005_d3dx9_28_x64);
            _createFile(dirTemp, "Dec2005_d3dx9_28_x86.cab", CustomInstaller.Properties.Resources.Dec2005_d3dx9_28_x86);
            _createFile(dirTemp, "DEC2006_d3dx10_00_x64.cab", CustomInstaller.Properties.Resources.DEC2006_d3dx10_00_x64);
            _createFile(dirTemp, "DEC2006_d3dx10_00_x86.cab", CustomInstaller.Properties.Resources.DEC2006_d3dx10_00_x86);
            _createFile(dirTemp, "DEC2006_d3dx9_32_x64.cab", CustomInstaller.Properties.Resources.DEC2006_d3dx9_32_x64);
            _createFile(dirTemp, "DEC2006_d3dx9_32_x86.cab", CustomInstaller.Properties.Resources.DEC2006_d3dx9_32_x86);
            _createFile(dirTemp, "DEC2006_XACT_x64.cab", CustomInstaller.Properties.Resources.DEC2006_XACT_x64);
            _createFile(dirTemp, "DEC2006_XACT_x86.cab", CustomInstaller.Properties.Resources.DEC2006_XACT_x86);
            _createFile(dirTemp, "dxdllreg_x86.cab", CustomInstaller.Properties.Resources.dxdllreg_x86);
            _createFile(dirTemp, "dxupdate.cab", CustomInstaller.Properties.Resources.dxupdate);
            _createFile(dirTemp, "Feb2005_d3dx9_24_x64.cab", CustomInstaller.Properties.Resources.Feb2005_d3dx9_24_x64);
            _createFile(dirTemp, "Feb2005_d3dx9_24_x86.cab", CustomInstaller.Properties.Resources.Feb2005_d3dx9_24_x86);
            _createFile(dirTemp, "Feb2006_d3dx9_29_x64.cab", CustomInstaller.Properties.Resources.Feb2006_d3dx9_29_x64);
            _createFile(dirTemp, "Feb2006_d3dx9_29_x86.cab", CustomInstaller.Properties.Resources.Feb2006_d3dx9_29_x86);
            _createFile(dirTemp, "Feb2006_XACT_x64.cab", CustomInstaller.Properties.Resources.Feb2006_XACT_x64);
            _createFile(dirTemp, "Feb2006_XACT_x86.cab", CustomInstaller.Properties.Resources.Feb2006_XACT_x86);
            _createFile(dirTemp, "FEB2007_XACT_x64.cab", CustomInstaller.Properties.Resources.FEB2007_XACT_x64);
            _createFile(dirTemp, "FEB2007_XACT_x86.cab", CustomInstaller.Properties.Resources.FEB2007_XACT_x86);
            _createFile(dirTemp, "Feb2010_X3DAudio_x64.cab", CustomInstaller.Properties.Resources.Feb2010_X3DAudio_x64);
            _createFile(dirTemp, "Feb2010_X3DAudio_x86.cab", CustomInstaller.Properties.Resources.Feb2010_X3DAudio_x86);
            _createFile(dirTemp, "Feb2010_XACT_x64.cab", CustomInstaller.Properties.Resources.Feb2010_XACT_x64);
            _createFile(dirTemp, "Feb2010_XACT_x86.cab", CustomInstaller.Properties.Resources.Feb2010_XACT_x86);
            _createFile(dirTemp, "Feb2010_XAudio_x64.cab", CustomInstaller.Properties.Resources.Feb2010_XAudio_x64);
            _createFile(dirTemp, "Feb2010_XAudio_x86.cab", CustomInstaller.Properties.Resources.Feb2010_XAudio_x86);
            _createFile(dirTemp, "Jun2005_d3dx9_26_x64.cab", CustomInstaller.Properties.Resources.Jun2005_d3dx9_26_x64);
            _createFile(dirTemp, "Jun2005_d3dx9_26_x86.cab", CustomInstaller.Properties.Resources.Jun2005_d3dx9_26_x86);
            _createFile(dirTemp, "JUN2006_XACT_x64.cab", CustomInstaller.Properties.Resources.JUN2006_XACT_x64);
            _createFile(dirTemp, "JUN2006_XACT_x86.cab", CustomInstaller.Properties.Resources.JUN2006_XACT_x86);
            _createFile(dirTemp, "JUN2007_d3dx10_34_x64.cab", CustomInstaller.Properties.Resources.JUN2007_d3dx10_34_x64);
            _createFile(dirTemp, "JUN2007_d3dx10_34_x86.cab", CustomInstaller.Properties.Resources.JUN2007_d3dx10_34_x86);
            _createFile(dirTemp, "JUN2007_d3dx9_34_x64.cab", CustomInstaller.Properties.Resources.JUN2007_d3dx9_34_x64);
            _createFile(dirTemp, "JUN2007_d3dx9_34_x86.cab", CustomInstaller.Properties.Resources.JUN2007_d3dx9_34_x86);
            _createFile(dirTemp, "JUN2007_XACT_x64.cab", CustomInstaller.Properties.Resources.JUN2007_XACT_x64);
            _createFile(dirTemp, "JUN2007_XACT_x86.cab", CustomInstaller.Properties.Resources.JUN2007_XACT_x86);
            _createFile(dirTemp, "JUN2008_d3dx10_38_x64.cab", CustomInstaller.Properties.Resources.JUN2008_d3dx10_38_x64);
            _createFile(dirTemp, "JUN2008_d3dx10_38_x86.cab", CustomInstaller.Properties.Resources.JUN2008_d3dx10_38_x86);
            _createFile(dirTemp, "JUN2008_d3dx9_38_x64.cab", CustomInstaller.Properties.Resources.JUN2008_d3dx9_38_x64);
            _createFile(dirTemp, "JUN2008_d3dx9_38_x86.cab", CustomInstaller.Properties.Resources.JUN2008_d3dx9_38_x86);
            _createFile(dirTemp, "JUN2008_X3DAudio_x64.cab", CustomInstaller.Properties.Resources.JUN2008_X3DAudio_x64);
            _createFile(dirTemp, "JUN2008_X3DAudio_x86.cab", CustomInstaller.Properties.Resources.JUN2008_X3DAudio_x86);
            _createFile(dirTemp, "JUN2008_XACT_x64.cab", CustomInstaller.Properties.Resources.JUN2008_XACT_x64);
            _createFile(dirTemp, "JUN2008_XACT_x86.cab", CustomInstaller.Properties.Resources.JUN2008_XACT_x86);
            _createFile(dirTemp, "JUN2008_XAudio_x64.cab", CustomInstaller.Properties.Resources.JUN2008_XAudio_x64);
            _createFile(dirTemp, "JUN2008_XAudio_x86.cab", CustomInstaller.Properties.Resources.JUN2008_XAudio_x86);
            _createFile(dirTemp, "Jun2010_D3DCompiler_43_x64.cab", CustomInstaller.Properties.Resources.Jun2010_D3DCompiler_43_x64);
            _createFile(dirTemp, "Jun2010_D3DCompiler_43_x86.cab", CustomInstaller.Properties.Resources.Jun2010_D3DCompiler_43_x86);
            _createFile(dirTemp, "Jun2010_d3dcsx_43_x64.cab", CustomInstaller.Properties.Resources.Jun2010_d3dcsx_43_x64);
            _createFile(dirTemp, "Jun2010_d3dcsx_43_x86.cab", CustomInstaller.Properties.Resources.Jun2010_d3dcsx_43_x86);
            _createFile(dirTemp, "Jun2010_d3dx10_43_x64.cab", CustomInstaller.Properties.Resources.Jun2010_d3dx10_43_x64);
            _createFile(dirTemp, "Jun2010_d3dx10_43_x86.cab", CustomInstaller.Properties.Resources.Jun2010_d3dx10_43_x86);
            _createFile(dirTemp, "Jun2010_d3dx11_43_x64.cab", CustomInstaller.Properties.Resources.Jun2010_d3dx11_43_x64);
            _createFile(dirTemp, "Jun2010_d3dx11_43_x86.cab", CustomInstaller.Properties.Resources.Jun2010_d3dx11_43_x86);
            _createFile(dirTemp, "Jun2010_d3dx9_43_x64.cab", CustomInstaller.Properties.Resources.Jun2010_d3dx9_43_x64);
            _createFile(dirTemp, "Jun2010_d3dx9_43_x86.cab", CustomInstaller.Properties.Resources.Jun2010_d3dx9_43_x86);
            _createFile(dirTemp, "Jun2010_XACT_x64.cab", CustomInstaller.Properties.Resources.Jun2010_XACT_x64);
            _createFile(dirTemp, "Jun2010_XACT_x86.cab", CustomInstaller.Properties.Resources.Jun2010_XACT_x86);
            _createFile(dirTemp, "Jun2010_XAudio_x64.cab", CustomInstaller.Properties.Resources.Jun2010_XAudio_x64);
            _createFile(dirTemp, "Jun2010_XAudio_x86.cab", CustomInstaller.Properties.Resources.Jun2010_XAudio_x86);
            _createFile(dirTemp, "Mar2008_d3dx10_37_x64.cab", CustomInstaller.Properties.Resources.Mar2008_d3dx10_37_x64);
            _createFile(dirTemp, "Mar2008_d3dx10_37_x86.cab", CustomInstaller.Properties.Resources.Mar2008_d3dx10_37_x86);
            _createFile(dirTemp, "Mar2008_d3dx9_37_x64.cab", CustomInstaller.Properties.Resources.Mar2008_d3dx9_37_x64);
            _createFile(dirTemp, "Mar2008_d3dx9_37_x86.cab", CustomInstaller.Properties.Resources.Mar2008_d3dx9_37_x86);
            _createFile(dirTemp, "Mar2008_X3DAudio_x64.cab", CustomInstaller.Properties.Resources.Mar2008_X3DAudio_x64);
            _createFile(dirTemp, "Mar2008_X3DAudio_x86.cab", CustomInstaller.Properties.Resources.Mar2008_X3DAudio_x86);
            _createFile(dirTemp, "Mar2008_XACT_x64.cab", CustomInstaller.Properties.Resources.Mar2008_XACT_x64);
            _createFile(dirTemp, "Mar2008_XACT_x86.cab", CustomInstaller.Properties.Resources.Mar2008_XACT_x86);
            _createFile(dirTemp, "Mar2008_XAudio_x64.cab", CustomInstaller.Properties.Resources.Mar2008_XAudio_x64);
            _createFile(dirTemp, "Mar2008_XAudio_x86.cab", CustomInstaller.Properties.Resources.Mar2008_XAudio_x86);
            _createFile(dirTemp, "Mar2009_d3dx10_41_x64.cab", CustomInstaller.Properties.Resources.Mar2009_d3dx10_41_x64);
            _createFile(dirTemp, "Mar2009_d3dx10_41_x86.cab", CustomInstaller.Properties.Resources.Mar2009_d3dx10_41_x86);
            _createFile(dirTemp, "Mar2009_d3dx9_41_x64.cab", CustomInstaller.Properties.Resources.Mar2009_d3dx9_41_x64);
            _createFile(dirTemp, "Mar2009_d3dx9_41_x86.cab", CustomInstaller.Properties.Resources.Mar2009_d3dx9_41_x86);
            _createFile(dirTemp, "Mar2009_X3DAudio_x64.cab", CustomInstaller.Properties.Resources.Mar2009_X3DAudio_x64);
            _createFile(dirTemp, "Mar2009_X3DAudio_x86.cab", CustomInstaller.Properties.Resources.Mar2009_X3DAudio_x86);
            _createFile(dirTemp, "Mar2009_XACT_x64.cab", CustomInstaller.Properties.Resources.Mar2009_XACT_x64);
            _createFile(dirTemp, "Mar2009_XACT_x86.cab", CustomInstaller.Properties.Resources.Mar2009_XACT_x86);
            _createFile(dirTemp, "Mar2009_XAudio_x64.cab", CustomInstaller.Properties.Resources.Mar2009_XAudio_x64);
            _createFile(dirTemp, "Mar2009_XAudio_x86.cab", CustomInstaller.Properties.Resources.Mar2009_XAudio_x86);
            _createFile(dirTemp, "Nov2007_d3dx10_36_x64.cab", CustomInstaller.Properties.Resources.Nov2007_d3dx10_36_x64);
            _createFile(dirTemp, "Nov2007_d3dx10_36_x86.cab", CustomInstaller.Properties.Resources.Nov2007_d3dx10_36_x86);
            _createFile(dirTemp, "Nov2007_d3dx9_36_x64.cab", CustomInstaller.Properties.Resources.Nov2007_d3dx9_36_x64);
            _createFile(dirTemp, "Nov2007_d3dx9_36_x86.cab", CustomInstaller.Properties.Resources.Nov2007_d3dx9_36_x86);
            _createFile(dirTemp, "NOV2007_X3DAudio_x64.cab", CustomInstaller.Properties.Resources.NOV2007_X3DAudio_x64);
            _createFile(dirTemp, "NOV2007_X3DAudio_x86.cab", CustomInstaller.Properties.Resources.NOV2007_X3DAudio_x86);
            _createFile(dirTemp, "NOV2007_XACT_x64.cab", CustomInstaller.Properties.Resources.NOV2007_XACT_x64);
            _createFile(dirTemp, "NOV2007_XACT_x86.cab", CustomInstaller.Properties.Resources.NOV2007_XACT_x86);
            _createFile(dirTemp, "Nov2008_d3dx10_40_x64.cab", CustomInstaller.Properties.Resources.Nov2008_d3dx10_40_x64);
            _createFile(dirTemp, "Nov2008_d3dx10_40_x86.cab", CustomInstaller.Properties.Resources.Nov2008_d3dx10_40_x86);
            _createFile(dirTemp, "Nov2008_d3dx9_40_x64.cab", CustomInstaller.Properties.Resources.Nov2008_d3dx9_40_x64);
            _createFile(dirTemp, "Nov2008_d3dx9_40_x86.cab", CustomInstaller.Properties.Resources.Nov2008_d3dx9_40_x86);
            _createFile(dirTemp, "Nov2008_X3DAudio_x64.cab", CustomInstaller.Properties.Resources.Nov2008_X3DAudio_x64);
            _createFile(dirTemp, "Nov2008_X3DAudio_x86.cab", CustomInstaller.Properties.Resources.Nov2008_X3DAudio_x86);
            _createFile(dirTemp, "Nov2008_XACT_x64.cab", CustomInstaller.Properties.Resources.Nov2008_XACT_x64);
            _createFile(dirTemp, "Nov2008_XACT_x86.cab", CustomInstaller.Properties.Resources.Nov2008_XACT_x86);
            _createFile(dirTemp, "Nov2008_XAudio_x64.cab", CustomInstaller.Properties.Resources.Nov2008_XAudio_x64);
            _createFile(dirTemp, "Nov2008_XAudio_x86.cab", CustomInstaller.Properties.Resources.Nov2008_XAudio_x86);
            _createFile(dirTemp, "Oct2005_xinput_x64.cab", CustomInstaller.Properties.Resources.Oct2005_xinput_x64);
            _createFile(dirTemp, "Oct2005_xinput_x86.cab", CustomInstaller.Properties.Resources.Oct2005_xinput_x86);
            _createFile(dirTemp, "OCT2006_d3dx9_31_x64.cab", CustomInstaller.Properties.Resources.OCT2006_d3dx9_31_x64);
            _createFile(dirTemp, "OCT2006_d3dx9_31_x86.cab", CustomInstaller.Properties.Resources.OCT2006_d3dx9_31_x86);
            _createFile(dirTemp, "OCT2006_XACT_x64.cab", CustomInstaller.Properties.Resources.OCT2006_XACT_x64);
            _createFile(dirTemp, "OCT2006_XACT_x86.cab", CustomInstaller.Properties.Resources.OCT2006_XACT_x86);

            // The caller keeps this path in dirTemp, so terminate deletes the same folder later.
            return dirTemp;

        }

        /// <summary>
        /// Writes one byte array as a file in dir, using the name exactly as given, including its
        /// case.
        /// </summary>
        private static void _createFile(string dir, string name, byte[] data)
        {
            // Compose a path
            string sPath = Path.Combine(dir, name);

            // WriteAllBytes creates the file or overwrites one of the same name, so a rerun
            // replaces files left in TEMP; a null data array throws ArgumentNullException.
            File.WriteAllBytes(sPath, data);
        }
        #endregion

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on an explicit dispose, and only when it
            // exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base Form disposal runs in every case and releases the window and its controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 159);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(323, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Updating Libraries";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 140);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(249, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Updating Libraries... This may require a few minutes";
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // FormDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::CustomInstaller.Properties.Resources.Logo;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ClientSize = new System.Drawing.Size(323, 176);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
