using System;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Security.Principal;
using Mibedor.Devices;
using Mibedor.ICE.Core;

namespace Mibedor.ICE.MFC.Services
{
    /// <summary>
    /// Class contains the options for managing a Security-enabled implementation of the ICE System. 
    /// </summary>
    class SecurityOptions {
        /// <summary>
        /// used to identify who last modified this file
        /// </summary>
        private string whoModifiedMe = null;
        /// <summary>
        /// Group of Groups
        /// </summary>
        public ContextPermissionGroup[] Groups = null;
        // stores the user name of the person who created this file
        private string userID = null;
        // stores the signature of the original owner of this file
        private string signature = null;
        // stores the password to claim ownership of this file
        // should be trappped - not always set
        public string Password;

        private const string eOptionMod = "modby:";
        private const string eOptionSig = "sig:";
        private const string eOptionUser = "usr:";
        private const string eOptionPw = "pw:";
        private const string eOption1 = "language";
        private const string eOption2 = "keys";

        public bool CanEditLanguage = false;
        public bool CanEditUserKeys = false;

        /// <summary>
        /// Security options builder: configures a ContextPermissionGroup array.
        /// </summary>
        public SecurityOptions() {
            // Every DeviceContext gets its group before Parse, GetPermission or SetPermission
            // index into Groups, so no constructor may skip _init.
            this.Groups = SecurityOptions._init();
        }
        /// <summary>
        /// Security options builder: attaches a lock to an existing application before
        /// specifying the Key file to load, using the specified localID to generate the signature
        /// </summary>
        /// <param name="localID">sig for this security file</param>
        public SecurityOptions(byte[] localID) {
            this.Groups = SecurityOptions._init();
            this.signature = BaseUserOptions.formatSignature(localID);
            // The lock is bound to the Windows account running the process. Initialize compares
            // this name with the current account on later starts.
            this.userID = WindowsIdentity.GetCurrent().Name;
        }
        /// <summary>
        /// Security options builder: creates a new lock for an application by loading an existing Key file
        /// </summary>
        /// <param name="fileName">full path to .key file</param>
        public SecurityOptions(string fileName) {
            this.Groups = SecurityOptions._init();
            // Load runs after _init so that parsed permission rows land in groups that already
            // exist. Rows naming an unknown context are dropped.
            this.Load(fileName);
        }
        /// <summary>
        /// Loads the lock options from file
        /// </summary>
        /// <param name="fileName">full path to .key file</param>
        public void Load(string fileName) {
            // A missing file leaves the defaults. Any read, decrypt or parse exception is reported
            // and not rethrown, so the object may be only partly parsed.
            if (File.Exists(fileName)) {
                try {
                    byte[] inp = File.ReadAllBytes(fileName);
                    string data = Encryption.Decrypt(inp);
                    this.Parse(data);
                } catch (Exception x) {
                    Mibedor.ICE.MFC.Program.PostException(x, true);
                }
            }
        }
        /// <summary>
        /// Serializes the lock options and stores in a file
        /// </summary>
        /// <param name="fileName">destination .key file</param>
        public void Save(string fileName) {
            try {
                string data = this.Compose();
                byte[] inp = Encryption.Encrypt(data);
                File.WriteAllBytes(fileName, inp);
            } catch (Exception x) {
                Mibedor.ICE.MFC.Program.PostException(x, true);
            }
        }
        /// <summary>
        /// Core method to parse a string of processed key data
        /// </summary>
        /// <param name="data">decrypted string data from either a file or resource</param>
        public void Parse(string data) {
            // The two flags are set only when their row is present, so they must start false.
            // Other fields are not reset and keep earlier values when their row is absent.
            this.CanEditLanguage = false;
            this.CanEditUserKeys = false;
            // Compose ends every row with '\n'. The trailing empty row falls through to the
            // permission branch, where no context name matches it.
            string[] rows = data.Split('\n');
            foreach (string row in rows) {
                if (row.StartsWith(SecurityOptions.eOptionMod)) {
                    // Replace strips every occurrence of the tag, not only the leading one.
                    this.whoModifiedMe = row.Replace(SecurityOptions.eOptionMod, string.Empty);
                } else if (row.StartsWith(SecurityOptions.eOptionSig)) {
                    this.signature = row.Replace(SecurityOptions.eOptionSig, string.Empty);
                } else if (row.StartsWith(SecurityOptions.eOptionUser)) {
                    this.userID = row.Replace(SecurityOptions.eOptionUser, string.Empty);
                } else if (row.StartsWith(SecurityOptions.eOptionPw)) {
                    this.Password = row.Replace(SecurityOptions.eOptionPw, string.Empty);
                } else if (row == SecurityOptions.eOption1) {
                    this.CanEditLanguage = true;
                } else if (row == SecurityOptions.eOption2) {
                    this.CanEditUserKeys = true;
                } else {
                    // Permission rows have the form Context:Section:Text, as Compose writes them.
                    // A row that matches a context but has fewer than three fields throws, and
                    // Load catches that.
                    string[] ctxPair = row.Split(':');
                    ContextPermissionGroup grp = this._getGroup(ctxPair[0]);
                    if (grp != null) {
                        grp.SetOption(ctxPair[1], ctxPair[2]);
                    }
                }
            }
        }
        /// <summary>
        /// Core method to generate a string of key file data
        /// </summary>
        /// <returns>data string to be encrypted to a lock file</returns>
        public string Compose() {
            StringBuilder rtnVal = new StringBuilder();
            // Empty values are omitted, so a later Parse keeps whatever that field already held.
            if (!string.IsNullOrEmpty(this.whoModifiedMe)) {
                rtnVal.AppendFormat("{0}{1}\n", SecurityOptions.eOptionMod, this.whoModifiedMe);
            }
            if (!string.IsNullOrEmpty(this.signature)) {
                rtnVal.AppendFormat("{0}{1}\n", SecurityOptions.eOptionSig, this.signature);
            }
            if (!string.IsNullOrEmpty(this.userID)) {
                rtnVal.AppendFormat("{0}{1}\n", SecurityOptions.eOptionUser, this.userID);
            }
            if (!string.IsNullOrEmpty(this.Password)) {
                rtnVal.AppendFormat("{0}{1}\n", SecurityOptions.eOptionPw, this.Password);
            }
            if (this.CanEditLanguage) {
                rtnVal.AppendFormat("{0}\n", SecurityOptions.eOption1);
            }
            if (this.CanEditUserKeys) {
                rtnVal.AppendFormat("{0}\n", SecurityOptions.eOption2);
            }
            foreach (ContextPermissionGroup group in this.Groups) {
                // The enum name is written because _getGroup matches groups by that same name on
                // parse.
                string devCtx = group.DevContext.ToString();
                for (int i=0; i<group.Options.Length; i++) {
                    // Each option gives one row. For example, 2 groups with 3 options each give 6
                    // rows.
                    rtnVal.AppendFormat("{0}:{1}:{2}\n",
                        devCtx, group.Options[i].Section.ToString(), group.Options[i].PermissionText);
                }
            }
            return rtnVal.ToString();
        }

