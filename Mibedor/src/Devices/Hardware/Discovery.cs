/*
 * Describes one application identity: its GUID, revision text, title text, an accepted range of
 * revision codes and the communication link for its device class. Instances come from three
 * places, recorded in Source. These are class definitions built with a range, devices that report
 * a GUID and revision text, and file references written by SaveFileReference and read back by
 * CreateFromFile. The Equals overloads match a reported identity against a class one by link
 * class, GUID, revision code within the range, and the option text after a '-' in the revision.
 * Revision text such as "Rev. 1.2.3" is packed one byte per number into a uint by
 * RevisionStringToCode for these comparisons.
 */
using System;
using System.ComponentModel;
using System.IO;

using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware
{
    /*=============================================================================
        Discovery
    =============================================================================*/

    /// <summary>
    /// Summary description for Discovery.
    /// </summary>
    public class Discovery : ICloneable
    {
        public const ushort DescriptionLength = 32;

        internal const ushort Sz = (16 + DescriptionLength);

        private Source instMethod;

        /// <summary>
        /// Inclusive lower bound of accepted revision codes; when it and appMaxVersion are both 0,
        /// _canAccept accepts any revision.
        /// </summary>
        private uint appMinVersion;

        /// <summary>
        /// Inclusive upper bound; its three low bytes also supply Major, Minor and Debug.
        /// </summary>
        private uint appMaxVersion;

        private IDeviceCommLink iLink;

        /// <summary>
        /// Text after a '-' in the revision, or null when there is none; each public constructor
        /// and CreateFromFile derive it from appVersion.
        /// </summary>
        private string appOptionCode = null;

        [Browsable(false)]
        public Source InstanceMethod
        {
            get
            {
                return instMethod;
            }
        }

        [Browsable(false)]
        public Guid ApplicationUID
        {
            get
            {
                return appID;
            }
        }

        [DisplayName("Application Title"), Description("Application Title and Type specification")]
        public string ApplicationTitle
        {
            get
            {
                return Miscellaneous.ArrayToString(appName);
            }
        }

        [DisplayName("Application Revision"), Description("Revision # assigned to the application")]
        public string ApplicationRevision
        {
            get
            {
                return Miscellaneous.ArrayToString(appVersion);
            }
        }

        public byte Major
        {
            get
            {
                // Example: appMaxVersion 0x010203 gives Major 1, Minor 2 and Debug 3. Instances
                // whose constructor leaves the range unset report 0 here.
                return (byte)((this.appMaxVersion >> 16) & 0xff);
            }
        }

        public byte Minor
        {
            get
            {
                return (byte)((this.appMaxVersion >> 8) & 0xff);
            }
        }

        public byte Debug
        {
            get
            {
                return (byte)(this.appMaxVersion & 0xff);
            }
        }

        [Browsable(false)]
        public uint ApplicationRevisionCode
        {
            get
            {
                // Computed from the revision text, unlike Major, Minor and Debug, which read the
                // stored range.
                return RevisionStringToCode(appVersion);
            }
        }

        [DisplayName("Device Option"), Description("Indicates if the device has unique options or not")]
        public string ApplicationOptionCode
        {
            get
            {
                return appOptionCode;
            }
        }

        public IDeviceCommLink DeviceLink
        {
            get
            {
                return iLink;
            }
        }

        private Guid appID = Guid.Empty;

        private char[] appVersion = new char[DescriptionLength];

        private char[] appName = new char[DescriptionLength];


        public Discovery(DeviceClass cls, Guid id, uint minRev, uint maxRev, string app, string rev)
        {
            // The link is looked up by device class; minRev and maxRev are stored as given, not
            // parsed from rev.
            this.iLink = Service.GetLink(cls);
            this.instMethod = Source.Class;
            this.appID = id;
            this.appMinVersion = minRev;
            this.appMaxVersion = maxRev;
            Miscellaneous.StringToArray(appName, app);
            Miscellaneous.StringToArray(appVersion, rev);
            this.appOptionCode = _getOptionsFromRevision(appVersion);
        }

        public Discovery(IDeviceCommLink pLink, byte[] data, int offset)
        {
            this.instMethod = Source.Device;

            // The data at offset holds the GUID bytes, then DescriptionLength single-byte
            // characters of revision text. The title stays empty and the range stays zero.
            byte[] selector = new byte[Miscellaneous.SzGUID];
            for (int l = 0; l < selector.Length; l++)
                selector[l] = data[offset++];

            this.appID = new Guid(selector);

            // Each byte is widened to a char; the returned offset points past the revision text
            // and is not used further.
            offset = _getTextFromArray(this.appVersion, data, offset, DescriptionLength);
            this.appOptionCode = _getOptionsFromRevision(appVersion);
            this.iLink = pLink;
        }

        public Discovery(IDeviceCommLink pLink, string app, Guid id, uint revCode, char[] rev)
        {
            this.instMethod = Source.Device;

            this.appID = id;
            this.appMinVersion = this.appMaxVersion = revCode;

            if (app != null)
                Miscellaneous.StringToArray(this.appName, app);

            // Keeps the caller's array itself, so later edits to it change this instance's
            // revision text, while the option code is computed only here.
            this.appVersion = rev;
            this.appOptionCode = _getOptionsFromRevision(appVersion);

            this.iLink = pLink;
        }


        /// <summary>
        /// Used for creating a lookalike device for playing and saving back through the file that it was loaded from.
        /// </summary>
        public Discovery(DeviceClass dCls, Guid id, char[] rev)
        {
            this.instMethod = Source.Device;

            this.appID = id;
            this.appVersion = rev;
            this.appOptionCode = _getOptionsFromRevision(appVersion);

            this.iLink = Service.GetLink(dCls);
		}

        
		public Discovery(IDeviceCommLink pLink, Guid id, char[] rev)
		{
			this.instMethod = Source.Device;

			this.appID = id;
			this.appVersion = rev;
			this.appOptionCode = _getOptionsFromRevision(appVersion);

			this.iLink = pLink;
		}

		private Discovery()
		{
		}


		static public Discovery CreateFromFile(Stream stream)
		{
			Discovery disc = new Discovery();

			disc.instMethod = Source.File;

			// Fields are read in the order SaveFileReference writes them: GUID, revision, title,
			// minimum code, maximum code.
			disc.appID = new Guid(Serialization.ReadBytes(stream, Miscellaneous.SzGUID));
			Serialization.ReadChars(stream, disc.appVersion);
			Serialization.ReadChars(stream, disc.appName);
			disc.appMinVersion = Serialization.ReadUInt32(stream);
			disc.appMaxVersion = Serialization.ReadUInt32(stream);

			disc.appOptionCode = _getOptionsFromRevision(disc.appVersion);
			// The link is not stored in the file; it is resolved from the classification of the
			// GUID, revision code and option code.
			disc.iLink = Service.GetLink(Service.GetDeviceClassification(disc.appID, disc.ApplicationRevisionCode, disc.appOptionCode));

			return disc;
		}

		public void SaveFileReference(Stream stream)
		{
			Serialization.Write(this.appID, stream);
			Serialization.Write(this.appVersion, stream);
			Serialization.Write(this.appName, stream);
			Serialization.Write(this.appMinVersion, stream);
			Serialization.Write(this.appMaxVersion, stream);
		}

		public override string ToString()
		{
			// Class and File instances show their accepted range, and Device instances show their
			// own revision text.
			switch (this.instMethod)
			{
				case Source.Class: 
				case Source.File: 
					return string.Format("{0}: {1}", this.ApplicationTitle, revCodesToString(this.appMinVersion, this.appMaxVersion));

				case Source.Device: 
					return string.Format("{0}: {1}", this.ApplicationTitle, this.ApplicationRevision);

				default:
					return string.Format("Discovery: {0}", this.ApplicationTitle);
			}
		}

		public string ToStringRev()
		{
			return string.Format("{0}: {1}", this.ApplicationTitle, this.ApplicationRevision);
		}

		public Discovery Merge(Discovery classDisc)
		{
			// Takes the title array itself and the range from a class definition, keeping this
			// instance's GUID, revision text and link.
			this.appName = classDisc.appName;
			this.appMinVersion = classDisc.appMinVersion;
			this.appMaxVersion = classDisc.appMaxVersion;

			return this;
		}

        public string ToDetails()
		{
			return string.Format("{0}, {1}", this.ApplicationTitle, this.ApplicationRevision);
		}

		public bool Equals(DeviceClass cls)
		{
			return this.iLink.Class == cls;
		}

		public bool Equals(Guid appID)
		{
			return this.appID == appID;
		}

		public bool Equals(DeviceClass cls, Guid appID, uint rev, string optionCode)
		{
			if (this.iLink.Class == cls)
				if (this.appID.Equals(appID))
					if (_canAccept(this, rev))
						if (_isOptionMatch(this.appOptionCode, optionCode))
							return true;

			return false;
		}

		public bool Equals(Guid appID, uint rev, string optionCode)
		{
			if (this.appID.Equals(appID))
				if (_canAccept(this, rev))
					if (_isOptionMatch(this.appOptionCode, optionCode))
						return true;

			return false;
		}

		public bool Equals(Discovery disc)
		{
			// Asymmetric: this instance supplies the range and disc supplies the revision code, so
			// a class definition must be the receiver. On a match, disc receives this instance's
			// title array as a side effect.
			if (this.iLink.Class == disc.iLink.Class)
				if (_canAccept(this, disc.appID, disc.ApplicationRevisionCode))
					if (_isOptionMatch(this.appOptionCode, disc.appOptionCode))
					{
						disc.appName = this.appName;
						return true;
					}

			return false;
		}

		/// <summary>
		/// Routes to the Discovery overload, so object-based lookups carry the same title side
		/// effect.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is Discovery)
				return this.Equals(obj as Discovery);

			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static bool IsConfigMatch(Discovery d1, Discovery d2)
		{
			if (d1.appID == d2.appID)
			{
				// Shifting right by 8 drops the last number, so "Rev. 1.2.3" and "Rev. 1.2.7" both
				// give 0x0102 and count as the same configuration.
				uint rev1 = RevisionStringToCode(d1.appVersion) >> 8;
				uint rev2 = RevisionStringToCode(d2.appVersion) >> 8;
				
				if (rev1 == rev2)
				{
					if (d1.ApplicationOptionCode == null && d2.ApplicationOptionCode == null)
						return true;

					if (d1.ApplicationOptionCode == null && d2.ApplicationOptionCode != null)
						return false;

					if (d1.ApplicationOptionCode != null && d2.ApplicationOptionCode == null)
						return false;

					return d1.ApplicationOptionCode == d2.ApplicationOptionCode;
				}
			}

			return false;
		}


		static public uint RevisionStringToCode(char[] chars)
		{
			string ver = Miscellaneous.ArrayToString(chars);
			uint result = 0;

			if (!string.IsNullOrEmpty(ver))
			{
				// The search for "REV." ignores case, and text without it gives 0.
				int indx = ver.ToUpper().IndexOf("REV.");

				if (indx >= 0)
				{
					// Example: "Rev. 1.2.3" gives the parts 1, 2 and 3 and the code 0x010203. At
					// most four parts are used. A part that byte.Parse rejects, such as "3-AB" or
					// a number above 255, still shifts the code but adds 0.
					string[] vers = ver.Substring(indx + 4).TrimStart(new char[] { ' ' }).Split('.');
					int max = vers.Length > 4 ? 4 : vers.Length;

					for (int l = 0; l < max; l++)
					{
						result <<= 8;

						try
						{
							result |= byte.Parse(vers[l]);
						}
						catch
						{
						}
					}
				}
			}

			return result;
		}

		static private string _getOptionsFromRevision(char[] rev)
		{
			// Example: "Rev. 1.2.3-AB" followed by zero chars gives "AB". A '-' followed directly
			// by a zero char yields nothing, and scanning moves on to a later '-'.
			for (int l = 0; l < rev.Length; l++)
				if (rev[l] == '-')
				{
					l++;

					int i = l;

					for (; i < rev.Length; i++)
						if (rev[i] == (char)0)
							break;

					if (i > l)
						return new string(rev, l, i - l);
				}

			return null;
		}

		static private int _getTextFromArray(char[] dst, byte[] src, int offset, int count)
		{
			for (int l = 0; l < count; l++, offset++)
				dst[l] = (char)src[offset];

			return offset;
		}

		static private bool _canAccept(Discovery src, Guid id, uint revCode)
		{
			if (src.appID.Equals(id))
				return _canAccept(src, revCode);

			return false;
		}

		static private bool _isOptionMatch(string s1, string s2)
		{
			if ((s1 == null) && (s2 == null))
				return true;

			if ((s1 == null) && (s2 != null))
				return false;

			if ((s1 != null) && (s2 == null))
				return false;

			return s1 == s2;
		}

		static private bool _canAccept(Discovery src, uint revCode)
		{
			// A range of 0 to 0 means no limit, which covers instances whose constructor left the
			// range unset.
			if (src.appMinVersion == 0 && src.appMaxVersion == 0)
				return true;

			return (revCode >= src.appMinVersion && revCode <= src.appMaxVersion);
		}

		static private string revCodesToString(uint min, uint max)
		{
			if (min != max)
				return string.Format("{0} - {1}", revCodeToString(min), revCodeToString(max));

			return string.Format("{0}", revCodeToString(min));
		}

		static private string revCodeToString(uint code)
		{
			// Only the three low bytes are printed, so a four-part code loses its top byte;
			// 0x010203 prints "Rev. 1.2.3".
			return string.Format("Rev. {0}.{1}.{2}", (code >> 16) & 0xff, (code >> 8) & 0xff, (code >> 0) & 0xff);
		}

		#region ICloneable Members

		public object Clone()
		{
			// Shallow copy: the clone shares the char arrays and the link with this instance.
			Discovery disc = MemberwiseClone() as Discovery;

			return disc;
		}

		#endregion

		/*=============================================================================
			enum Source
		=============================================================================*/
		public enum Source
		{
			Class = 0,

			Device,

			File
		}
	}
}
