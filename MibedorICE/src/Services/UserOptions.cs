/*
 * Ties the ICE security settings to this machine and Windows user. Initialize first reads the
 * Ethernet adapter addresses to pick a local key and set the master and super-user flags, then
 * loads the first .key file in the program folder through SecurityOptions or creates a new one
 * signed with that key. A password in the file lets the current user claim it. Otherwise the
 * signature and user name must match, or every permission group is invalidated. Encrypt, Decrypt
 * and the permission queries depend on the static state that Initialize sets, so Initialize must
 * run before them.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text;
using System.Security.Principal;

using Mibedor.ICE;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.DeviceApp;
using Mibedor.ICE.UserForms.Dialogs;

namespace Mibedor.ICE.Services
{
    /// <summary>
    /// Core class for configuring the ICE System.
    /// </summary>
    internal sealed class UserOptions {

        public UserOptions() {
        }

        /// <summary>
        /// Fills the buffer with a linked list of adapter records and returns 0 on success; when
        /// the buffer is too small it writes the required size back through pBufOutLen.
        /// </summary>
        [DllImport("iphlpapi.dll", CharSet=CharSet.Ansi)]
        private static extern int GetAdaptersInfo(IntPtr pAdapterInfo, ref long pBufOutLen);

        /// <summary>
        /// Sequential ANSI layout with fixed string and array sizes, so PtrToStructure can read one
        /// native adapter record in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
        public struct IP_ADAPTER_INFO {
            public IntPtr Next;
            public Int32 ComboIndex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
            public string AdapterName;
            [MarshalAs(UnmanagedType.ByValTStr,SizeConst=132)]
            public string AdapterDescription;
            public UInt32 AddressLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Address;
            public Int32 Index;
            public UInt32 Type;
            public UInt32 DhcpEnabled;
            public IntPtr CurrentIpAddress;
            public IP_ADDR_STRING IpAddressList;
            public IP_ADDR_STRING GatewayList;
            public IP_ADDR_STRING DhcpServer;
            public bool HaveWins;
            public IP_ADDR_STRING PrimaryWinsServer;
            public IP_ADDR_STRING SecondaryWinsServer;
            public Int32 LeaseObtained;
            public Int32 LeaseExpires;
        }

        public struct IP_ADDRESS_STRING {
            [MarshalAs(UnmanagedType.ByValTStr,SizeConst=16)]
            public string Address;
        }

        public struct IP_ADDR_STRING {
            public IntPtr Next;
            public IP_ADDRESS_STRING IpAddress;
            public IP_ADDRESS_STRING IpMask;
            public Int32 Context;
        }

        private const int MAX_ADAPTER_DESCRIPTION_LENGTH = 128;
        private const int ERROR_BUFFER_OVERFLOW = 111;
        private const int MAX_ADAPTER_NAME_LENGTH = 256;
        private const int MAX_ADAPTER_ADDRESS_LENGTH = 8;

        private const int MIB_IF_TYPE_OTHER = 1;
        private const int MIB_IF_TYPE_ETHERNET = 6;
        private const int MIB_IF_TYPE_TOKENRING = 9;
        private const int MIB_IF_TYPE_FDDI = 15;
        private const int MIB_IF_TYPE_PPP = 23;
        private const int MIB_IF_TYPE_LOOPBACK = 24;
        private const int MIB_IF_TYPE_SLIP = 28;

        /// <summary>
        /// Returns null on success or an error message with the native code. As a side effect it
        /// sets myLocalKey and the master and super-user flags.
        /// </summary>
        private static string identifySystem() {
            byte[] MasterComputer = new byte[]{0xF4, 0x6D, 0x04, 0x09, 0x80, 0xCD};
            byte[] Laptop = new byte[] { 0, 0x1C, 0xC0, 0xEA, 0xF9, 0x88 };
            byte[] Desktop = new byte[] { 0xBC, 0xEE, 0x7B, 0x8D, 0x9E, 0xAF };
            byte[] diagnostic = new byte[] { 0x30, 0x9C, 0x23, 0xFE, 0x0C, 0xEF };
            List<byte[]> addressList = new List<byte[]>();
            long structSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IP_ADAPTER_INFO));
            IntPtr pArray = System.Runtime.InteropServices.Marshal.AllocHGlobal(new System.IntPtr(structSize));
            // The first call is sized for a single record; on ERROR_BUFFER_OVERFLOW structSize now
            // holds the needed size, so the buffer is grown and the call repeated once.
            int ret = GetAdaptersInfo(pArray, ref structSize);
            if (ret == ERROR_BUFFER_OVERFLOW) {
                pArray = System.Runtime.InteropServices.Marshal.ReAllocHGlobal(pArray, new System.IntPtr(structSize));
                ret = GetAdaptersInfo(pArray, ref structSize);
            }
            if (ret == 0) {
                IntPtr pEntry = pArray;
                // Walks the native list through each record's Next pointer until it reaches zero;
                // all records live inside pArray, which is freed only after the walk.
                do {
                    IP_ADAPTER_INFO adapterInfo = (IP_ADAPTER_INFO)System.Runtime.InteropServices.Marshal.PtrToStructure(pEntry, typeof(IP_ADAPTER_INFO));
                    switch (adapterInfo.Type) {
                        case MIB_IF_TYPE_OTHER:
                            break;
                        // Only Ethernet adapters contribute, and only the first 6 of the 8 address
                        // bytes are copied.
                        case MIB_IF_TYPE_ETHERNET: 
                            addressList.Add(new byte[6]);
                            for (int a=0; a<6; a++) addressList[addressList.Count - 1][a] = adapterInfo.Address[a];
                            break;
                        case MIB_IF_TYPE_TOKENRING:
                            break;
                        case MIB_IF_TYPE_FDDI:
                            break;
                        case MIB_IF_TYPE_PPP:
                            break;
                        case MIB_IF_TYPE_LOOPBACK:
                            break;
                        case MIB_IF_TYPE_SLIP:
                            break;
                    }
                    pEntry = adapterInfo.Next;
                } while (pEntry != IntPtr.Zero);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(pArray);
                if (addressList.Count > 0) {
                    // Checks addresses in adapter order and stops at the first one found in the
                    // built-in tables. The first group of three grants both master and super-user,
                    // and the fourth grants super-user only.
                    for (int i = 0; i < addressList.Count; i++) {
                        if (isMatch(addressList[i], MasterComputer) || isMatch(addressList[i], Laptop) || isMatch(addressList[i], diagnostic)) {
                            myLocalKey = addressList[i];
                            isMasterComputer = isSuperUser = true;
                            break;
                        } else if (isMatch(addressList[i], Desktop)) {
                            myLocalKey = addressList[i];
                            isSuperUser = true;
                            break;
                        }
                    }
                    // With no table match the last Ethernet address becomes the key; with no
                    // Ethernet adapters myLocalKey is left unchanged.
                    if (myLocalKey == null) myLocalKey = addressList[addressList.Count - 1];
                }
            } else {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(pArray);
                return "Unable to operate without Network Adapters: " + ret;
            }
            return null;
        }
        /// <summary>
        /// Arrays of different lengths never match; otherwise the bytes are compared until the
        /// first difference.
        /// </summary>
        private static bool isMatch(byte[] a1, byte[] a2) {
            bool retVal = (a1.Length == a2.Length);
            for (int i = 0; retVal && i < a1.Length; i++) {
                if (a1[i] != a2[i]) retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Writes each byte as two uppercase hex digits, e.g. {0x0A, 0xFF} gives "0AFF"; null gives
        /// an empty string, which matches a file with no signature.
        /// </summary>
        internal static string formatSignature(byte[] bytes) {
            if (bytes != null) {
                StringBuilder rtnVal = new StringBuilder();
                for (int i=0; i<bytes.Length; i++) {
                    rtnVal.AppendFormat("{0:X2}", bytes[i]);
                }
                return rtnVal.ToString();
            } else return string.Empty;
        }

        /// <summary>
        /// The text passes through a StreamWriter into the DES CryptoStream. Closing the writer
        /// flushes the final padded block before ToArray is read, and a MemoryStream still returns
        /// its bytes after being closed.
        /// </summary>
        public static byte[] Encrypt(string PlainText) {
            MemoryStream outSt = new MemoryStream();
            CryptoStream csEnc = new CryptoStream(outSt, encryptSvc.CreateEncryptor(encryptKey, encryptIv), CryptoStreamMode.Write);
            StreamWriter swEnc = new StreamWriter(csEnc);
            swEnc.Write(PlainText);
            swEnc.Close();
            csEnc.Close();
            byte[] rtnVal = outSt.ToArray();
            outSt.Close();
            return rtnVal;
        }
        /// <summary>
        /// Reverses Encrypt with the same key and IV; input that does not decrypt makes the read
        /// throw, which SecurityOptions.Load catches and reports.
        /// </summary>
        public static string Decrypt(byte[] CypherText) {
            MemoryStream outSt = new MemoryStream(CypherText);
            CryptoStream csDec = new CryptoStream(outSt, encryptSvc.CreateDecryptor(encryptKey, encryptIv), CryptoStreamMode.Read);
            StreamReader srDec = new StreamReader(csDec);
            string rtnVal = srDec.ReadToEnd();
            srDec.Close();
            csDec.Close();
            outSt.Close();
            return rtnVal;
        }

        /// <summary>
        /// Encrypt and Decrypt share this 8-byte key and IV pair, so a file is read back only with
        /// the same values.
        /// </summary>
        static byte[] encryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        static byte[] encryptIv = new byte[] { 0x08, 0x07, 0x06, 0x05, 0x04, 0x03, 0x02, 0x01 };

        /// <summary>
        /// A single ToolTip shared by every control, created on first use.
        /// </summary>
        private static ToolTip ttLocal = null;
        private static bool infoEnabled = false;

        public static bool InfoEnabled {
            get { return UserOptions.infoEnabled; }
            set { UserOptions.infoEnabled = value; }
        }
        internal static void ShowToolTip(string text, Control ctrl) {
            // Places the tip 44 pixels above the control's client area and uses the control's text
            // as the title.
            UserOptions.ShowToolTip(text, ctrl.Text, ctrl, ctrl.ClientRectangle.X, ctrl.ClientRectangle.Y - 44);
        }
        internal static void ShowToolTip(string text, Control ctrl, int X, int Y) {
            UserOptions.ShowToolTip(text, ctrl.Text, ctrl, X, Y);
        }
        internal static void ShowToolTip(IVariableAttribute key, Control ctrl, int X, int Y) {
            if (key != null) UserOptions.ShowToolTip(key.ObjectPath, key.ToString(), ctrl, X, Y);
        }
        internal static void ShowToolTip(string text, string title, Control ctrl, int X, int Y) {
            if (UserOptions.ttLocal == null) {
                UserOptions.ttLocal = new ToolTip();
                UserOptions.ttLocal.UseFading = true;
                UserOptions.ttLocal.UseAnimation = true;
                UserOptions.ttLocal.ToolTipIcon = ToolTipIcon.Info;
            }
            // Nothing is shown unless tips are enabled and there is text; a shown tip stays for
            // 15000 ms.
            if (UserOptions.InfoEnabled && !String.IsNullOrEmpty(text)) {
                UserOptions.ttLocal.ToolTipTitle = title;
                UserOptions.ttLocal.Show(text, ctrl, X, Y, 15000);
            }
        }
        internal static void HideToolTip(Control ctrl) {
            if (UserOptions.ttLocal != null) UserOptions.ttLocal.Hide(ctrl);
        }

        public static bool IsMasterComputer {
            get { return isMasterComputer; }
        }
        public static bool IsSuperUser {
            get { return isSuperUser; }
        }

        /// <summary>
        /// Super-users and applications that are not secure get ReadWrite. Otherwise the level
        /// comes from the loaded key file, looked up by the application's context.
        /// </summary>
        public static Permission GetPermission(IDeviceApplication iApp, SectionCode sCode) {
            if (UserOptions.isSuperUser) return Permission.ReadWrite;
            else if (!iApp.IsSecure) return Permission.ReadWrite;
            else return securityInfo.GetPermission(iApp.Context, sCode);
        }

        public static bool CanPublishLanguageDB {
            get { return UserOptions.isSuperUser; }
        }
        /// <summary>
        /// Language and key editing fall back to flags stored in the key file when the user is not
        /// a super-user.
        /// </summary>
        public static bool CanEditLanguageDB {
            get { return UserOptions.isSuperUser || securityInfo.CanEditLanguage; }
        }
        public static bool CanEditUserKeys {
            get { return UserOptions.isSuperUser || securityInfo.CanEditUserKeys; }
        }

        public const int DefaultPassword = 3142;
        private const string option1 = "Language Editor";
        private const string option2 = "Key Editor";
        private const string startupError = "Key is invalid for this application";
        private static DESCryptoServiceProvider encryptSvc;

        /// <summary>
        /// The adapter address chosen by identifySystem, formatted by formatSignature to sign and
        /// verify key files.
        /// </summary>
        private static byte[] myLocalKey;
        private static bool isMasterComputer = false;
        private static bool isSuperUser = false;
        /// <summary>
        /// The options loaded from or written to the .key file during Initialize.
        /// </summary>
        private static SecurityOptions securityInfo;

        public static string Initialize(string executeDir) {
            // The DES provider must exist before any key file is loaded or saved, since Encrypt
            // and Decrypt use it.
            UserOptions.encryptSvc = new DESCryptoServiceProvider();
            string exStr = UserOptions.identifySystem();
            if (exStr == null) {
                string[] files = Directory.GetFiles(executeDir, "*.key");
                if (files.Length != 0) {
                    // When the folder holds several .key files, only the first one GetFiles
                    // returns is used.
                    UserOptions.securityInfo = new SecurityOptions(files[0]);
                    if (!string.IsNullOrEmpty(UserOptions.securityInfo.Password)) {
                        DialogKeyPassword dlgPW = new DialogKeyPassword();
                        dlgPW.ShowDialog();
                        // A correct password rebinds the file to the current Windows user and this
                        // machine's key, clears the password and saves the file, so later starts
                        // go through the signature check instead.
                        if (dlgPW.UserText == UserOptions.securityInfo.Password) {
                            UserOptions.securityInfo.Password = null;
                            UserOptions.securityInfo.SetOwner(WindowsIdentity.GetCurrent().Name, UserOptions.myLocalKey);
                            UserOptions.securityInfo.Save(files[0]);
                        }
                    } else {
                        // Both the machine signature and the stored user name must match. A file
                        // from another machine or user keeps its permissions on disk but is
                        // invalidated in memory.
                        bool match = securityInfo.Signature == UserOptions.formatSignature(UserOptions.myLocalKey);
                        if (match) {
                            if (securityInfo.UserID != WindowsIdentity.GetCurrent().Name) match = false;
                        }
                        if (!match) UserOptions.securityInfo.Invalidate();
                    }
                } else {
                    // With no key file present, a new one is signed for this machine and user with
                    // default groups and saved as ice.key.
                    UserOptions.securityInfo = new SecurityOptions(UserOptions.myLocalKey);
                    UserOptions.securityInfo.Save(Path.Combine(executeDir, "ice.key"));
                }
            }
            return exStr;
        }
    }
}
