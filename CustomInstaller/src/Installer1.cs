using System.ComponentModel;
using System.Configuration.Install;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;

namespace CustomInstaller
{
    /// <summary>
    /// RunInstaller(true) lets the install tooling find this class and call Install when the
    /// assembly is installed.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class Installer1 : System.Configuration.Install.Installer
    {
        /// <summary>
        /// The log sits beside the installed assembly. Only its existence is checked, and that is
        /// what makes later installs skip the dialog.
        /// </summary>
        private const string installationFileDataName = "Mibedor ICE Install.log";
        /// <summary>
        /// Written on success. Nothing reads this text back, because only the file's presence
        /// counts.
        /// </summary>
        private const string dxInstalledText = @"Libraries updated OK";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Visual Studio 2005 Installer class constructor
        /// </summary>
        public Installer1()
            : base()
        {
            //This call is required by the Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Installer class instance override for installing the assembly as Components
        /// </summary>
        /// <param name="stateSaver">IDictionary</param>
        public override void Install(IDictionary stateSaver)
        {
            // Base install runs first, so if it throws, no dialog is shown and no log is touched.
            base.Install(stateSaver);

            // When the install context gives no "assemblypath", the whole step is skipped and no
            // log is written.
            string assemblypath = Context.Parameters["assemblypath"];
            if (assemblypath != null)
            {
                string sDir = Path.GetDirectoryName(assemblypath);
                string sFilepath = Path.Combine(sDir, installationFileDataName);
                bool bFilePathExists = File.Exists(sFilepath);

                //Proceed if the Log has not been created
                if (!bFilePathExists)
                {
                    // The dialog unpacks into a TEMP subfolder of this same directory and removes
                    // it when the setup ends.
                    FormDialog form = new FormDialog(sDir);

                    //Show the dialog to install the Direct X
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // Create the File
                        using (StreamWriter sw = new StreamWriter(new FileStream(sFilepath, FileMode.OpenOrCreate)))
                        {
                            // OpenOrCreate keeps any old bytes, so the stream is cut to zero
                            // before writing.
                            sw.BaseStream.SetLength(0);
                            sw.WriteLine(dxInstalledText);
                            sw.Close();
                        }
                    }
                    else if(File.Exists(sFilepath))
                        File.Delete(sFilepath);

                    
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
        }
    }
}
