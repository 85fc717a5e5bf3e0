/*
 * Keeps a list of test cycles, each with sample traces and analysis reports, and reads and writes
 * them as one binary file. The constructors read a file or stream through InitFromFile, which
 * picks the file layout from a leading marker, gets the device application, and then reads a count
 * of cycles. finalize must run after loading so that a live cycle exists at collectionIndex. Two
 * indexes are shared by all members: selectedIndex is the cycle being viewed and collectionIndex
 * is the cycle being recorded. _save writes the marker, a placeholder that is patched with the
 * end-of-device-data offset, the customer data, and then every cycle that holds samples.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Enums;
using Mibedor.ICE.Types.Base;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Attributes;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Resources;
using Mibedor.ICE.Services;
using Mibedor.ICE.Devices;

namespace Mibedor.ICE.Types.Base
{
	/// <summary>
	/// Class for storing and retrieving a series of test cycles in a file stream.
	/// </summary>
	internal class StripChartI
	{
		/// <summary>
		/// Unique ID for identifying multi-cycle result file.
		/// </summary>
		const uint vID = 0xFFFFFFFB;

		/// <summary>
		/// Target of Save; it is null when the chart was built from a stream, and _save then writes
		/// nothing until SaveAs sets a name.
		/// </summary>
		string filePath;
		/// <summary>
		/// Application whose Result_Analysis section (iObj) is handed to every report this chart
		/// creates; _save writes its device and customer data.
		/// </summary>
		IDeviceApplication iApp;
		IDeviceObject iObj;

		#region StripChartI Public Members

		/// <summary>
		/// Get the cycle instance at the specified index [0..n], or null if the
		/// index is outside the allowable range.
		/// </summary>
		public Cycle this[int index] { get { return _getCycle(index); } }

		/// <summary>
		/// Get the number of cycles stored.
		/// </summary>
		public int CycleCount { get { return items.Count; } }

		/// <summary>
		/// Returns true if there is a next test cycle.
		/// </summary>
		public bool CanGoForward { get { return selectedIndex < (items.Count - 1) && items[selectedIndex + 1].TraceCount > 0; } }

		/// <summary>
		/// Returns true if there is a previous test cycle.
		/// </summary>
		public bool CanGoBack { get { return selectedIndex > 0; } }

		/// <summary>
		/// Get the comments assigned to each cycle as a list of string instances,
		/// or null if no valid comments have been assigned to any cycle.
		/// </summary>
		public List<string> Comments
		{
			get
			{
				// Collects the Brief of each cycle and skips cycles without one, e.g. briefs "A",
				// null, "B" give ["A","B"]; no briefs at all gives null rather than an empty list.
				List<string> strings = new List<string>();
				for (int i = 0; i < items.Count; i++)
				{
					string s = this[i].Brief;
					if (!string.IsNullOrEmpty(s)) strings.Add(s);
				}
				return (strings.Count > 0) ? strings : null;
			}
		}

		/// <summary>
		/// Get the current test cycle.
		/// </summary>
		public Cycle LiveCycle { get { return items[collectionIndex]; } }

		/// <summary>
		/// Get the cycle currently slected for viewing.
		/// </summary>
		public Cycle SelectedCycle { get { return _getCycleSafe(selectedIndex); } }

		/// <summary>
		/// Selects the specified cycle index.
		/// </summary>
		/// <param name="index">Cycle index to select.</param>
		public Cycle SelectCycle(int index) { return _setCycleSafe(index); }

		/// <summary>
		/// Selects the cycle with the specified comment.
		/// </summary>
		/// <param name="comment">Brief comment for search.</param>
		public Cycle SelectCycle(string comment)
		{
			if (!string.IsNullOrEmpty(comment))
			{
				// A long Brief ends with "....", and trimming the dots leaves its first 32
				// characters, which HasComment then matches as a prefix of the full comment.
				string sS = comment.TrimEnd('.');
				for (int i = 0; i < items.Count; i++)
				{
					if (items[i].HasComment(sS))
					{
						selectedIndex = i;
						break;
					}
				}
			}
			// Uses the range-checked indexer, so this is null while nothing is selected
			// (selectedIndex still -1) and no comment matched.
			return this[selectedIndex];
		}

		/// <summary>
		/// Get the index of the currently selected cycle [0..n].
		/// </summary>
		public int SelectedCycleIndex { get { return selectedIndex; } }

		/// <summary>
		/// Returns true if the live cycle is selected.
		/// </summary>
		public bool IsCurrentCycleLive { get { return selectedIndex == collectionIndex; } }

		/// <summary>
		/// Finds the event of the selected cycle's report that lies nearest timeTicks within width;
		/// the strict &lt; keeps the earliest of equally near events. Example: events at 100 and
		/// 130 with timeTicks 120 and width 15 give distances 20 (outside) and 10, so 130 is
		/// chosen. A code below Filter1 yields one "code @ time" line; any other code yields the
		/// result info at that event's tick. With no event in the window, the info for
		/// timeTicks±width is returned.
		/// </summary>
		public string[] Information(int timeTicks, int width, bool simulated)
		{
			Cycle c = this[selectedIndex];
			if (c == null) return null;
			// SimReport stays null unless SetSimulatedReport supplied one, and then null is
			// returned.
			Mibedor.ICE.Types.Classes.AnalysisReportGroup rpt = simulated ? c.SimReport : c.DeviceReport;
			if (rpt != null && rpt.AllEvents.Count > 0)
			{
				// Look for closest event
				int dif = int.MaxValue;
				int nv = -1;
				for (int i = 0; i < rpt.AllEvents.Count; i++)
				{
					int t = Math.Abs(rpt.AllEvents[i].Ticks - timeTicks);
					if (t <= width && t < dif)
					{
						dif = t;
						nv = i;
					}
				}
				// Fall back to Information() if no closest event
				if (nv >= 0)
				{
					if (rpt.AllEvents[nv].Code < (byte)edbAnalysisEventCode.Filter1)
					{
						// Show event code and ticks
						edbAnalysisEventCode en = (edbAnalysisEventCode)rpt.AllEvents[nv].Code;
						return new string[] { string.Format("{0} @ {1}", en, DTAnalysisTicks.Format(rpt.AllEvents[nv].Ticks)) };
					}
					else return rpt.Results.GetInfo(rpt.AllEvents[nv].Ticks, rpt.AllEvents[nv].Ticks);
				}
				else return rpt.Results.GetInfo(timeTicks - width, timeTicks + width);
			}
			return null;
		}

		/// <summary>
		/// Same lookup as the overload above, but for an explicit cycle index instead of the
		/// current selection.
		/// </summary>
		public string[] Information(int cycleIndex, int timeTicks, int width, bool simulated)
		{
			Cycle c = this[cycleIndex];
			Mibedor.ICE.Types.Classes.AnalysisReportGroup rpt = simulated ? c.SimReport : c.DeviceReport;
			if (rpt != null && rpt.AllEvents.Count > 0)
			{
				// Look for closest event
				int dif = int.MaxValue;
				int nv = -1;
				for (int i = 0; i < rpt.AllEvents.Count; i++)
				{
					int t = Math.Abs(rpt.AllEvents[i].Ticks - timeTicks);
					if (t <= width && t < dif)
					{
						dif = t;
						nv = i;
					}
				}
				// Fall back to Information() if no closest event
				if (nv >= 0)
				{
					if (rpt.AllEvents[nv].Code < (byte)edbAnalysisEventCode.Filter1)
					{
						// Show event code and ticks
						edbAnalysisEventCode en = (edbAnalysisEventCode)rpt.AllEvents[nv].Code;
						return new string[] { string.Format("{0} @ {1}", en, DTAnalysisTicks.Format(rpt.AllEvents[nv].Ticks)) };
					}
					else return rpt.Results.GetInfo(rpt.AllEvents[nv].Ticks, rpt.AllEvents[nv].Ticks);
				}
				else return rpt.Results.GetInfo(timeTicks - width, timeTicks + width);
			}
			return null;
		}

		/// <summary>
		/// Selects and returns the next test cycle or null if this is not possible.
		/// </summary>
		public Cycle Next() { if (CanGoForward) selectedIndex++; return _getCycleSafe(selectedIndex); }

		/// <summary>
		/// Selects and returns the preceding test cycle or null if this is not possible.
		/// </summary>
		public Cycle Previous() { if (selectedIndex > 0) selectedIndex--; return _getCycleSafe(selectedIndex); }

		/// <summary>
		/// Delete the current test cycle.
		/// </summary>
		public Cycle DeleteCurrentCycle()
		{
			// Deletion needs a valid selection and at least two cycles, so the list never becomes
			// empty. Example: three cycles with index 2 selected: after removal the count is 2, so
			// the selection drops to 1 and collectionIndex becomes 1; if that cycle has no traces,
			// the selection moves back to 0.
			if (selectedIndex >= 0 && selectedIndex < items.Count && items.Count > 1)
			{
				items.RemoveAt(selectedIndex);
				// Renumbers the ordinals so each cycle's ordinal equals its new list position.
				for (int i = 0; i < items.Count; i++) items[i].MoveTo(i);
				if (selectedIndex >= CycleCount) selectedIndex--;
				collectionIndex = CycleCount - 1;
				if (selectedIndex > 0 && selectedIndex == collectionIndex)
				{
					if (this[collectionIndex].TraceCount == 0) selectedIndex--;
				}
			}
			return _getCycleSafe(selectedIndex);
		}

		/// <summary>
		/// Save the file currently selected.
		/// </summary>
		public void Save() { _save(); }

		/// <summary>
		/// Saves the result file in the specified location.
		/// </summary>
		/// <param name="fileName">QualiSYS result file name.</param>
		public bool SaveAs(string fileName)
		{
			if (!string.IsNullOrEmpty(fileName))
			{
				// The new name replaces filePath for good, so later Save calls also write there.
				filePath = fileName;
				_save();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Starts a new test cycle.
		/// </summary>
		public Cycle NewCycle()
		{
			// The Cycle constructor reads owner.iObj and App.AnalysisTraceCount, so both must be
			// set before this runs; the selection is left unchanged.
			items.Add(new Cycle(this, items.Count));
			collectionIndex = (items.Count - 1);
			return items[collectionIndex];
		}
		#endregion

		#region StripChartI Private Members
		List<Cycle> items = new List<Cycle>();
		/// <summary>
		/// -1 means nothing is selected yet; _getCycleSafe moves it onto the last cycle on first
		/// use.
		/// </summary>
		int selectedIndex = -1;
		/// <summary>
		/// Index of the live cycle that receives new data; finalize and NewCycle keep it on the
		/// last cycle.
		/// </summary>
		int collectionIndex = 0;

		/// <summary>
		/// With no file at path, the supplied application is used directly and must not be null;
		/// otherwise InitFromFile sets iApp from the file.
		/// </summary>
		public StripChartI(string path, IDeviceApplication pIApp, bool isFiltered)
		{
			filePath = path;
			if (System.IO.File.Exists(path) == false)
			{
				iApp = pIApp;
				iObj = this.iApp[SectionCode.Result_Analysis];
			}
			else
			{
				using (BinaryReader stream = new BinaryReader(new FileStream(filePath, System.IO.FileMode.Open)))
				{
					InitFromFile(stream, pIApp, isFiltered, null, null);
					stream.Close();
				}
			}
			finalize();
		}

		/// <summary>
		/// Reads cycles from a reader that is already positioned; filePath stays null, so Save does
		/// nothing until SaveAs.
		/// </summary>
		public StripChartI(BinaryReader stream, IDeviceApplication pIApp, bool isFiltered)
		{
			filePath = null;
			iApp = pIApp;
			if (this.iApp != null)
				iObj = this.iApp[SectionCode.Result_Analysis];
			InitFromFile(stream, pIApp, isFiltered, null, null);
			finalize();
		}

		/// <summary>
		/// callback1 receives the cycle count; callback2 receives a progress label and a cycle
		/// index, or -1 while the application data loads.
		/// </summary>
		public StripChartI(BinaryReader stream, IDeviceApplication pIApp, bool isFiltered, MultiChannelChartRecorder.OnLoaderInit callback1, MultiChannelChartRecorder.OnLoaderUpdate callback2)
		{
			filePath = null;
			InitFromFile(stream, pIApp, isFiltered, callback1, callback2);
			finalize();
		}

		void InitFromFile(BinaryReader stream, IDeviceApplication pIApp, bool isFiltered, MultiChannelChartRecorder.OnLoaderInit callback1, MultiChannelChartRecorder.OnLoaderUpdate callback2)
		{
			// Versions 1 and 2 take the application from the argument or from discovery, version 3
			// skips a string before the device data, and version 4 and later also read customer
			// data.
			int iVer = _getVersionCode(stream.ReadUInt32());
			if (iVer < 3)
			{
				// Version-1 files have no marker, so the four bytes just read belong to the cycle
				// data and must be read again.
				if (iVer < 2) stream.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
				iApp = pIApp;
				// A supplied application wins; only when none is given is a product searched, with
				// major version 6 for version-1 files and 7 for version-2 files.
				if (pIApp != null) iApp = pIApp;
				else if (iVer < 2)
				{
					iApp = _findApp("CF1E040B-DD97-4722-97A7-2FAFB8744D5B", 6);
				}
				else
				{
					iApp = _findApp("CF1E040B-DD97-4722-97A7-2FAFB8744D5B", 7);
				}
			}
			else if (iVer >= 4)
			{
				// Read Device Data
				int pos = stream.ReadInt32();
				if (callback2 != null) callback2("Application", -1);
				// The base stream is passed through an as cast, which gives null when the reader
				// does not wrap a FileStream.
				iApp = FileSystem.ReadDeviceFile(stream.BaseStream as FileStream);
				// The offset read first is where _save ended the device data, so seeking there
				// lines the reader up with the customer data whatever ReadDeviceFile consumed.
				stream.BaseStream.Seek(pos, SeekOrigin.Begin);
				iApp.CustomerData.Stream(stream);
			}
			else if (iVer == 3)
			{
				// Read Device Data
				string cachePath = stream.ReadString();
				int pos = stream.ReadInt32();
				if (callback2 != null) callback2("Application", -1);
				iApp = FileSystem.ReadDeviceFile(stream.BaseStream as FileStream);
				stream.BaseStream.Seek(pos, SeekOrigin.Begin);
			}
			// iObj must be set before any cycle is built, because each Cycle report and each
			// legacy TimedEvent uses owner.iObj.
			iObj = this.iApp[SectionCode.Result_Analysis];
			this.iApp.BeginUpdate();
			int iCount = stream.ReadInt32();
			if (callback1 != null) callback1(iCount);
			for (int i = 0; i < iCount; i++)
			{
				if (callback2 != null) callback2(string.Format("Cycle {0} of {1}", i + 1, iCount), i);
				try
				{
					StripChartI.Cycle c = new Cycle(this, i, stream, iVer);
					// A cycle with no samples or no traces is taken as the end of the data, and
					// the rest of the count is ignored; _Read marks a bad legacy header with
					// sampleCount -1, which also ends loading here.
					if (c.SampleCount > 0 && c.TraceCount > 0)
					{
						c.DeviceReport.SetListMode(isFiltered);
						items.Add(c);
					}
					else
					{
						break;
					}
				}
				catch (Exception ex)
				{
					// A cycle that throws is reported and skipped, and reading goes on from
					// wherever the stream was left.
					Program.PostException(ex, true);
				}
			}
			stream.Close();
			this.iApp.CancelUpdates();
		}

		/// <summary>
		/// Returns an application for the first discovered class C product whose upper-cased
		/// application UID equals uid and whose major version matches, or null if none does; uid
		/// must therefore be given in upper case.
		/// </summary>
		static IDeviceApplication _findApp(string uid, byte major)
		{
			List<Discovery> list = Service.ProductList;
			foreach (Discovery p in list)
				if (p.DeviceLink.Class == DeviceClass.ClassC)
					if (p.ApplicationUID.ToString().ToUpper() == uid)
						if (p.Major == major)
							return Service.CreateApplication(p);
			return null;
		}

		void finalize()
		{
			// Example: three loaded cycles with 500 samples in the last one get a fourth, empty
			// live cycle; a last cycle with one sample or fewer is reused as the live cycle.
			if (items.Count < 1) NewCycle();
			else if (items[items.Count - 1].SampleCount > 1) NewCycle();
			else collectionIndex = items.Count - 1;
		}

		void _save()
		{
			if (!string.IsNullOrEmpty(filePath))
			{
				using (BinaryWriter stream = new BinaryWriter(new FileStream(filePath, System.IO.FileMode.OpenOrCreate)))
				{
					stream.Write(vID);
					// Remembers where the offset placeholder sits; after the device data, the real
					// offset p is written there and the writer returns to p, which is the position
					// InitFromFile seeks to.
					long l = stream.BaseStream.Position;
					// Placeholder for device data position in file
					stream.Write((int)0);
					//Write Device Data To Stream
					FileSystem.WriteDeviceToFile(stream.BaseStream as FileStream, iApp);
					long p = stream.BaseStream.Position;
					stream.BaseStream.Seek(l, SeekOrigin.Begin);
					stream.Write((int)p);
					stream.BaseStream.Seek(p, SeekOrigin.Begin);
					// Write Customer Data
					iApp.CustomerData.Stream(stream);
					// Only cycles with samples are counted and written, so the stored count
					// matches the records, and an empty live cycle is left out.
					int n = 0;
					for (int i = 0; i < items.Count; i++)
						if (items[i].SampleCount > 0)
							n++;
					stream.Write(n);
					for (int i = 0; i < items.Count; i++)
						if (items[i].SampleCount > 0)
							items[i].Write(stream.BaseStream);
					stream.Close();
				}
			}
		}

		/// <summary>
		/// Writes an int length and then each character as a UInt16; strings longer than 255
		/// characters are cut, e.g. a 300-character comment keeps 255.
		/// </summary>
		static void _write(string value, Stream stream)
		{
			if (string.IsNullOrEmpty(value)) Serialization.Write(0, stream);
			else
			{
				int len = Math.Min(value.Length, 255);
				Serialization.Write(len, stream);
				for (int i = 0; i < len; i++) Serialization.Write((UInt16)value[i], stream);
			}
		}

		static string _readString(Stream stream)
		{
			// A length of zero or less reads as null, so an empty comment comes back as null.
			int iLen = Serialization.ReadInt32(stream);
			if (iLen < 1) return null;
			else if (iLen > 255) { stream.Seek(-3, System.IO.SeekOrigin.Current); return null; }
			else
			{
				char[] a = new char[iLen];
				for (int i = 0; i < iLen; i++) a[i] = (Char)Serialization.ReadUInt16(stream);
				return new string(a);
			}
		}

		/// <summary>
		/// Maps the leading marker to a layout version, e.g. 0xFFFFFFFD gives 3; any other value
		/// means a version-1 file without a marker.
		/// </summary>
		static int _getVersionCode(uint fileVersion)
		{
			if (fileVersion == vID) return 5;
			if (fileVersion == 0xFFFFFFFC) return 4;
			if (fileVersion == 0xFFFFFFFD) return 3;
			if (fileVersion == 0xFFFFFFFE) return 2;
			return 1;
		}

		Cycle _setCycleSafe(int index)
		{
			// An index out of range leaves the selection unchanged, and the current cycle is
			// returned.
			if (index >= 0 && index < items.Count) selectedIndex = index;
			return _getCycleSafe(selectedIndex);
		}

		/// <summary>
		/// Never returns null: an out-of-range index, including -1, makes the List indexer throw,
		/// and the catch adds a cycle if none exist and then selects the last one. Example: index
		/// -1 with four cycles selects and returns cycle 3.
		/// </summary>
		Cycle _getCycleSafe(int index)
		{
			try { return items[index]; }
			catch
			{
				if (items.Count < 1) items.Add(new Cycle(this, items.Count));
				selectedIndex = items.Count - 1;
				return items[selectedIndex];
			}
		}

		Cycle _getCycle(int index)
		{
			// Backs the public indexer; out-of-range indexes give null instead of an exception.
			return (index >= 0 && index < items.Count) ? items[index] : null;
		}

		public override string ToString()
		{
			// Clamps a selection left past the end, e.g. after cycles were removed, before
			// formatting the one-based number, long date and hour:minute.
			if (selectedIndex >= CycleCount) selectedIndex = CycleCount - 1;
			Cycle cycle = _getCycleSafe(selectedIndex);
			return string.Format("{0} #{1} [{2} {3:D2}:{4:D2}]",
				Path.GetFileNameWithoutExtension(filePath),
				selectedIndex + 1,
				cycle.StartTime.ToLongDateString(),
				cycle.StartTime.Hour,
				cycle.StartTime.Minute);
		}

		public string ToString(int index)
		{
			if (index >= 0 && index < CycleCount)
			{
				// Example: index 0 started at 9:05 gives "#1 <long date> 09:05"; indexes out of
				// range give null.
				return string.Format("#{0} {1} {2:D2}:{3:D2}", index + 1, this[index].StartTime.ToLongDateString(), this[index].StartTime.Hour, this[index].StartTime.Minute);
			}
			return null;
		}
		#endregion

		#region IDeviceObject Members

		/// <summary>
		/// These members give fixed values that describe the chart as a results document; only App,
		/// ObjectName and ObjectPath depend on instance state.
		/// </summary>
		public IDeviceApplication App { get { return iApp; } }

		public SectionCode SectionID { get { return SectionCode.Invalid; } }

		public uint NativeCode { get { return uint.MaxValue; } }

		public uint BaseKey { get { return uint.MaxValue; } }

		public ushort AccessSize(int recordCount) { return 0; }

		public void XRef(IDeviceObject pIObj) { }

		public void RefreshNames(){}

		public SectionClass Classification { get { return SectionClass.Results; } }

		public edbDataTypeCode DataType { get { return edbDataTypeCode.Complex; } }

		public int ObjectID { get { return (int)AppObjectID.Document; } }

		public int Ordinal { get { return -1; } }

		public uint ByteOffset { get { return 0; } }

		public bool Visible { get { return false; } }

		public void Validate() { }

		public bool IsDirty { get { return false; } }

		public void Update() { }

		public void Translate(object obj) { }

		public bool HasAttribute(Type t) { return false; }

		public object GetAttribute(Type type) { return null; }

		public bool RepresentedByChildren { get { return false; } }

		public bool IsResult { get { return true; } }

		public string ObjectName { get { return Path.GetFileNameWithoutExtension(filePath); } }

		public string ObjectPath { get{return filePath;} }

		public void InheritAttributes(IDeviceObject obj) { }

		public void InhibitUpdates(bool value) { }

		public string Text { get { return null; } }

		public bool IsArray { get { return true; } }

		public void OnLoadComplete() { }

		#endregion

		#region Cycle SubClass
		/// <summary>
		/// One test cycle: a comment, a device report, an optional simulated report, its traces and
		/// state flags.
		/// </summary>
		public class Cycle
		{
			StripChartI owner;
			int ordinal;
			/// <summary>
			/// Lines stored by the Comment setter are each ended by '\r'.
			/// </summary>
			string comment = string.Empty;
			int sampleCount = 0;
			Mibedor.ICE.Types.Classes.AnalysisReportGroup rptDevice = null;
			Mibedor.ICE.Types.Classes.AnalysisReportGroup rptSimulated = null;
			List<Trace> items = new List<Trace>();
			/// <summary>
			/// Bits 0 to 4 hold the five flags below; loaded cycles get 0xFF, so they count as
			/// completed.
			/// </summary>
			byte flags = 0;

			public int ChannelIndex { get{return 0;} }
			public bool FlagInitialized { get { return _get(flags, 0); } set { flags = _set(flags, 0, value); } }
			public bool FlagCalibrationTable { get { return _get(flags, 1); } set { flags = _set(flags, 1, value); } }
			public bool FlagEventTable { get { return _get(flags, 2); } set { flags = _set(flags, 2, value); } }
			public bool FlagHasEnded { get { return _get(flags, 3); } set { flags = _set(flags, 3, value); } }
			public bool FlagResults { get { return _get(flags, 4); } set { flags = _set(flags, 4, value); } }
			/// <summary>
			/// 0x1F covers bits 0 to 4, so every one of the five flags must be set.
			/// </summary>
			public bool FlagCompleted { get { return (flags & 0x1F) == 0x1F; } }

			public void SetLocalInstanceData(Mibedor.ICE.Types.Interfaces.ICoreResults ana)
			{
				rptDevice.Results.Initialize(ana);
			}

			public Trace this[int index]
			{
				get
				{
					return (index >= 0 && index < items.Count) ? items[index] : null;
				}
			}

			public int TraceCount { get { return items.Count; } }

			/// <summary>
			/// Returns the whole comment minus trailing '\r' when the first line break falls within
			/// 32 characters or the comment is shorter than 32; otherwise it returns the first 32
			/// characters plus "....", e.g. a 40-character single line.
			/// </summary>
			public string Brief
			{
				get
				{
					if (!string.IsNullOrEmpty(comment))
					{
						int n = comment.IndexOf('\r');
						if ((n >= 0 && n < 32) || comment.Length < 32) return comment.TrimEnd('\r');
						else return string.Format("{0}....", comment.Substring(0, 32));
					}
					return null;
				}
			}

			public string[] Comment
			{
				get
				{
					// The setter ends each line with '\r', so ["a","b"] is stored as "a\rb\r" and
					// read back as ["a","b",""].
					return (string.IsNullOrEmpty(comment)) ? null : comment.Split('\r');
				}
				set
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					for (int i = 0; i < value.Length; i++)
					{
						sb.Append(value[i]);
						sb.Append('\r');
					}
					comment = sb.ToString();
				}
			}

			public DateTime StartTime { get { return rptDevice.Results.StartedAt; } }

			public DateTime EndTime { get { return rptDevice.Results.EndedAt; } }

			public AnalysisReportGroup DeviceReport { get { return rptDevice; } }

			public AnalysisReportGroup SimReport { get { return rptSimulated; } }

			public int SampleCount { get { return sampleCount; } }

			public void SetSimulatedReport(AnalysisReportGroup rpt) { rptSimulated = rpt; }

			public bool HasComment(string match)
			{
				// A prefix match using StartsWith's culture-sensitive default; an empty match or
				// comment gives false.
				if(!string.IsNullOrEmpty(match))
					if(!string.IsNullOrEmpty(comment))
						return comment.StartsWith(match);
				return false;
			}

			public AnalysisReportGroup GetReport(bool simulated, bool filter)
			{
				Mibedor.ICE.Types.Classes.AnalysisReportGroup rpt = simulated ? rptSimulated : rptDevice;
				// Sets the list mode on the chosen report before returning it; a missing simulated
				// report gives null.
				if (rpt != null) rpt.SetListMode(filter);
				return rpt;
			}

			public AnalysisReportGroup GetReport(bool simulated)
			{
				return simulated ? rptSimulated : rptDevice;
			}

			public void AddSample(int traceIndex, int sampleValue)
			{
				// Accepts trace indexes 0 to 15 and creates any missing traces up to the index,
				// e.g. with two traces AddSample(5, v) creates traces 2 to 5 first.
				if (traceIndex >= 0 && traceIndex < 16)
				{
					while (items.Count <= traceIndex) items.Add(new Trace(this, 0, items.Count));
					items[traceIndex].Add(sampleValue);
				}
			}

			public void MoveTo(int idx)
			{
				// Keeps the ordinal equal to the list position after DeleteCurrentCycle removes a
				// cycle.
				ordinal = idx;
			}

			public void Read(Stream stream)
			{
				// Layout for version 4 and later: comment, device report, a trace count, then the
				// traces; this order must match Write.
				comment = _readString(stream);
				rptDevice.Read(stream);
				int n = Serialization.ReadInt32(stream);
				// Only 0 to 10 traces are accepted; any other count reads no traces, and the cycle
				// with zero traces ends loading in InitFromFile.
				if (n >= 0 && n <= 10)
				{
					items.Clear();
					for (int i = 0; i < n; i++)
					{
						items.Add(new Trace(this, 0, i, stream));
						// sampleCount becomes the length of the longest trace read.
						if (items[items.Count - 1].Length > this.sampleCount)
							this.sampleCount = items[items.Count - 1].Length;
						// Stops early when a trace ends exactly at the end of the stream.
						if (stream.Position == stream.Length)
							return;
					}
				}
			}

			public void Write(Stream stream)
			{
				_write(comment, stream);
				rptDevice.Write(stream);
				Serialization.Write(items.Count, stream);
				for (int i = 0; i < items.Count; i++)
					items[i].Write(stream);
			}

			#region Constructors
			/// <summary>
			/// A fresh cycle stamped with the current time, with one empty trace for each of the
			/// application's analysis traces.
			/// </summary>
			public Cycle(StripChartI pISec, int idx)
			{
				owner = pISec;
				ordinal = idx;
				rptDevice = new AnalysisReportGroup(owner.iObj);
				rptDevice.Results.SetStartTime(DTTimestamp.ConvertToTimestamp(DateTime.Now));
				for (int i = 0; i < pISec.App.AnalysisTraceCount; i++)
					items.Add(new Trace(this, 0, i));
			}

			public Cycle(StripChartI pISec, int idx, BinaryReader stream, int version)
			{
				owner = pISec;
				ordinal = idx;
				rptDevice = new AnalysisReportGroup(owner.iObj);
				// Layouts older than version 4 use the legacy reader; newer ones use Read on the
				// base stream.
				if (version < 4) _Read(this, stream, version);
				else Read(stream.BaseStream);
				flags = 0xFF;
			}

			internal Trace _newTrace()
			{
				items.Add(new Trace(this, 0, items.Count));
				return items[items.Count - 1];
			}

			/// <summary>
			/// Legacy layout: optional header bytes (version 3), comment, start and end times,
			/// event and sample counts, events, one trace, a name, results, and an optional
			/// calibration table.
			/// </summary>
			static void _Read(Cycle cycle, BinaryReader stream, int versionCode)
			{
				StripChartI sc = cycle.owner;
				if (versionCode >= 3)
				{
					byte fMax = stream.ReadByte();
					byte fMin = stream.ReadByte();
					byte fSample = stream.ReadByte();
					byte fBlend = stream.ReadByte();
					UInt16 uiTics = stream.ReadUInt16();
					byte bChannel = (byte)stream.ReadInt32();
					cycle.rptDevice.Results.Initialize(0, bChannel, fMax, fBlend, fSample, uiTics);
				}
				// BinaryReader.ReadString uses its own length prefix, unlike _readString.
				cycle.comment = stream.ReadString();
				DateTime dt0 = new DateTime(2000, 1, 1);
				DateTime dt1 = new DateTime(stream.ReadInt64());
				DateTime dt2 = new DateTime(stream.ReadInt64());
				// DateTime ticks are 100 ns, so dividing by 10,000,000 gives seconds. Example: a
				// start 60 s after the reference date and an end 10 s later give startTime 60 and
				// TotalTicks 150.
				long deltaTics = (dt2.Ticks - dt1.Ticks) / 10000000;
				long startTime = (dt1.Ticks - dt0.Ticks) / 10000000;
				cycle.rptDevice.Results.SetStartTime((uint)startTime);
				// The UInt16 cast keeps only the low 16 bits, so durations above 4369 seconds
				// wrap.
				cycle.rptDevice.Results.TotalTicks.Value = (UInt16)(deltaTics * 15);
				int evSize = stream.ReadInt32();
				int tcSize = stream.ReadInt32();
				// Counts outside these bounds set sampleCount to -1 and stop reading, which makes
				// InitFromFile end loading at this cycle.
				if (evSize < 0 || evSize > 1024 || tcSize < 0 || tcSize > 0x0FFFF)
				{
					cycle.sampleCount = -1;
					return;
				}
				for (int i = 0; i < evSize; i++)
				{
					// Each event is an int tick followed by a code byte; the tick is cut to
					// UInt16.
					int t = stream.ReadInt32();
					byte b = stream.ReadByte();
					cycle.rptDevice.TimedEventTable.Array.AddItem(new TimedEvent(cycle, 0, i, b, (UInt16)t));
				}
				// Legacy files hold exactly one trace per cycle.
				Trace tr = cycle._newTrace();
				for (int i = 0; i < tcSize; i++)
					tr.Add(stream.ReadInt32());
				cycle.sampleCount = tcSize;
				// The name is read only to move the stream past it.
				string name = stream.ReadString();
				cycle.rptDevice.Results.Read(stream.BaseStream);
				// Version-1 data has no calibration count; a table follows only when the count is
				// positive.
				int count = (versionCode > 1) ? stream.ReadInt32() : 0;
				if (count > 0)
					cycle.rptDevice.CalibrationTable.Read(stream.BaseStream);
			}
			#endregion

			#region Cycle Private Members
			static bool _get(byte flags, int flagIndex) { return Misc.GetBitState(flags, flagIndex); }

			static byte _set(byte flags, int flagIndex, bool state) { return Misc.SetBitState(state, flags, flagIndex); }
			#endregion

			#region Trace SubClass
			/// <summary>
			/// A list of samples with running min and max and a parallel list holding one filter
			/// code per sample.
			/// </summary>
			public class Trace : IListBasic<int>
			{
				#region Trace Public Members
				/// <summary>
				/// Get or set a value indicating if this trace is enabled (visible).
				/// </summary>
				public bool IsActive { get { return isActive; } set { isActive = value; } }

				/// <summary>
				/// Get or set a value indicating if boxcar averaging (smothing) is applied to the device report.
				/// </summary>
				public bool IsBoxcarAveraging { get { return isBoxcar; } set { isBoxcar = value; } }

				public int this[int index]
				{
					get
					{
						// Clamps the index: negative gives the first sample and past the end gives
						// the last, e.g. index 150 on 100 samples gives items[99].
						if (index < 0) return items[0];
						return (index < items.Count) ? items[index] : items[items.Count - 1];
					}
				}

				/// <summary>
				/// Stays int.MaxValue until a value is added; Maximum likewise stays int.MinValue.
				/// </summary>
				public int Minimum { get { return min; } }

				public int Maximum { get { return max; } }

				public int Length { get { return items.Count; } }

				public int GetMinimum(int x1, int x2)
				{
					int iMin = int.MaxValue;
					// The range is inclusive; an invalid range returns int.MaxValue, e.g. samples
					// [5,2,9] give 2 for (0,1) and int.MaxValue for (2,1).
					if (x1 >= 0 && x1 <= x2 && x2 < items.Count)
					{
						while (x1 <= x2)
						{
							if (items[x1] < iMin) iMin = items[x1];
							x1++;
						}
					}
					return iMin;
				}

				public int GetMaximum(int x1, int x2)
				{
					int iMax = int.MinValue;
					// Same inclusive range as GetMinimum; an invalid range returns int.MinValue.
					if (x1 >= 0 && x1 <= x2 && x2 < items.Count)
					{
						while (x1 <= x2)
						{
							if (items[x1] > iMax) iMax = items[x1];
							x1++;
						}
					}
					return iMax;
				}

				public void DistributeEvents(List<ITimedEvent> events)
				{
					// Events must be in ascending tick order. Every event whose tick is at or
					// before the sample index is consumed, and filter events for this trace's
					// ordinal change the current code, which starts at 3. Example: one such event
					// at tick 10 gives samples 0 to 9 code 3 and later samples that event's code.
					// A null list leaves the codes unchanged.
					if (events != null)
					{
						filterCodes.Clear();
						int fCode = 3;
						int iEvCount = 0;
						for (int i = 0; i < items.Count; i++)
						{
							while (iEvCount < events.Count)
							{
								ITimedEvent tEv = events[iEvCount];
								if (i >= tEv.Ticks)
								{
									if (Mibedor.ICE.Utilities.AnalysisTools.IsFilterCode(tEv.Code))
										if (tEv.SensorIndex == this.ordinal)
											fCode = Mibedor.ICE.Utilities.AnalysisTools.GetFilterCode(tEv.Code);
									iEvCount++;
								}
								else break;
							}
							filterCodes.Add(fCode);
						}
					}
				}

				public int GetFilteredValue(int index)
				{
					// Clamps the index into filterCodes, then uses boxcar or pyramid smoothing
					// with that sample's code.
					if (index < 0) index = 0;
					else if (index >= filterCodes.Count) index = filterCodes.Count - 1;
					int c = filterCodes[index];
					if (this.IsBoxcarAveraging)
						return Mibedor.ICE.Utilities.AnalysisTools.GetSampleValueBoxcar(c, index, this);
					return Mibedor.ICE.Utilities.AnalysisTools.GetSampleValuePyramid(c, index, this);
				}
				#endregion

				int min = int.MaxValue;
				int max = int.MinValue;
				List<int> items = new List<int>();
				/// <summary>
				/// Add and Read append a 0 code for each sample so both lists have the same length
				/// until DistributeEvents rebuilds the codes.
				/// </summary>
				List<int> filterCodes = new List<int>();
				bool isActive = true;
				bool isBoxcar = false;

				#region Trace Internal Members
				internal void Add(int value)
				{
					if (value < min) min = value;
					if (value > max) max = value;
					items.Add(value);
					filterCodes.Add(0);
				}

				public void Read(Stream stream)
				{
					min = int.MaxValue;
					max = int.MinValue;
					int count = Serialization.ReadInt32(stream);
					// Counts that are negative or above 250000 are treated as 0, and no samples
					// are read.
					if (count < 0 || count > 250000) count = 0;
					items.Clear();
					for (int i = 0; i < count; i++)
					{
						int n = Serialization.ReadInt32(stream);
						if (n < min) min = n;
						if (n > max) max = n;
						items.Add(n);
						filterCodes.Add(0);
					}
				}

				public void Write(Stream stream)
				{
					// Writes a count followed by the values, in the order Read expects.
					Serialization.Write(items.Count, stream);
					for (int i = 0; i < items.Count; i++)
						Serialization.Write(items[i], stream);
				}
				#endregion

				#region Constructors
				/// <summary>
				/// ofs is not stored; ordinal is the trace's position in its cycle.
				/// </summary>
				public Trace(Cycle pIObj, uint ofs, int idx) { cycle = pIObj; ordinal = idx; }

				public Trace(Cycle pIObj, uint ofs, int idx, Stream stream) { cycle = pIObj; ordinal = idx; Read(stream); }
				#endregion

				Cycle cycle;
				int ordinal;
			}
			#endregion

			#region TimedEvent SubClass
			/// <summary>
			/// Event read from legacy cycles; SensorIndex is always 255 and its setter does
			/// nothing.
			/// </summary>
			class TimedEvent : Mibedor.ICE.Types.Classes.DeviceObject, ITimedEvent, IDeviceObject
			{
				Cycle cycle;
				int ordinal;

				protected Mibedor.ICE.Types.Classes.DTByte code;
				protected DTAnalysisTicks ticks;
				[ObjectID((int)AnalysisFieldID.Event)]
				public byte Code { get { return code.Value; } set { code.Value = value; } }
				[ObjectID((int)AnalysisFieldID.Time)]
				public string TicksText { get { return ticks.ToString(); } set { ticks.Translate(value); } }

				[ObjectID((int)AppObjectID.AnalysisChannel)]
				public int SensorIndex { get { return 255; } set { } }

				[ObjectID((int)AnalysisFieldID.Time), System.ComponentModel.Browsable(false)]
				public UInt16 Ticks { get { return ticks.Value; } set { ticks.Value = value; } }

				public bool IsValid { get { return true; } }

				public TimedEvent(Cycle pIObj, uint ofs, int idx, byte pCode, UInt16 pTm)
					:base(pIObj.owner.iObj, 0, ofs, idx, (System.Reflection.FieldInfo)null)
				{
					// The base constructor takes the owning chart's iObj, so the chart must have
					// iObj set before legacy events are created.
					cycle = pIObj; ordinal = idx;
					code.Value = pCode;
					ticks.Value = pTm;
				}
			}
			#endregion
		}
		#endregion
	}
}
