/*
 * Keeps one set of printer and page settings for the application. They are loaded from
 * Printer.config beside the executable when that file exists, and otherwise start from defaults.
 * The print and page-setup dialogs edit these same objects in place, so their changes reach
 * SaveSettings. SaveSettings writes both objects back in the order the constructor reads them:
 * printer settings first, then page settings. Reading goes through a binder that admits only
 * System.Drawing.Printing types.
 */
using System;
using System.IO;
using System.Drawing.Printing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC
{
    public class Printer
    {
        private PrinterSettings printerSettings;
        private PageSettings pageSettings;
        /// <summary>
        /// Rebuilt on each access from the executable's folder, so the config file always sits next
        /// to the program.
        /// </summary>
        private string fileName
        {
            get
            {
                return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Printer.config");
            }
        }

        /// <summary>
        /// Lets the formatter build a type only when its name begins with System.Drawing.Printing.
        /// and its assembly name with System.Drawing,; any other type in the file raises
        /// SerializationException, which the constructor does not catch.
        /// </summary>
        private sealed class PrintSettingsBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName != null && assemblyName != null &&
                    typeName.StartsWith("System.Drawing.Printing.") && assemblyName.StartsWith("System.Drawing,"))
                    return Type.GetType(typeName + ", " + assemblyName);
                throw new SerializationException("Type not allowed: " + typeName);
            }
        }

        public Printer()
        {
            if (File.Exists(fileName))
            {
                FileStream fs = new FileStream(fileName, FileMode.Open);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bf.Binder = new PrintSettingsBinder();
                // The two Deserialize calls must match the order SaveSettings writes:
                // PrinterSettings, then PageSettings.
                printerSettings = (PrinterSettings)bf.Deserialize(fs);
                pageSettings = (PageSettings)bf.Deserialize(fs);
                fs.Close();
            }
            else
            {
                printerSettings = new PrinterSettings();
                pageSettings = new PageSettings();
            }
        }

        public void SaveSettings()
        {
            // The settings are serialized before the file is opened: Mono's PrinterSettings holds a
            // collection that is not serializable, and a failed write left an empty file that the
            // next start could not read. There the settings are not kept between runs.
            MemoryStream fs = new MemoryStream();
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            try
            {
                bf.Serialize(fs, printerSettings);
                bf.Serialize(fs, pageSettings);
            }
            catch (SerializationException)
            {
                // On failure nothing is written, so a previously saved Printer.config stays as it
                // was.
                return;
            }
            File.WriteAllBytes(fileName, fs.ToArray());
        }

        public void PrinterSetup(IWin32Window owner)
        {
            PrintDialog printDialog = new PrintDialog();
            // The dialog gets the shared PrinterSettings object, so choices made in it change the
            // settings this class later saves.
            printDialog.PrinterSettings = printerSettings;
            printDialog.AllowCurrentPage = false;
            printDialog.AllowPrintToFile = false;
            printDialog.AllowSelection = true;
            printDialog.AllowSomePages = false;
            printDialog.ShowNetwork = true;
            printDialog.UseEXDialog = true;
            printDialog.ShowDialog(owner);
        }

        public void PageSetup(IWin32Window owner)
        {
            PageSetupDialog pageSetupDialog = new PageSetupDialog();
            pageSetupDialog.PageSettings = pageSettings;
            pageSetupDialog.PrinterSettings = printerSettings;
            pageSetupDialog.ShowNetwork = true;
            pageSetupDialog.AllowMargins = true;
            pageSetupDialog.AllowOrientation = true;
            pageSetupDialog.AllowPaper = true;
            // AllowPrinter false hides the printer button, so the printer is chosen only through
            // PrinterSetup.
            pageSetupDialog.AllowPrinter = false;
            pageSetupDialog.ShowDialog(owner);
        }

        public void PrintPreview(IWin32Window owner, PrintDocument doc)
        {
            PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
            // The preview renders doc as given; this class's page settings are not applied to it
            // here.
            printPreviewDialog.Document = doc;
            printPreviewDialog.ShowDialog(owner);
        }
    }
}
