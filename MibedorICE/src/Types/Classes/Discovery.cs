using System;
using System.ComponentModel;
using System.Drawing.Design;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Utilities.Extensions;
using Mibedor.ICE.Devices;

namespace Mibedor.ICE.Types.Classes
{
	/// <summary>
	/// The Discovery class is an encapsulation of the Discovery payload definition.
	/// It can be used to hold the value of a payload received or to be sent, it can 
	/// also be generated as a result of a 'file discovery'.
	/// 
	/// </summary>
	internal class Discovery : ICloneable
	{
		public enum Source
		{
			/// <summary>
			/// This Discovery was created from information on the server about the persistent versions
			/// of applications meant to be used with a certain class of device.
			/// </summary>
			Class,
			/// <summary>
			/// This Discovery was received from a device; the object adhere to the information that came
			/// with the original payload.
			/// </summary>
			Device,
			/// <summary>
			/// This discovery was 'discovered from a file.  It may be an app or a a configuration.
			/// </summary>
			File
		}
		
		public const ushort DescriptionLength = 32;
		
		/// <summary>
		/// Wire size of one device payload entry: 16 bytes of application UID followed by 32 bytes
		/// of revision text, 48 bytes in all.
		/// </summary>
		internal const ushort Sz =
			16 * sizeof(byte) +				// application UID
			DescriptionLength * sizeof(byte);	// app revision description

		// data is external to the class
		private Discovery.Source instMethod = 0;
		private Guid appID = Guid.Empty;
		private char[] appVersion = new char[DescriptionLength];
		private char[] appName = new char[DescriptionLength];
		private uint appMinVersion = 0;
		private uint appMaxVersion = 0;
		private string appOptionCode = null;
		private IDeviceLink iLink = null;

		/// <summary>
		/// The origin of the instance of this class
		/// </summary>
		[Browsable(false)]
		public Discovery.Source InstanceMethod { get { return instMethod; } }

		[Browsable(false)]
		public Guid ApplicationUID { get { return appID; } }  
		[DisplayName("Application Title"),Description("Application Title and Type specification")]
		public string ApplicationTitle { get { return appName.ArrayToString(); } }
		[DisplayName("Application Revision"), Description("Revision # assigned to the application")]
		public string ApplicationRevision { get { return appVersion.ArrayToString(); } }
		/// <summary>
		/// Major, Minor and Debug read the upper bound only, so for a class range such as 0x010200
		/// to 0x010305 they report 1, 3, 5.
		/// </summary>
		public byte Major { get { return (byte)((appMaxVersion >> 16) & 0x00FF); } }
		public byte Minor { get { return (byte)((appMaxVersion >> 8) & 0x00FF); } }
		public byte Debug { get { return (byte)(appMaxVersion & 0x00FF); } }
		[Browsable(false)]
		public uint ApplicationRevisionCode { get { return RevisionStringToCode(appVersion); } }
		[DisplayName("Device Option"), Description("Indicates if the device has unique options or not")]
		public string ApplicationOptionCode { get { return appOptionCode; } }
		/// <summary>
		/// Every device must have a link, it is either explicit via binding by the installer,
		/// or implicit by a set of sets created by the programmer for discovery of a devoce within
		/// an image.
		/// </summary>
		public IDeviceLink DeviceLink { get { return iLink; } }

		/// <summary>
		/// A 'Class descriptor' is meant to specify range of application versions that a device may run
		/// </summary>
		public Discovery(DeviceClass cls, Guid id, uint minRev, uint maxRev, string app, string rev)
		{
			iLink = Service.GetLink(cls);
			instMethod = Source.Class;
			appID = id;
			appMinVersion = minRev;
			appMaxVersion = maxRev;
			appName.StringToArray(app);
			appVersion.StringToArray(rev);
			appOptionCode = _getOptionsFromRevision(appVersion);
		}
		public Discovery(IDeviceLink pLink, byte[] data, int offset)
		{
			instMethod = Source.Device;
			// Consumes exactly Sz bytes from data starting at offset; data must hold at least
			// offset + 48 bytes. The title is not sent, so it stays empty until Merge supplies it.
			byte[] temp = new byte[16];
			for (int i = 0; i < temp.Length; i++)
				temp[i] = data[offset++];
			appID = new Guid(temp);
			// Each byte becomes one char unchanged, so trailing zero bytes stay in the array and
			// end the option code scan.
			offset = _getTextFromArray(appVersion, data, offset, DescriptionLength);
			appOptionCode = _getOptionsFromRevision(appVersion);
			iLink = pLink;
		}
		public Discovery(IDeviceLink pLink, string app, Guid id, uint revCode, char[] rev)
		{
			instMethod = Source.Device;
			appID = id;
			appMinVersion = revCode;
			appMaxVersion = revCode;
			if( app != null )
				appName.StringToArray(app);
			// The caller's array is kept, not copied, so later changes to it show up in this
			// instance.
			appVersion = rev;
			appOptionCode = _getOptionsFromRevision(appVersion);
			iLink = pLink;
		}
		public Discovery(DeviceClass dCls, Guid id, char[] rev)
		{
			instMethod = Source.Device;
			appID = id;
			appVersion = rev;
			appOptionCode = _getOptionsFromRevision(appVersion);
			iLink = Service.GetLink(dCls);
		}
		public Discovery(IDeviceLink pLink, Guid id, char[] rev)
		{
			instMethod = Source.Device;
			appID = id;
			appVersion = rev;
			appOptionCode = _getOptionsFromRevision(appVersion);
			iLink = pLink;
		}

