/*
 * Holds process-wide user permission state in static fields and converts it to and from a
 * newline-separated text record. An Initialize method must run first: it rebuilds one permission
 * group per DeviceContext, each with one option per SectionCode, and picks the local key from the
 * supplied host IDs. InitializeSecure then loads a stored record through Parse and keeps its
 * per-section permissions only when the stored signature and user match this host and user.
 * Compose writes the same record back. Permission queries go through GetPermission, where super
 * user status or a non-secure application short-circuits to ReadWrite.
 */
using Mibedor.Devices.Utilities;
using System;
using System.Collections.Generic;
using System.Text;

namespace Mibedor.Devices
{
    internal sealed class BaseUserOptions
    {
        public const int DefaultPassword = 3142;
        const string startupError = "Key is invalid for this application";

        public static bool InfoEnabled { get => infoEnabled; set => infoEnabled = value; }
        public static string Password { get => password; }
        public static bool IsMasterComputer { get => isMasterComputer; }
        public static bool IsSuperUser { get => isSuperUser; }
        /// <summary>
        /// Returns ReadWrite without a table lookup for a super user, or for an application whose
        /// IsSecure is false. Only otherwise does it defer to the per-context overload with the
        /// application's Context.
        /// </summary>
        public static Permission GetPermission(IDeviceApplication iApp, SectionCode sCode) 
        {
            if (isSuperUser) return Permission.ReadWrite;
            else if (!iApp.IsSecure) return Permission.ReadWrite;
            return GetPermission(iApp.Context, sCode); 
        }

        public static bool CanPublishLanguageDB { get => isSuperUser; }
        /// <summary>
        /// Each editing capability is granted to a super user regardless of the flag read from the
        /// record.
        /// </summary>
        public static bool CanEditLanguageDB { get => (isSuperUser || canEditLanguage); }
        public static bool CanEditUserKeys 
        { 
            get => (isSuperUser || canEditUserKeys);
        }
        public static bool CanSetDeviceCode
        {
            get => (isSuperUser || canSetDeviceCode);
        }
        /// <summary>
        /// The setter ignores null or empty values, so the previous modifier name stays in place.
        /// </summary>
        public static string Modifier { get => whoModifiedMe; set { if (!string.IsNullOrEmpty(value)) whoModifiedMe = value; } }
        public string Signature { get => signature; }
        public string UserID { get => userID; }

        private const string option1 = "Language Editor";
        private const string option2 = "Key Editor";
        // data serialization
        private const string eOptionMod = "modby:";
        private const string eOptionSig = "sig:";
        private const string eOptionUser = "usr:";
        private const string eOptionPw = "pw:";
        /// <summary>
        /// Keyword lines that Parse matches against a whole line exactly, unlike the prefixed
        /// entries above, which only need to start the line.
        /// </summary>
        private const string eOption1 = "language";
        private const string eOption2 = "keys";
        private const string eOption3 = "devicecode";


        #region static fields
        static bool infoEnabled = false;
        static bool isMasterComputer = false;
        static bool isSuperUser = false;

        /// <summary>
        /// Chosen by _testLocalID from the host IDs. Its hex form from formatSignature is the
        /// signature a stored record must carry to keep its permissions. It stays null when no IDs
        /// were supplied.
        /// </summary>
        static byte[] myLocalKey;

        static string userID;
        static string signature;
        static string whoModifiedMe;
        static string password;

        static bool canEditLanguage;
        static bool canEditUserKeys;
        static bool canSetDeviceCode;
        /// <summary>
        /// One entry per DeviceContext value, built by _init. Record text and permission lookups
        /// both go through this array, so an Initialize method must run before Parse, Compose or
        /// GetPermission.
        /// </summary>
        static ContextPermissionGroup[] groups;
        #endregion static fields

