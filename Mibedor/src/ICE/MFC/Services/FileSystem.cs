using System;
using System.IO;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Utilities;

namespace Mibedor.ICE.MFC.Services
{
    /// <summary>
    /// The program's files: the settings files beside the executable, the device files and the
    /// open/save dialogs of each kind of user file, each remembering the folder last used.
    /// </summary>
    internal static class FileSystem
    {
        public enum DirectoryOfType { DeviceFiles, ChartingFiles, RawDataReport, ReportData, CommsList, AGA5 }

        // Indexed by DirectoryOfType.
        private static readonly string[] extensions = { ".device", ".chart", ".raw", ".report", ".comms", ".aga5" };
        private static readonly string[] descriptions = { "Device Files", "Chart Files", "Raw Data Reports", "Report Data", "Communication Lists", "AGA5 Profiles" };
        private static string[] directories = new string[extensions.Length];
        private static string lastFileName = null;

        private static string executeDir { get { return Path.GetDirectoryName(Application.ExecutablePath); } }
        private static string directoriesFileName { get { return Path.Combine(executeDir, "directories.edb"); } }

        public static string UserPreferencesFilePath { get { return Path.Combine(executeDir, "preferences.edb"); } }
        public static string LanguageFilePath { get { return Path.Combine(executeDir, "ice.lgf"); } }
        public static string ReportLayoutFilePath { get { return Path.Combine(executeDir, "reportview.edb"); } }
        public static string OldReportLayoutFilePath { get { return Path.Combine(executeDir, "reportlayout.edb"); } }
        public static string ScanNetworkListFilePath { get { return Path.Combine(executeDir, "netdiscovery.db"); } }
        public static string UserNetworkListFilePath { get { return Path.Combine(executeDir, "usrdiscovery.db"); } }
        public static string ViewConfigurationPath { get { return Path.Combine(executeDir, "viewconfig.edb"); } }
        public static string ComponentRecipes { get { return Path.Combine(executeDir, "recipes.edb"); } }

        /// <summary>Full path of the device file last read or written.</summary>
        public static string LastFileName { get { return lastFileName; } }

        /// <summary>
        /// Loads the folders last used for each kind of file; a kind never used starts in the
        /// program folder.
        /// </summary>
        public static void Initialize()
        {
            for (int i = 0; i < directories.Length; i++)
                directories[i] = executeDir;

            if (File.Exists(directoriesFileName))
            {
                using (var reader = new BinaryReader(new FileStream(directoriesFileName, FileMode.Open)))
                {
                    // File layout: an Int32 count, then one folder string per kind.
                    int nItems = reader.ReadInt32();
                    for (int i = 0; i < nItems && i < directories.Length; i++)
                        directories[i] = reader.ReadString();
                    reader.Close();
                }
            }
        }

        public static void Shutdown()
        {
            using (var writer = new BinaryWriter(new FileStream(directoriesFileName, FileMode.Create)))
            {
                writer.Write(directories.Length);
                for (int i = 0; i < directories.Length; i++)
                    writer.Write(directories[i] ?? executeDir);
                writer.Close();
            }
        }

        /// <summary>Returns a stream to read, or null when the file does not exist.</summary>
        public static Stream OpenStream(string path)
        {
            if (File.Exists(path))
                return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            return null;
        }

        /// <summary>Returns a stream to write; the caller truncates it when it rewrites the file.</summary>
        public static Stream GetStream(string path)
        {
            return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
        }

        public static string GetExtension(DirectoryOfType type)
        {
            return extensions[(int)type];
        }

        public static string GetDirectory(DirectoryOfType type)
        {
            return directories[(int)type] ?? executeDir;
        }

        public static void SetDirectory(string fileName, DirectoryOfType type)
        {
            directories[(int)type] = Path.GetDirectoryName(Path.GetFullPath(fileName));
        }

        public static OpenFileDialog GetOpenFileDialog(DirectoryOfType type)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = _getFilter(type);
            dlg.InitialDirectory = GetDirectory(type);
            return dlg;
        }

        public static SaveFileDialog GetSaveFileDialog(DirectoryOfType type)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = _getFilter(type);
            dlg.DefaultExt = extensions[(int)type];
            dlg.InitialDirectory = GetDirectory(type);
            return dlg;
        }

        /// <summary>
        /// Asks for a file of the given kind and reads the device application from it; null when
        /// the dialog is cancelled or the file holds no device.
        /// </summary>
        public static object Read(DirectoryOfType type)
        {
            OpenFileDialog dlg = GetOpenFileDialog(type);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SetDirectory(dlg.FileName, type);
                return Read(dlg.FileName);
            }
            return null;
        }

        public static object Read(string path)
        {
            IDeviceApplication iApp = null;
            using (Stream stream = OpenStream(path))
            {
                if (stream != null)
                    iApp = ApplicationSerialization.DeviceFromStream(stream);
            }
            if (iApp != null)
                lastFileName = path;
            return iApp;
        }

        /// <summary>Asks where to save the device application; false when cancelled.</summary>
        public static bool Write(DirectoryOfType type, IDeviceApplication iApp)
        {
            SaveFileDialog dlg = GetSaveFileDialog(type);
            if (lastFileName != null)
                dlg.FileName = Path.GetFileName(lastFileName);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SetDirectory(dlg.FileName, type);
                return Write(dlg.FileName, iApp);
            }
            return false;
        }

        public static bool Write(string path, IDeviceApplication iApp)
        {
            if (iApp == null) return false;
            using (Stream stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
            {
                ApplicationSerialization.DeviceToStream(stream, iApp);
                stream.Close();
            }
            lastFileName = path;
            return true;
        }

        private static string _getFilter(DirectoryOfType type)
        {
            return string.Format("{0} (*{1})|*{1}|All files (*.*)|*.*", descriptions[(int)type], extensions[(int)type]);
        }
    }
}