		private Discovery()
		{
		}

		public static Discovery CreateFromFile(System.IO.Stream stream)
		{
			Discovery pRet = new Discovery();
			pRet.instMethod = Source.File;
			// Field order here must match SaveFileReference exactly: UID, revision, title,
			// minimum, maximum.
			pRet.appID = new Guid(stream.ReadBytes(16));
			stream.ReadChars(pRet.appVersion);
			stream.ReadChars(pRet.appName);
			pRet.appMinVersion = stream.ReadUInt32();
			pRet.appMaxVersion = stream.ReadUInt32();
			pRet.appOptionCode = _getOptionsFromRevision(pRet.appVersion);
			// The option code is derived before the class lookup because the lookup depends on it.
			pRet.iLink = Service.GetLink(Service.GetDeviceClassification(pRet.appID, pRet.ApplicationRevisionCode, pRet.appOptionCode));
			return pRet;
		}
		public void SaveFileReference(System.IO.Stream stream)
		{
			appID.Write(stream);
			appVersion.Write(stream);
			appName.Write(stream);
			appMinVersion.Write(stream);
			appMaxVersion.Write(stream);
		}

		public override string ToString()
		{
			switch (instMethod)
			{
				case Source.Class:
					return string.Format("{0}: {1}", this.ApplicationTitle, revCodesToString(appMinVersion, appMaxVersion));
				case Source.Device:
					return string.Format("{0}: {1}", this.ApplicationTitle, this.ApplicationRevision);
				case Source.File:
					return string.Format("{0}: {1}", this.ApplicationTitle, revCodesToString(appMinVersion, appMaxVersion));
				default:
					return string.Format("Discovery: {0}", this.ApplicationTitle);
			}
		}
		public string ToStringRev()
		{
			return string.Format("{0}: {1}", this.ApplicationTitle, this.ApplicationRevision);
		}

		/// <summary>
		/// Copies the title and revision range from a class entry onto this one and returns this
		/// instance; the title array is shared afterwards, not copied.
		/// </summary>
		public Discovery Merge(Discovery classDisc)
		{
			appName = classDisc.appName;
			appMinVersion = classDisc.appMinVersion;
			appMaxVersion = classDisc.appMaxVersion;
			return this;
		}

		public string ToDetails()
		{
			return string.Format("{0}, {1}", this.ApplicationTitle, this.ApplicationRevision);
		}

