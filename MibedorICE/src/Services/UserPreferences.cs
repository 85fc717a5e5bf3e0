/*
 * Holds the user's preferences in static fields for the whole process: the unit index for
 * temperature and for pressure, the tick display format, whether a password is used, whether the
 * calibration table is uploaded, and a skin mode. Populate fills a ComboBox from the Units option
 * list and selects the stored index, and Update reads the user's choice back. ConvertToUser and
 * ConvertToBase pass values through Units.Convert using the stored unit. Save writes the fields as
 * six Int32 records to userPref.db beside the executable, and Load reads them in the same order,
 * so the two methods must change together. IsLoginOk switches the skin mode by comparing text with
 * DefaultLogins.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace Mibedor.ICE.Services
{
    sealed class UserPreferences
    {
        /// <summary>
        /// Load accepts stored values of at most 5, which matches these members.
        /// </summary>
        public enum TicksDisplayFormat : int
        {
            ss_ss = 0,
            mm_ss_ss = 1,
            hh_mm_ss_ss = 2,
            ss = 3,
            mm_ss = 4,
            hh_mm_ss = 5
        }
        public enum SkinMode : int
        {
            None = 0,
            BTU_App
        }
        /// <summary>
        /// These are indexes into the list that Units.GetNamedOptions returns for each category,
        /// and they start at 0 and 4.
        /// </summary>
        private static int unitTemp = 0;
        private static int unitPres = 4;
        private static TicksDisplayFormat ticksDisplayFormat = TicksDisplayFormat.mm_ss_ss;
        private static bool usePassword = true;
        private static bool uploadCalTable = true;
        /// <summary>
        /// IsLoginOk reads entries 0 and 1, so the array needs at least two elements.
        /// </summary>
        public static string[] DefaultLogins = new string[] { "LOGIN_CODE_PLACEHOLDER_1", "LOGIN_CODE_PLACEHOLDER_2" };
        private static SkinMode skinMode = SkinMode.None;
        private const string fileName = "userPref.db";

        private static string filePath
        {
            get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), fileName); }
        }

        /// <summary>
        /// Returns -1 for any category other than temperature or pressure. When assigned to
        /// SelectedIndex, -1 leaves the ComboBox with no selection.
        /// </summary>
        private static int _getOption(Units.Category cat)
        {
            switch (cat)
            {
                case Units.Category.Temperature:
                    return unitTemp;
                case Units.Category.Pressure:
                    return unitPres;
                default:
                    break;
            }
            return -1;
        }

        public static void Populate(ComboBox cb, Units.Category cat)
        {
            // BeginUpdate and EndUpdate hold off repainting while the list is rebuilt.
            cb.BeginUpdate();
            cb.Items.Clear();
            String[] opt = Units.GetNamedOptions(cat);
            cb.Items.AddRange(opt);
            // A stored index at or beyond the number of items makes the ComboBox throw
            // ArgumentOutOfRangeException.
            cb.SelectedIndex = _getOption(cat);
            cb.EndUpdate();
        }
        /// <summary>
        /// Returns true only when a valid selection differs from the stored index. For example,
        /// with unitPres at 4, selecting 2 stores 2 and returns true, and selecting 4 returns
        /// false. No selection, an index past the list, or another category leaves everything
        /// unchanged and returns false.
        /// </summary>
        public static bool Update(ComboBox cb, Units.Category cat)
        {
            bool updated = false;
            if (cb.SelectedIndex >= 0)
            {
                String[] bounds = Units.GetNamedOptions(cat);
                if (cb.SelectedIndex < bounds.Length)
                {
                    switch (cat)
                    {
                        case Units.Category.Temperature:
                            if (cb.SelectedIndex != unitTemp)
                            {
                                unitTemp = cb.SelectedIndex;
                                updated = true;
                            }
                            break;
                        case Units.Category.Pressure:
                            if (cb.SelectedIndex != unitPres)
                            {
                                unitPres = cb.SelectedIndex;
                                updated = true;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return updated;
        }

        public static string UnitsText(Units.Category cat)
        {
            switch (cat)
            {
                case Units.Category.Temperature:
                    // The stored index is narrowed to a byte to match the Units API. Other
                    // categories get an empty string.
                    return Units.GetName(cat, (byte)unitTemp);
                case Units.Category.Pressure:
                    return Units.GetName(cat, (byte)unitPres);
                default:
                    break;
            }
            return string.Empty;
        }
        /// <summary>
        /// Converts from baseUnit to the user's chosen unit. Values in other categories come back
        /// unchanged.
        /// </summary>
        public static double ConvertToUser(Units.Category cat, int baseUnit, double value)
        {
            switch (cat)
            {
                case Units.Category.Temperature:
                    return Units.Convert(cat, (byte)baseUnit, (byte)unitTemp, value);
                case Units.Category.Pressure:
                    return Units.Convert(cat, (byte)baseUnit, (byte)unitPres, value);
                default:
                    break;
            }
            return value;
        }
         /// <summary>
         /// This is the reverse of ConvertToUser: it converts from the user's unit back to
         /// baseUnit.
         /// </summary>
         public static double ConvertToBase(Units.Category cat, int baseUnit, double value)
        {
            switch (cat)
            {
                case Units.Category.Temperature:
                    return Units.Convert(cat, (byte)unitTemp, (byte)baseUnit, value);
                case Units.Category.Pressure:
                    return Units.Convert(cat, (byte)unitPres, (byte)baseUnit, value);
                default:
                    break;
            }
            return value;
        }

        public static TicksDisplayFormat TicksFormat
        {
            get { return ticksDisplayFormat; }
            set { ticksDisplayFormat = value; }
        }

        public static bool UsePassword
        {
            get { return usePassword; }
            set { usePassword = value; }
        }

        public static bool CalTableUpload
        {
            get { return uploadCalTable; }
            set { uploadCalTable = value; }
        }
        #region File I/O
        /// <summary>
        /// Each record is a 4-byte Int32, giving 24 bytes in total. The write order sets the record
        /// number that Load uses.
        /// </summary>
        public static void Save()
        {
            using (BinaryWriter bw = new BinaryWriter(new FileStream(filePath, FileMode.OpenOrCreate)))
            {
                bw.Write(unitTemp);
                bw.Write(unitPres);
                bw.Write((int)ticksDisplayFormat);
                bw.Write((int)(usePassword ? 1 : 0));
                bw.Write((int)skinMode);
                bw.Write((int)(uploadCalTable ? 1 : 0));
                bw.Close();
            }
        }
        public static void Load()
        {
            // If there is no file, the current values and their defaults stay in place.
            if (File.Exists(filePath))
            {
                using (BinaryReader br = new BinaryReader(new FileStream(filePath, FileMode.Open, FileAccess.Read)))
                {
                    int rec = 0;
                    // The loop reads records until the bytes run out. A file of only 8 bytes sets
                    // unitTemp and unitPres and leaves the other fields as they were.
                    while (br.BaseStream.Position < br.BaseStream.Length)
                    {
                        switch (rec)
                        {
                            case 0:
                                unitTemp = br.ReadInt32();
                                break;
                            case 1:
                                unitPres = br.ReadInt32();
                                break;
                            case 2:
                                int displayMode = br.ReadInt32();
                                // A value above 5 leaves the current format unchanged.
                                if (displayMode <= 5)
                                    ticksDisplayFormat = (TicksDisplayFormat)displayMode;
                                break;
                            case 3:
                                usePassword = br.ReadInt32() != 0;
                                break;
                            case 4:
                                int modeNum = br.ReadInt32();
                                // The member count is 2, so 0 and 1 are taken as they are and 2 or
                                // more falls back to None.
                                if (modeNum < Enum.GetNames(typeof(SkinMode)).Length)
                                    skinMode = (SkinMode)modeNum;
                                else
                                    skinMode = SkinMode.None;
                                break;
                            case 5:
                                uploadCalTable = br.ReadInt32() != 0;
                                break;
                            default:
                                // Seeking to the end makes the loop condition false, so any
                                // records after the sixth are ignored.
                                br.BaseStream.Seek(0, SeekOrigin.End);
                                break;
                        }
                        rec++;
                    }
                    br.Close();
                }
            }
        }
        #endregion
        #region Skin Mode
        public static SkinMode CurrentMode { get { return skinMode; } }
        /// <summary>
        /// Null or empty text returns false. Text equal to DefaultLogins[1] selects BTU_App and
        /// text equal to DefaultLogins[0] selects None; any other text returns false and leaves the
        /// mode as it is. Index 1 is checked first, so if the two entries were equal, BTU_App would
        /// win.
        /// </summary>
        public static bool IsLoginOk(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                SkinMode newSkin;
                if (text == DefaultLogins[1])
                    newSkin = SkinMode.BTU_App;
                else if (text == DefaultLogins[0])
                    newSkin = SkinMode.None;
                else
                    return false;
                
                if (newSkin != skinMode)
                {
                    // This changes the mode in memory only. Save must be called to keep it.
                    skinMode = newSkin;
                }
                return true;
            }
            else
                return false;
        }
        #endregion
    }
}
