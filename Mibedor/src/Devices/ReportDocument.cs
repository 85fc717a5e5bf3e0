using System;
using System.Collections.Generic;
using System.IO;

using Mibedor.Devices.Drawing;

namespace Mibedor.Devices
{
	/// <summary>
	/// Object used to distribute formatted test result reports. 
	/// </summary>
	public class ReportDocument
	{
		/// <summary>
		/// Prefix used to start a subheader within the report area.
		/// </summary>
		public const string AreaHeader = "<areaheader>";
		/// <summary>
		/// A token used to indicate a page break.
		/// </summary>
		public const string AreaBreak = "<areabreak>";
		/// <summary>
		/// A token used to indicate the beginning of a grid section in the report area.
		/// </summary>
		public const string GridHeader = "<gridheader>";
		/// <summary>
		/// A token used to indicate the end of a grid section in the report area.
		/// </summary>
		public const string GridEnder = "<gridender>";
		/// <summary>
		/// Text used to explicitly draw a dashed line on the screen or printout of the report.
		/// </summary>
		public const string DashedLine = "<lineof:->";
		/// <summary>
		/// Text used to include a blank line in the report area.
		/// </summary>
		public const string EmptyLine = " ";

		/// <summary>
		/// Push tokens are closed with '&gt;' by the Push methods, and each push is expected to
		/// pair with the matching pop token.
		/// </summary>
		public const string ColorPushHeader = "<colorpush:";
		public const string ColorPop = "<colorpop>";
		public const string FontPushHeader = "<fontpush:";
		public const string FontPop = "<fontpop>";

		/// <summary>
		/// Exact creation date including time
		/// </summary>
		public DateTime CreationDate = DateTime.Now;

		/// <summary>
		/// String lines to be shown in the report title area.
		/// </summary>
		public string[] Title;
		/// <summary>
		/// String lines to be shown in the body of the report.
		/// </summary>
		public List<string> Info;

		/// <summary>
		/// Allows external objects to be passed 
		/// </summary>
		public List<object> Objects;

		/// <summary>
		/// A null line cannot be written by BinaryWriter.Write(string), so it is stored as this
		/// marker and turned back into null on reading. A real line with this exact text also reads
		/// back as null.
		/// </summary>
		private const string _nullSpacer = "NULL LINE";

		/// <summary>
		/// Default constructor
		/// </summary>
		public ReportDocument() { Info = new List<string>(); }

		/// <summary>
		/// Constructor to create an instance from raw data.
		/// </summary>
		/// <param name="stream">The data stream.</param>
		public ReportDocument(BinaryReader stream) {
			// The stream must be laid out as the writer produces it: creation ticks, title count
			// and lines, then info count and lines.
			_stream(this, stream);
		}

		/// <summary>
		/// Adds an object to the report that can be used at print time
		/// to link the report to another document or control.
		/// </summary>
		/// <param name="obj">The object instance to link.</param>
		public void AddReportedObject(object obj) {
			if (Objects == null)
				Objects = new List<object>();
			Objects.Add(obj);
		}

		/// <summary>
		/// Adds a section header to the report with bold font.
		/// </summary>
		/// <param name="title"></param>
		public void AddAreaHeader(string title) {
			// Info is created by the default constructor or by reading from a stream.
			Info.Add(string.Format("{0}{1}>", AreaHeader, title));
		}

		public void PushColor(int argb) {
			// The colour is written as a signed decimal ARGB value, e.g. opaque red becomes
			// "<colorpush:-65536>".
			Info.Add(string.Format("{0}{1}>", ColorPushHeader, argb));
		}

		public void PopColor() {
			Info.Add(ColorPop);
		}

		public void PushFont(Font font) {
			// The token holds whatever Font.ToString returns, so any reader has to parse that same
			// format.
			Info.Add(string.Format("{0}{1}>", FontPushHeader, font.ToString()));
		}

		public void PopFont() {
			Info.Add(FontPop);
		}

		/// <summary>
		/// Adds a gridded columnar tabbed report to the report area.
		/// </summary>
		/// <param name="columnNames"></param>
		public void AddGridHeader(string columnNames) {
			// The line after the grid token holds the column names; the rows follow until
			// AddGridTerminator writes the end token.
			Info.Add(GridHeader);
			Info.Add(columnNames);
		}

		/// <summary>
		/// Creates a report statement that will be displayed as gridded data
		/// on the report area of Mibedor software.
		/// </summary>
		/// <param name="columnNames"></param>
		/// <param name="lines"></param>
		public static void AddGridHeader(string columnNames, List<string> lines) {
			lines.Add(GridHeader);
			lines.Add(columnNames);
		}

		/// <summary>
		/// Terminator statement for the section started by AddGridHeader()
		/// </summary>
		public void AddGridTerminator() {
			Info.Add(GridEnder);
		}

		/// <summary>
		/// Create a statement that terminates the grid report.
		/// </summary>
		/// <param name="lines"></param>
		public static void AddGridTerminator(List<string> lines) {
			lines.Add(GridEnder);
		}

		/// <summary>
		/// Serializes the report results from a stream.
		/// </summary>
		/// <param name="stream"></param>
		public void Stream(BinaryReader stream) {
			_stream(this, stream);
		}

		/// <summary>
		/// Serializes the report results to a stream.
		/// </summary>
		/// <param name="stream"></param>
		public void Stream(BinaryWriter stream) {
			_stream(this, stream);
		}

		private static void _stream(ReportDocument doc, BinaryReader stream) {
			int count;
			// Ticks are read back without a DateTimeKind, so the kind of the saved date is not
			// restored.
			long crTime = stream.ReadInt64();
			doc.CreationDate = new DateTime(crTime);
			count = stream.ReadInt32();
			doc.Title = new string[count];
			for (int i = 0; i < count; i++)
				doc.Title[i] = stream.ReadString();
			doc.Info = new List<string>();
			count = stream.ReadInt32();
			for (int i = 0; i < count; i++) {
				string value = stream.ReadString();
				if (value == _nullSpacer)
					doc.Info.Add(null);
				else
					doc.Info.Add(value);
			}
		}

		private static void _stream(ReportDocument doc, BinaryWriter stream) {
			stream.Write(doc.CreationDate.Ticks);
			// A null Title or Info is written as a count of zero, so it reads back as an empty
			// array or list rather than null.
			int count = doc.Title != null ? doc.Title.Length : 0;
			stream.Write(count);
			for (int i = 0; i < count; i++) stream.Write(doc.Title[i]);
			count = doc.Info != null ? doc.Info.Count : 0;
			stream.Write(count);
			for (int i = 0; i < count; i++) {
				if (doc.Info[i] == null)
					stream.Write(_nullSpacer);
				else
					stream.Write(doc.Info[i]);
			}
		}
	}
}