        #region loading and saving
        public static void InitializeSecure(List<byte[]> ids, string securityData, string pUserID)
        {
            groups = _init();
            _testLocalID(ids);
            Parse(securityData);
            // The stored record's permissions survive only when its signature equals this host's
            // key in hex and its user equals pUserID. For example, a record signed on another
            // host, or on the same host with a different user, has every group invalidated.
            bool reset = (signature == formatSignature(myLocalKey));
            if (reset)
                if (userID != pUserID) reset = false;
            if (!reset) 
            {
                foreach (ContextPermissionGroup g in groups)
                    g.Invalidate();
            }
        }
        /// <summary>
        /// Call first time only, before creating a DeviceContext.
        /// </summary>
        /// <param name="ids">Local(computer host) ID(s).</param>
        /// <param name="pUserID">Application identification(windows user name).</param>
        public static void InitializeFirst(List<byte[]> ids, string pUserID)
        {
            groups = _init();
            _testLocalID(ids);
            // Stamps the current host key and user, so a later Compose produces a record that
            // InitializeSecure on this host and user will accept.
            signature = formatSignature(myLocalKey);
            userID = pUserID;
        }

        public static bool IsSpecialComputer(List<byte[]> ids)
        {
            _testLocalID(ids);
            // Runs the same ID test as the initializers, so it also updates the static master,
            // super user and local key state.
            return isMasterComputer || isSuperUser;
        }
        public static void Parse(string data) 
        {
            // Only these two flags are cleared first. Each is set again only when its keyword line
            // appears in data.
            canEditLanguage = false;
            canEditUserKeys = false;
            // Splits on '\n' only, so the trailing newline from Compose yields an empty last line.
            // That line matches no prefix or keyword, and since no enum name is empty, _getGroup
            // returns null and the line is skipped.
            string[] lines = data.Split('\n');
            foreach (string txt in lines) 
            {
                 // Replace removes every occurrence of the prefix, not just the leading one. For
                 // example, "usr:bob" gives "bob".
                 if (txt.StartsWith(eOptionMod)) whoModifiedMe = txt.Replace(eOptionMod, string.Empty);
                 else if (txt.StartsWith(eOptionSig)) signature = txt.Replace(eOptionSig, string.Empty);
                 else if (txt.StartsWith(eOptionUser)) userID = txt.Replace(eOptionUser, string.Empty);
                 else if (txt.StartsWith(eOptionPw)) password = txt.Replace(eOptionPw, string.Empty);
                 else if (txt == eOption1) canEditLanguage = true;
                 else if (txt == eOption2) canEditUserKeys = true;
                 else if (txt == eOption3) canSetDeviceCode = true;
                 else
                 {
                     // Remaining lines are read as Context:Section:Permission, the shape Compose
                     // writes for group options. Lines whose first part names no DeviceContext are
                     // ignored.
                     string[] p = txt.Split(':');
                     ContextPermissionGroup grp = _getGroup(p[0]);
                     if (grp != null)
                    {
                         grp.SetOption(p[1], p[2]);
                     }
                 }
            }
        
        }
        public static string Compose()
        {
            StringBuilder sb = new StringBuilder();
            // Each prefixed entry is written only when non-empty, so Parse leaves the matching
            // field unchanged when reading the result back.
            if (!string.IsNullOrEmpty(whoModifiedMe)) sb.AppendFormat("{0}{1}\n", eOptionMod, whoModifiedMe);
            if (!string.IsNullOrEmpty(signature)) sb.AppendFormat("{0}{1}\n", eOptionSig, signature);
            if (!string.IsNullOrEmpty(userID)) sb.AppendFormat("{0}{1}\n", eOptionUser, userID);
            if (!string.IsNullOrEmpty(password)) sb.AppendFormat("{0}{1}\n", eOptionPw, password );
            if (canEditLanguage) sb.AppendFormat("{0}\n", eOption1);
            if (canEditUserKeys) sb.AppendFormat("{0}\n", eOption2);
            if (canSetDeviceCode) sb.AppendFormat("{0}\n", eOption3);
            // Writes one line per section per context. For example, a context named A with three
            // sections gives three lines of the form "A:section:permission".
            foreach (ContextPermissionGroup group in groups) 
            {
                string grpName = group.DevContext.ToString();
                for (int i = 0; i < group.Options.Length; i++)
                    sb.AppendFormat("{0}:{1}:{2}\n", grpName, group.Options[i].Section.ToString(), group.Options[i].PermissionText);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Replaces the owner identity with the given user and hex signature and drops the
        /// password, so the next Compose omits the pw: entry.
        /// </summary>
        public static void SetOwner(string winID, byte[] sig) 
        {
            userID = winID;
            signature = formatSignature(sig);
            password = null;
        }
        #endregion loading saving

        #region get and set SectionOption
        /// <summary>
        /// Indexes groups by the enum's integer value. This lines up with _init only while
        /// DeviceContext values run 0, 1, 2 and so on, because _init fills the array in
        /// Enum.GetValues order.
        /// </summary>
        public static Permission GetPermission(DeviceContext ctx, SectionCode sCode) 
        {
            return groups[(int)ctx][sCode];
        }
        public void SetPermission(DeviceContext ctx, SectionCode sCode, Permission permit)
        {
            groups[(int)ctx].SetOption(sCode, permit);
        }
        #endregion
        #region private static
        /// <summary>
        /// Enum.GetValues returns values sorted numerically, so both the groups and each group's
        /// options follow enum order. Every option starts as a fresh SectionOption for its code.
        /// </summary>
        static ContextPermissionGroup[] _init( )
        {
            Array sCodes = Enum.GetValues(typeof(SectionCode));
            Array Contexts = Enum.GetValues(typeof(DeviceContext));
            ContextPermissionGroup[] grps = new ContextPermissionGroup[Contexts.GetLength(0)];
            for (int i = 0; i < grps.Length; i++) 
            {
                SectionOption[] opts = new SectionOption[sCodes.GetLength(0)];
                for (int j = 0; j < opts.Length; j++)
                    opts[j] = new SectionOption((SectionCode)sCodes.GetValue(j));
                grps[i] = new ContextPermissionGroup((DeviceContext)Contexts.GetValue(i), opts);
            }
            return grps;
        }
        static ContextPermissionGroup _getGroup(string contextName)
        {
            for (int i = 0; i < groups.Length; i++)
                if (groups[i].DevContext.ToString() == contextName) return groups[i];
            return null;
        }
        /// <summary>
        /// Writes two uppercase hex digits per byte, so {0x0A, 0xFF} becomes "0AFF". Null yields an
        /// empty string.
        /// </summary>
        internal static string formatSignature(byte[] bytes)
        {
            if (bytes != null)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                    sb.AppendFormat("{0:X2}", bytes[i]);
                return sb.ToString();
            }
            return string.Empty;
        }
        /// <summary>
        /// Scans ids in order and stops at the first one that equals an entry in the special list;
        /// that ID becomes the local key and sets both the master and super user flags. The super
        /// list is checked next and sets only the super user flag. With null or empty ids the key
        /// stays null.
        /// </summary>
        static void _testLocalID(List<byte[]> ids ) 
        {
            List<byte[]> special = new List<byte[]>();
            List<byte[]> super = new List<byte[]>();
            special.Add(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x01 });
            special.Add(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x02 });
            special.Add(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x03 });
            myLocalKey = null;
            if (ids != null && ids.Count > 0) 
            { 
                for (int i = 0; i < ids.Count; i++)
                {
                    for (int j = 0; j < special.Count; j++) 
                    {
                        if (isMatch(ids[i], special[j]))
                        {
                            myLocalKey = ids[i];
                            isMasterComputer = isSuperUser = true;
                            break;
                        }
                    }
                    if (myLocalKey == null)
                    {
                        for (int j = 0; j < super.Count; j++)
                        {
                            if (isMatch(ids[i], super[j]))
                            {
                                myLocalKey = ids[i];
                                isMasterComputer = false;
                                isSuperUser = true;
                                break;
                            }
                        }
                    }
                    if (myLocalKey != null) { break; }
                }
                // When no ID matches, the last supplied ID becomes the key, so the caller's
                // ordering decides which host ID signs records.
                if (myLocalKey == null) myLocalKey = ids[ids.Count - 1];
            }
        }
        /// <summary>
        /// Compares byte by byte; arrays of different lengths never match.
        /// </summary>
        static bool isMatch(byte[] a1, byte[] a2) 
        {
            if (a1.Length != a2.Length) return false;
            for (int i = 0; i < a1.Length; i++)
                if (a1[i] != a2[i]) return false;
            return true;
        }
        #endregion
    }
}
