using System;
using System.IO;
using System.Collections.Generic;

namespace Mibedor.ICE.Types.Classes
{
	/// <summary>
	/// This class was originally designed to print a document to a viewer, however,
	/// it was realized that a) not everyone can get to our servers
	/// and b) certain types of bugs are more easily resolved by looking at the clients
	/// execution reports and tracelog.  Therefore it was designed to append analysis information to
	/// a design report that include a client under a farm and this is how we use it.
	/// </summary>
	public class ReportDocument
	{
		/// <summary>
		/// Cause the print preview to place a zero length entry in the array thus causing a page break
		/// </summary>
		public const string AreaBreak = "<areabreak>";	// 11 characters
		/// <summary>
		/// This is meant to force the editor to enter 'column alignment mode where it measures the characters, spaces and tabs up to and including the location
		/// of this string.  It then assigned that X position as the last one for a series of columns.
		/// As a result, all lines appended the 'last header' will be alligned the way they are intended.  The result
		/// </summary>
		public const string GridHeader = "<gridheader>";	// 12 characters
		/// <summary>
		/// Lines appended after this terminator will not be involved in the creation of a new Grid X starting position
		/// </summary>
		public const string GridEnder = "<gridender>";		// 11 characters
		/// <summary>
		/// self explanatory, used to draw a 'header bar' or simple break the view for the reader.
		/// </summary>
		public const string DashedLine = "<lineof:->";	// 10 characters
		/// <summary>
		/// A single space, so the line is not empty and does not become a zero length entry.
		/// </summary>
		public const string EmptyLine = " ";		// 1 characters!!!
		/// <summary>
		/// The default color is black, you may add a portion of line in another 'colorized' text using <colorpush:##>.
		/// Once this entry is pushed, it remains in effect untill it is 'popped'
		/// </summary>
		public const string ColorPushHeader = "<colorpush:";
		/// <summary>
		/// Terminates a colorized section of text and returns color to black
		/// </summary>
		public const string ColorPop = "<colorpop>";
		
		/// <summary>
		/// The default font is Tahoma 8
		/// </summary>
		public const string FontPushHeader = "<fontpush:";
		public const string FontPop = "<fontpop>";	// 9

		public DateTime CreationDate = DateTime.Now;
		public string[] Title;
		public List<string> Info;
		public List<Object> Objects;

		/// <summary>
		/// A null Info line is written as this marker and read back as null, since BinaryWriter
		/// cannot write a null string. A real line with this exact text also comes back as null.
		/// </summary>
		private const string _nullSpacer = "NULL LINE";

		public ReportDocument()
		{
			Info = new List<string>();
		}

		/// <summary>
		/// Reads a document written by Stream(BinaryWriter); Objects is never part of the stream.
		/// </summary>
		public ReportDocument(BinaryReader stream)
		{
			_stream(this, stream);
		}
		public void AddReportedObject(Object obj)
		{
			if (Objects == null)
				Objects = new List<object>();
			Objects.Add(obj);
		}
		public void PushColor(System.Drawing.Color color)
		{
			// The colour is stored as a signed ARGB integer, for example "<colorpush:-16777216>".
			Info.Add(string.Format("{0}{1}>", ColorPushHeader, color.ToArgb()));
		}
		public void PopColor()
		{
			Info.Add(ColorPop);
		}
		public void PushFont(System.Drawing.Font font)
		{
			// The font is stored as "<fontpush:family,size,style>". The size follows the current
			// culture's number format, so it may contain a comma.
			Info.Add(string.Format("{0}{1},{2},{3}>", FontPushHeader, font.FontFamily.Name, font.Size, font.Style));
		}
		public void PopFont()
		{
			Info.Add(FontPop);
		}
		public void AddGridHeader(string columnNames)
		{
			// The header marker must come immediately before the column line it measures.
			Info.Add(GridHeader);
			Info.Add(columnNames);
		}

		public static void AddGridHeader(string columnNames, List<string> lines)
		{
			lines.Add(GridHeader);
			lines.Add(columnNames);
		}
		public void AddGridTerminator()
		{
			Info.Add(GridEnder);
		}
		public static void AddGridTerminator(List<string> lines)
		{
			lines.Add(GridEnder);
		}
		
		public void Stream(BinaryReader stream)
		{
			_stream(this, stream);
		}
		public void Stream(BinaryWriter stream)
		{
			_stream(this, stream);
		}

		private static void _stream(ReportDocument doc, BinaryReader stream)
		{
			// CreationDate is stored as ticks only, so its Kind is not kept across a save and
			// reload.
			Int64 l = stream.ReadInt64();
			doc.CreationDate = new DateTime(l);
			int c = stream.ReadInt32();
			doc.Title = new string[c];
			for (int i = 0; i < c; i++)
				doc.Title[i] = stream.ReadString();
			doc.Info = new List<string>();
			c = stream.ReadInt32();
			for (int i = 0; i < c; i++)
			{
				string tmp = stream.ReadString();
				if (tmp == _nullSpacer)
					doc.Info.Add(null);
				else doc.Info.Add(tmp);
			}
		}
		private static void _stream(ReportDocument doc, BinaryWriter stream)
		{
			stream.Write(doc.CreationDate.Ticks);
			// A null Title or Info is saved as a count of zero and comes back as an empty array or
			// list, not as null.
			int c = (doc.Title != null) ? doc.Title.Length : 0;
			stream.Write(c);
			for (int i = 0; i < c; i++)
				stream.Write(doc.Title[i]);
			c = (doc.Info != null) ? doc.Info.Count : 0;
			stream.Write(c);
			for (int i = 0; i < c; i++)
			{
				if (doc.Info[i] == null)
					stream.Write(_nullSpacer);
				else stream.Write(doc.Info[i]);
			}
		}
	}
}
