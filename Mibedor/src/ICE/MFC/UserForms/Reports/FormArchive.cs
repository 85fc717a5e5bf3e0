/*
 * Shows one tab per user archive with a nonzero consumed area, plus one tab in the alarm format,
 * each holding a record viewer, and reads records into the selected viewer. OnContentChanged adds
 * pages to tabControl1 and the viewers list in the same order, so the selected tab index also
 * indexes viewers. A read builds an ArchiveReader from the selected access mode; the reader
 * reports records to the viewer and progress to onProgressUpdate. The two date pickers keep the
 * gap between them in timespan, and setTimeSpan raises isLoading so their change handlers ignore
 * its own updates.
 */
#pragma warning disable 108

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Reports
{
	[Section(Mibedor.Devices.SectionCode.Result_UserArchive)]
	internal partial class FormArchive : DeskContent
	{
		/// <summary>
		/// Kept parallel to tabControl1.TabPages; both are cleared and refilled together.
		/// </summary>
		private List<UserControlRecordView> viewers = new List<UserControlRecordView>();
		private int userCount = 0;

		public FormArchive()
		{
			InitializeComponent();
			labelAccessInfo.Text = null;
			var now = DateTime.Now;
			// The timespan field initializer runs before this body, so the range opens one day
			// wide: picker1 gets now and picker2 one day earlier.
			var then = new DateTime( now.Ticks - timespan.Ticks );
			setTimeSpan( then, now );
			// Removes the "By Time/Date" page, so the access type normally stays on index 0 and
			// reads go by offset and count.
			if( tabControlAccessType.TabPages.Count > 1 )
				tabControlAccessType.TabPages.RemoveAt( 1 );
		}

		private TimeSpan timespan = new TimeSpan( 1, 0, 0, 0 );
		private bool isLoading = false;

		public override void OnContentChanged(Mibedor.Devices.IDeviceObject pIObj)
		{
			// Rebuilds only on a null object or a user-archive setup change; other changes keep
			// the current pages.
			if( pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Archives_User )
			{
				tabControl1.TabPages.Clear();
				viewers.Clear();

				IUserArchives pIUA = DeviceApp[SectionCode.Setup_Archives_User] as IUserArchives;
				if( pIUA != null )
				{
					for( int i = 0; i < pIUA.Array.Count; ++i )
					{
						if( pIUA.Array[i].ConsumedArea > 0 )
							createPage( i, pIUA.Array[i], false );
					}
					userCount = pIUA.Array.Count;
				}
				// The alarm page is numbered after every user archive, including those skipped for
				// having no consumed area.
				int index = pIUA == null ? 0 : pIUA.Array.Count;

				// Add our special case alarm archive.
				IAlarms pIA = DeviceApp[SectionCode.Setup_Alarms] as IAlarms;
				if( pIA != null )
				{
					IUserArchive ia = DeviceApp.GetAlarmFormat();
					createPage( index, ia, true );
					++index;
				}
			}
		}

		private UserControlRecordView createPage(int index, IUserArchive ia, bool alarms)
		{
			UserControlRecordView ucrv = new UserControlRecordView();
			ucrv.Dock = System.Windows.Forms.DockStyle.Fill;
			ucrv.Location = new System.Drawing.Point( 1, 1 );
			ucrv.Name = "userControlRecordView" + index.ToString();
			ucrv.Size = new System.Drawing.Size( 747, 359 );
			// Every call shown passes index >= 0, so the index itself is used.
			ucrv.TabIndex = index >= 0 ? index : 100 - index;
			ucrv.Value = ia;
			ucrv.Initialize(ia.Array, false, alarms);

			TabPage page = new TabPage(ia.ObjectName);

			page.Controls.Add(ucrv);
			page.Tag = ia;

			tabControl1.TabPages.Add(page);

			viewers.Add(ucrv);

			return ucrv;
		}

		private void buttonRead_Click(object sender, EventArgs e)
		{
			labelAccessInfo.Text = null;
			// Guards against no pages or a selection outside viewers.
			if( tabControl1.SelectedIndex < 0 || tabControl1.SelectedIndex >= viewers.Count )
				return;
			UserControlRecordView userControlRecordView = viewers[tabControl1.SelectedIndex];
			IUserArchive d = userControlRecordView.Value;
			if( d != null )
			{
				ArchiveReader aReader;
				// A nonzero index means the date page, where picker1 is passed as first and
				// picker2 as last.
				if( tabControlAccessType.SelectedIndex != 0)
				{
					DateTime first = dateTimePicker1.Value;
					DateTime last = dateTimePicker2.Value;
					aReader = new ArchiveReader(d, userControlRecordView.OnReceivedRecordsComplete, first, last, onProgressUpdate );
				}
				else
				{
					// Non-numeric text reads as 0; a negative offset is raised to 0, while the
					// count is passed as parsed.
					int offset = _getUserValue( dbTextBoxOffset );
					int count = _getUserValue( dbTextBoxCount );
					if( offset < 0 ) offset = 0;
					aReader = new ArchiveReader(d, userControlRecordView.OnReceivedRecordsComplete, offset, count, onProgressUpdate);
				}
				// The viewer is prepared before the reader starts sending it records.
				userControlRecordView.InitializeForRead();
				aReader.Launch();
			}
		}

		private void buttonAbort_Click(object sender, EventArgs e)
		{
			if( tabControl1.SelectedIndex < 0 || tabControl1.SelectedIndex >= viewers.Count )
				return;
			UserControlRecordView userControlRecordView = viewers[tabControl1.SelectedIndex];
			userControlRecordView.AbortTask();
		}

		public override PrintDocument GetPrintDocument()
		{
			return null;
		}

		private static int _getUserValue(TextBox tb)
		{
			int value = 0;
			if( !int.TryParse( tb.Text, out value ) )
				value = 0;
			return value;
		}

		private void onProgressUpdate(Mibedor.Devices.Communications.CommProgressType typ, int value, string message)
		{
			switch(typ)
			{
				case Mibedor.Devices.Communications.CommProgressType.Initialize:
					progressBar1.Minimum = 0;
					// Sets the bar's range from the value reported at start, so later Update
					// values are drawn against it.
					progressBar1.Maximum = value; break;

				case Mibedor.Devices.Communications.CommProgressType.Clear:
				case Mibedor.Devices.Communications.CommProgressType.Idle:
					progressBar1.Value = 0; break;

				case Mibedor.Devices.Communications.CommProgressType.Message:
					labelAccessInfo.Text = message; break;

				case Mibedor.Devices.Communications.CommProgressType.Update:
					progressBar1.Value = value; break;
			}
		}

		public override void OnPrepareShow()
		{
			base.OnPrepareShow(); // controls updated

			// Only visible viewers are prepared.
			foreach( UserControlRecordView c in viewers )
				if( c.Visible )
					c.PrepareShow();
		}

		public override string ToString()
		{
			return Language.Name( 240, DeviceApp );
		}

		private void dateTimePicker2_ValueChanged(object sender, EventArgs e)
		{
			if( !isLoading )
			{
				// When picker2 reaches picker1, picker1 moves forward to keep the gap: with a
				// one-day gap and picker1 on the 10th, setting picker2 to the 11th moves picker1
				// to the 12th. Otherwise the new gap is stored.
				if( dateTimePicker2.Value.CompareTo( dateTimePicker1.Value ) >= 0 )
				{
					DateTime last = dateTimePicker2.Value;
					var first = new DateTime( last.Ticks + timespan.Ticks );
					setTimeSpan( last, first );
				}
				else
					timespan = new TimeSpan( dateTimePicker1.Value.Ticks - dateTimePicker2.Value.Ticks );
			}
		}

		private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				// Mirrors the handler above: when picker1 falls to picker2 or below, picker2 is
				// set one gap earlier than picker1.
				if (dateTimePicker1.Value.CompareTo(dateTimePicker2.Value) <= 0)
				{
					DateTime first = dateTimePicker1.Value;
					var last = new DateTime( first.Ticks - timespan.Ticks );
					setTimeSpan( last, first );
				}
				else
					timespan = new TimeSpan( dateTimePicker1.Value.Ticks - dateTimePicker2.Value.Ticks );
			}
		}

		private void setTimeSpan(DateTime first, DateTime last)
		{
			// The flag stops the two ValueChanged handlers from reacting to these assignments.
			isLoading = true;
			dateTimePicker1.Value = last;
			dateTimePicker2.Value = first;
			isLoading = false;
		}
	}
#pragma warning restore 108
}