		public bool Equals(DeviceClass cls)
		{
			return (iLink.Class == cls);
		}
		public bool Equals(Guid appID)
		{
			return (this.appID == appID);
		}
		public bool Equals(DeviceClass cls, Guid appID, uint rev, string optionCode)
		{
			if (iLink.Class == cls)
				if (this.appID.Equals(appID))
					if (_canAccept(this, rev))
						if (_isOptionMatch(appOptionCode, optionCode))
							return true;
			return false;
		}
		public bool Equals(Guid appID, uint rev, string optionCode)
		{
			if (this.appID.Equals(appID))
				if (_canAccept(this, rev))
					if (_isOptionMatch(appOptionCode, optionCode))
						return true;
			return false;
		}
		/// <summary>
		/// Unlike the other overloads this one also writes this title into disc when the match
		/// succeeds.
		/// </summary>
		public bool Equals(Discovery disc)
		{
			if (iLink.Class == disc.iLink.Class)
				if (_canAccept(this, disc.appID, disc.ApplicationRevisionCode))
					if (_isOptionMatch(appOptionCode, disc.appOptionCode))
				{
					disc.appName = appName;
					return true;
				}
			return false;
		}
		public override bool Equals(object obj)
		{
			// Equals can run through the Discovery overload and copy a title into obj, so the
			// comparison has a side effect. Hashing stays by reference, so two equal instances may
			// still hash differently.
			return (obj is Discovery) ? Equals(obj as Discovery) : false;
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		/// <summary>
		/// Compares the UID and the revision with its lowest field dropped. For example, "Rev.
		/// 1.2.3" and "Rev. 1.2.9" match, while "Rev. 1.3.0" does not.
		/// </summary>
		public static bool IsConfigMatch(Discovery d1, Discovery d2)
		{
			if (d1.appID == d2.appID)
			{
				UInt32 u1 = RevisionStringToCode(d1.appVersion) >> 8;
				UInt32 u2 = RevisionStringToCode(d2.appVersion) >> 8;
				if (u1 == u2)
				{
					if (d1.ApplicationOptionCode == null && d2.ApplicationOptionCode == null)
						return true;
					if (d1.ApplicationOptionCode == null && d2.ApplicationOptionCode != null)
						return false;
					if (d1.ApplicationOptionCode != null && d2.ApplicationOptionCode == null)
						return false;
					// The null cases above are already covered by the string == operator; the
					// result is the same either way.
					return (d1.ApplicationOptionCode == d2.ApplicationOptionCode);
				}
			}
			return false;
		}

		/// <summary>
		/// Takes the dotted numbers after the first "REV." (any case), up to four fields, one byte
		/// each. For example, "Rev. 1.2.3-A" gives 0x010203. A field that does not parse, such as
		/// "3-A", still shifts but adds 0, so this yields 0x010200. Text without "REV." yields 0.
		/// </summary>
		public static UInt32 RevisionStringToCode(char[] chars)
		{
			string s = Misc.ArrayToString(chars);
			UInt32 pRet = 0;
			if (!string.IsNullOrEmpty(s))
			{
				int d = s.ToUpper().IndexOf("REV.");
				if (d >= 0)
				{
					s = s.Substring(d + 4).TrimStart(' ');
					string[] rets = s.Split('.');
					int c = rets.Length > 4 ? 4 : rets.Length;
					for (int i = 0; i < c; i++)
					{
						pRet <<= 8;
						try
						{
							pRet |= byte.Parse(rets[i]);
						}
						catch { }
					}
				}
			}
			return pRet;
		}
		/// <summary>
		/// Returns the text after the first '-' up to the first NUL or the array end. Returns null
		/// when there is no '-' or nothing follows it.
		/// </summary>
		private static string _getOptionsFromRevision(char[] rev)
		{
			for (int i = 0; i < rev.Length; i++)
				// we must use '-' as the divider since space won't work with the array to string function
				if (rev[i] == '-')
				{
					i++;
					int j = i;
					for (; j < rev.Length; j++)
						if (rev[j] == 0)
							break;
					if (j > i)
						return new string(rev, i, j - i);
				}
			return null;
		}

		private static int _getTextFromArray(char[] dst, byte[] src, int offset, int count)
		{
			for (int i = 0; i < count; i++)
				dst[i] = (char)(src[offset++]);
			return offset;
		}

		private static bool _canAccept(Discovery src, System.Guid id, uint revCode)
		{
			if (src.appID.Equals(id))
				return _canAccept(src, revCode);
			return false;
		}
		private static bool _isOptionMatch(string s1, string s2)
		{
			if (s1 == null && s2 == null)
				return true;
			if (s1 == null && s2 != null)
				return false;
			if (s1 != null && s2 == null)
				return false;
			return (s1 == s2);
		}
		/// <summary>
		/// A range of 0 to 0 accepts every revision; the objects built from a UID and a revision
		/// alone have that range.
		/// </summary>
		private static bool _canAccept(Discovery src, uint revCode)
		{
			if (src.appMinVersion == 0 && src.appMaxVersion == 0)
				return true;
			return (revCode >= src.appMinVersion && revCode <= src.appMaxVersion);
		}
		private static string revCodesToString(uint min, uint max)
		{
			if (min != max)
				return string.Format("{0} - {1}", revCodeToString(min), revCodeToString(max));
			else return string.Format("{0}", revCodeToString(min));
		}
		private static string revCodeToString(uint code)
		{
			// Only three bytes are shown, so a fourth field from RevisionStringToCode is not
			// displayed.
			return string.Format("Rev. {0}.{1}.{2}", (code >> 16) & 0x000000FF, (code >> 8) & 0x000000FF, code & 0x000000FF);
		}

		/// <summary>
		/// Shallow copy; the char arrays and the link are shared with the original.
		/// </summary>
		public object Clone()
		{
			Discovery pRet = MemberwiseClone() as Discovery;
			return pRet;
		}
	}
}