        /// <summary>
        /// Property to retrieve secure lock identifier
        /// </summary>
        public string Signature {
            get { return this.signature; }
        }
        /// <summary>
        /// Property to retrieve lock owner name
        /// </summary>
        public string UserID {
            get { return this.userID; }
        }
        /// <summary>
        /// Setter for the identifier and owner values for the lock
        /// </summary>
        /// <param name="winID">user who owns this file</param>
        /// <param name="sig">signature of the lock owner's computer</param>
        public void SetOwner(string winID, byte[] sig) {
            // Clearing Password drops the pw row on the next Compose. Initialize then checks
            // signature and account instead of asking for a password.
            this.userID = winID;
            this.signature = BaseUserOptions.formatSignature(sig);
            this.Password = null;
        }
        /// <summary>
        /// Security Method: retrieves the Permissions level of an Application for the specified Section
        /// </summary>
        /// <param name="ctx">context of requesting Application</param>
        /// <param name="sCode">Requested Section of Permisisons</param>
        /// <returns>ReadOnly, if not set to specificity</returns>
        public Permission GetPermission(DeviceContext ctx, SectionCode sCode) {
            // Indexing by the enum value assumes DeviceContext values run 0..n-1, matching the
            // order _init fills Groups in.
            return this.Groups[(int)ctx][sCode];
        }
        /// <summary>
        /// Get/Set: retrieves the username of the last keyholder editing this object
        /// </summary>
        public string Modifier {
            get { return this.whoModifiedMe; }
            // Null or empty values are ignored, so an existing modifier is never cleared.
            set { if (!string.IsNullOrEmpty(value)) this.whoModifiedMe = value; }
        }
        /// <summary>
        /// Sets the Permission level of an Application for the specified Section
        /// </summary>
        /// <param name="ctx">context for which to store the key</param>
        /// <param name="sCode">section being edited</param>
        /// <param name="permit">security level</param>
        public void SetPermission(DeviceContext ctx, SectionCode sCode, Permission permit) {
            // This uses the same 0..n-1 index rule as GetPermission.
            this.Groups[(int)ctx].SetOption(sCode, permit);
        }
        /// <summary>
        /// Used to disable editing, if the user name or identification cannot be verified.
        /// </summary>
        public void Invalidate() {
            foreach (ContextPermissionGroup grp in this.Groups) {
                grp.Invalidate();
            }
        }

        /// <summary>
        /// One group per DeviceContext, each with one SectionOption per SectionCode, both in
        /// Enum.GetValues order. For example, 3 contexts and 4 sections give 3 groups of 4 options.
        /// </summary>
        private static ContextPermissionGroup[] _init() {
            System.Array secValues = Enum.GetValues(typeof(SectionCode));
            System.Array ctxValues = Enum.GetValues(typeof(DeviceContext));
            ContextPermissionGroup[] rtnVal = new ContextPermissionGroup[ctxValues.GetLength(0)];
            for (int outer = 0; outer<rtnVal.Length; outer++) {
                SectionOption[] options = new SectionOption[secValues.GetLength(0)];
                for (int inner=0; inner<options.Length; inner++) {
                    options[inner] = new SectionOption((SectionCode)secValues.GetValue(inner));
                }
                rtnVal[outer] = new ContextPermissionGroup((DeviceContext)ctxValues.GetValue(outer), options);
            }
            return rtnVal;
        }
        /// <summary>
        /// Linear search by enum name that returns the first match, or null when none matches.
        /// </summary>
        private ContextPermissionGroup _getGroup(string contextName) {
            ContextPermissionGroup rtn = null;
            for (int i=0; i<this.Groups.Length; i++) {
                if (this.Groups[i].DevContext.ToString() == contextName) {
                    rtn = this.Groups[i];
                    break;
                }
            }
            return rtn;
        }
    }
}
